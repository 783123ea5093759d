// Stand-in for UnityEngine.Collider and its shapes (Unity engine). Plain: nothing collides.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }
    public class MeshCollider : Collider { }

    public class PhysicMaterial : Object { }
}
