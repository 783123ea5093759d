// Stand-in for UnityEngine.Rigidbody (Unity engine). Nothing is simulated: the body keeps what is
// set, and the Add* calls change its velocities as their ForceMode says.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public float maxAngularVelocity { get; set; } = 7f;
        public Vector3 centerOfMass { get; set; }
        /// <summary>
        /// Stays at (1,1,1) unless set, just as centerOfMass stays zero, whereas Unity computes
        /// both from the attached colliders and the mass.
        /// </summary>
        public Vector3 inertiaTensor { get; set; } = Vector3.one;
        public Quaternion inertiaTensorRotation { get; set; } = Quaternion.identity;
        Vector3 worldCenterOfMass => transform.TransformPoint(centerOfMass);

        // Velocity change over one physics step.
        static Vector3 Change(Vector3 v, ForceMode mode, float divisor) => mode switch
        {
            ForceMode.Force => v * (Time.fixedDeltaTime / divisor),
            ForceMode.Acceleration => v * Time.fixedDeltaTime,
            ForceMode.Impulse => v / divisor,
            _ => v,
        };

        /// <summary>
        /// Velocity changes at the call, where Unity applies the force during the next physics
        /// step; with mass 2 and fixedDeltaTime 0.02, Force (10,0,0) adds (0.1,0,0) here at once.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode, mass);
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * force, mode);

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force || mode == ForceMode.Impulse)
            {
                // Divide by the principal moments in the inertia frame.
                Quaternion r = transform.rotation * inertiaTensorRotation;
                Vector3 l = Quaternion.Inverse(r) * torque, I = inertiaTensor;
                torque = r * new Vector3(I.x > 0 ? l.x / I.x : 0, I.y > 0 ? l.y / I.y : 0, I.z > 0 ? l.z / I.z : 0);
            }
            angularVelocity = Vector3.ClampMagnitude(angularVelocity + Change(torque, mode, 1f), maxAngularVelocity);
        }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.rotation * torque, mode);

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }

        public Vector3 GetPointVelocity(Vector3 worldPoint) => velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass);

        // A sleeping body is at rest.
        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() { }
    }
}
