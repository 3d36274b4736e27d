// Stand-in for UnityEngine.Rigidbody, CharacterJoint, Collision and ContactPoint (Unity's physics
// module); not that library. Nothing is simulated: a body keeps the velocity it is given, and a
// force changes it at once by what one physics step would (force / mass * fixedDeltaTime).
// Collisions come from the host: a test builds a Collision and sends OnCollisionEnter with it.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        [SerializeField] float m_Mass = 1f;
        [SerializeField] bool m_IsKinematic;
        Vector3 m_Velocity;
        Vector3 m_CenterOfMass;

        public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
        public Vector3 centerOfMass { get { return m_CenterOfMass; } set { m_CenterOfMass = value; } }

        // A kinematic body is moved by its transform only; forces do not touch it.
        public void AddForce(Vector3 force)
        {
            if (!m_IsKinematic) m_Velocity += force / m_Mass * Time.fixedDeltaTime;
        }

        // A sleeping body is at rest.
        public void Sleep() { m_Velocity = Vector3.zero; }
    }

    public class CharacterJoint : Component
    {
        [SerializeField] Rigidbody m_ConnectedBody;

        public Rigidbody connectedBody { get { return m_ConnectedBody; } set { m_ConnectedBody = value; } }
    }

    [Serializable]
    public struct ContactPoint
    {
        Vector3 m_Point;
        Vector3 m_Normal;

        /// <summary>The host's part: a contact at <paramref name="point"/> (world space).</summary>
        public ContactPoint(Vector3 point, Vector3 normal)
        {
            m_Point = point;
            m_Normal = normal;
        }

        public Vector3 point { get { return m_Point; } }
        public Vector3 normal { get { return m_Normal; } }
    }

    public class Collision
    {
        readonly Collider m_Collider;
        readonly Rigidbody m_Rigidbody;
        readonly Vector3 m_RelativeVelocity;
        readonly ContactPoint[] m_Contacts;

        /// <summary>
        /// The host's part (the physics engine's, in Unity): a hit by <paramref name="collider"/>,
        /// whose body is the Rigidbody on it or above it.
        /// </summary>
        public Collision(Collider collider, Vector3 relativeVelocity, params ContactPoint[] contacts)
        {
            m_Collider = collider;
            m_Rigidbody = collider.GetComponentInParent<Rigidbody>();
            m_RelativeVelocity = relativeVelocity;
            m_Contacts = contacts ?? new ContactPoint[0];
        }

        public Collider collider { get { return m_Collider; } }
        public Rigidbody rigidbody { get { return m_Rigidbody; } }
        public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }
        public ContactPoint[] contacts { get { return (ContactPoint[])m_Contacts.Clone(); } }

        // The object of the body that was hit, or of the collider when it has no body.
        public GameObject gameObject { get { return m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider.gameObject; } }
    }
}
