/*
 * Holds shared physics values and a helper that snapshots a Rigidbody's mass, drag, angular drag,
 * inertia tensor, inertia tensor rotation and center of mass, so that they can be changed for a
 * while and put back. The constructor takes the snapshot. setTempParams and setTempParamsMul
 * change only mass and the two drags, and recoverParams writes back every snapshotted value.
 */
using UnityEngine;

namespace CYBEVIK.Physical
{
    public class CYBEVIK_Physics
    {
        /// <summary>
        /// A static array of ten default hits shared by all callers, so whatever one caller writes
        /// into it is seen by the next.
        /// </summary>
        public static RaycastHit[] M_Hits = new RaycastHit[] {
            new RaycastHit(), new RaycastHit(), new RaycastHit(),
            new RaycastHit(), new RaycastHit(), new RaycastHit(),
            new RaycastHit(), new RaycastHit(), new RaycastHit(), new RaycastHit()
        };

        /// <summary>
        /// Gravity magnitude set here as a literal.
        /// </summary>
        public static float GravitySize = 9.81f;
    }

    public class CYBEVIK_RigidbodyState
    {
        public Rigidbody m_rigidBody; // 刚体

        public float m_mass_init; // 刚体初始质量
        public float m_drag_init; // 刚体初始阻力
        public float m_angularDrag_init; // 刚体初始旋转阻力

        
        [System.NonSerialized]
        [Tooltip("刚体初始的惯性张量")]
        public Vector3 m_inertiaTensor; // 刚体初始的惯性张量

        [System.NonSerialized]
        [Tooltip("刚体初始的旋转惯性张量")]
        public Quaternion m_inertiaTensorRotation; // 刚体初始的旋转惯性张量

        [System.NonSerialized]
        [Tooltip("刚体初始的质量中心")]
        public Vector3 m_centerOfMass; // 刚体初始的质量中心

        public CYBEVIK_RigidbodyState(Rigidbody rigidbody)
        {
            setInitialParams(rigidbody);
        }

        /// <summary>
        /// Calling this again retargets the helper and replaces the snapshot with the new body's
        /// current values.
        /// </summary>
        public void setInitialParams(Rigidbody rigidbody)
        {
            this.m_rigidBody = rigidbody;

            this.m_mass_init = this.m_rigidBody.mass;
            this.m_drag_init = this.m_rigidBody.drag;
            this.m_angularDrag_init = this.m_rigidBody.angularDrag;
            this.m_inertiaTensor = this.m_rigidBody.inertiaTensor;
            this.m_inertiaTensorRotation = this.m_rigidBody.inertiaTensorRotation;
            this.m_centerOfMass = this.m_rigidBody.centerOfMass;
        }

        /*
            setTempParams 设置刚体的临时属性
        */
        public void setTempParams(float mass, float drag, float angularDrag)
        {
            // A negative argument leaves that property as it is, so passing -1 skips any one of
            // the three.
            if (mass >= 0)
            {
                this.m_rigidBody.mass = mass;
            }

            if (drag >= 0)
            {
                this.m_rigidBody.drag = drag;
            }

            if (angularDrag >= 0)
            {
                this.m_rigidBody.angularDrag = angularDrag;
            }
        }
        public void setTempParamsMul(float mul)
        {
            // Scales the snapshot, not the current values: mass 2 and drag 0.5 with mul 3 give 6
            // and 1.5, and repeated calls do not compound.
            this.setTempParams(this.m_mass_init*mul, this.m_drag_init*mul, this.m_angularDrag_init*mul);
        }
        
        /*
            recoverParams 恢复刚体属性
        */
        public void recoverParams()
        {
            // Restores every captured value, including the inertia tensor, its rotation and the
            // center of mass, which the temporary setters never touch.
            this.m_rigidBody.mass = this.m_mass_init;
            this.m_rigidBody.drag = this.m_drag_init;
            this.m_rigidBody.angularDrag = this.m_angularDrag_init;
            this.m_rigidBody.inertiaTensor = this.m_inertiaTensor;
            this.m_rigidBody.inertiaTensorRotation = this.m_inertiaTensorRotation;
            this.m_rigidBody.centerOfMass = this.m_centerOfMass;
        }
        
    }
}
