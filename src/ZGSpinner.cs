using UnityEngine;

/// <summary>
/// Spins the object around its local z axis at m_fSpeed.
/// </summary>
public class ZGSpinner : MonoBehaviour 
{
	public float m_fSpeed = 1;

	public virtual void Update()
	{
		Quaternion qRot = transform.localRotation;
		// Adds to the raw quaternion z component, not to an angle, so m_fSpeed is not in degrees
		// per second.
		qRot.z += m_fSpeed * Time.deltaTime;
		transform.localRotation = qRot;
	}
}
