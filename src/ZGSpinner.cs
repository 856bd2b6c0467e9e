/*
 * Rotates the object around local Z by m_fSpeed degrees per second.
 */
using UnityEngine;

public class ZGSpinner : MonoBehaviour 
{
	public float m_fSpeed = 1;

	public virtual void Update()
	{
		Quaternion qRot = transform.localRotation;
		qRot.eulerAngles += new Vector3(0, 0, m_fSpeed * Time.deltaTime);
		transform.localRotation = qRot;
	}
}
