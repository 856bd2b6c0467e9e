/*
 * Animates one blood particle. Start gives it a random launch velocity, a random spin rate and a
 * random starting angle about Z. Update then moves it in local space under constant downward
 * gravity, turns it about Z, and destroys its object once its lifetime runs out.
 */
using UnityEngine;


using Boo.Lang;



[System.Serializable]
public class Blood : DTMonoBehaviour
{
    public float m_fRandomX;
    public float m_fMaxRandomY;
    public float m_fMinRandomY;

    public float m_fGravity;
    public float m_fRandomRot;
    public float m_fLifeTime = 2;


    private Vector3 m_vVelocity;
    private float   m_fAngle;
    private float   m_fRotSpeed;

    public virtual void Start()
    {
        m_vVelocity.x = Random.Range(-m_fRandomX, m_fRandomX);
        m_vVelocity.y = Random.Range(m_fMinRandomY, m_fMaxRandomY);
        
        m_fRotSpeed = Random.Range(-m_fRandomRot, m_fRandomRot);
        m_fAngle = Random.value * 360;
        
		Vector3 vAngles = new Vector3(0, 0, m_fAngle);
		Quaternion rotation = transform.localRotation;
		rotation.eulerAngles = vAngles;
		transform.localRotation = rotation;
    }

    //  Update is called once per frame
    public virtual void Update()
    {
        // Velocity loses gravity times frame time. With gravity 10 at 0.02 s per frame, y speed
        // drops by 0.2 each frame.
        m_vVelocity.y -= m_fGravity * Time.deltaTime;


        transform.localPosition += m_vVelocity * Time.deltaTime;



        m_fAngle += m_fRotSpeed * Time.deltaTime;
		Vector3 vAngles = new Vector3(0, 0, m_fAngle);
		Quaternion rotation = transform.localRotation;
		rotation.eulerAngles = vAngles;
		transform.localRotation = rotation;


        m_fLifeTime -= Time.deltaTime;

        if(m_fLifeTime < 0)
        {
            Destroy(gameObject);
        }
    }
}
