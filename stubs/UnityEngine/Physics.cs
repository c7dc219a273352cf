// Plain stand-in for the Unity engine: physics components with stored values (no simulation).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        [SerializeField] float m_Mass = 1;
        [SerializeField] bool m_IsKinematic;
        public float mass { get => m_Mass; set => m_Mass = value; }
        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class CapsuleCollider : Collider { }

    // What OnCollisionEnter receives; the host makes one from the other collider.
    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; }
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
    }
}
