// Stand-in for UnityEngine.Rigidbody (a body moved by velocity, forces and gravity at each physics step).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        Vector3 m_Velocity;
        Vector3 m_AngularVelocity;
        Vector3 m_Force;
        Vector3 m_Torque;
        bool m_IsKinematic;

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        // Radians per second about each world axis.
        public Vector3 angularVelocity
        {
            get { return m_AngularVelocity; }
            set { m_AngularVelocity = value; }
        }

        // A kinematic body is only moved by the code.
        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
        }

        // A force (mass 1) acting during the next physics step.
        public void AddForce(Vector3 force)
        {
            m_Force = m_Force + force;
        }

        public void AddTorque(Vector3 torque)
        {
            m_Torque = m_Torque + torque;
        }

        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        // One physics step of dt seconds.
        internal void Integrate(float dt)
        {
            Vector3 force = m_Force, torque = m_Torque;
            m_Force = m_Torque = Vector3.zero;
            if (m_IsKinematic) return;
            m_Velocity = m_Velocity + (force + Physics.gravity) * dt;
            m_AngularVelocity = m_AngularVelocity + torque * dt;
            transform.position = transform.position + m_Velocity * dt;
            float speed = m_AngularVelocity.magnitude;
            if (speed > 0) transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, m_AngularVelocity) * transform.rotation;
        }
    }
}
