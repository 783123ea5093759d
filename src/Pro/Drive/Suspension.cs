/*
 * Simulates one wheel's spring each physics tick, pushing the vehicle's rigidbody at the
 * suspension point. Start finds the rigidbody, vehicle, own transform and child GroundWheel.
 * FixedUpdate turns the wheel's contact distance, the motor's wheel radius and suspension distance
 * into m_stretch, then applies a force along the vehicle's normal-orientation forward axis. When
 * fully compressed, an extra hard spring force ramps up over time.
 */
using System;
using UnityEngine;
using CYBEVIK.App;
using Pro.Masters;

namespace Pro.Drive
{
    /// <summary>
    /// 悬挂
    /// </summary>
    public class Suspension : MonoBehaviour
    {
        /// <summary>
        /// 悬挂的伸展状况，如果完真伸展（此时车辆几乎未与地面接触），则应接近1，
        /// 如果极限压缩（此时车辆几乎全部于地面接触），则几乎接近0
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("悬挂当前的伸展程度，1为完全伸展，0为完全压缩")]
        [Header("悬挂")]
        [Range(0,1)]
        public float m_stretch = 1.0f;
        
        /// <summary>
        /// 悬挂变换对象
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("悬挂变换对象")]
        public Transform m_transform;
        
        /// <summary>
        /// 车辆
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("车辆")]
        public Vehicle m_vehicle;
         
        /// <summary>
        /// 车辆刚体
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("车辆刚体")]
        protected Rigidbody m_rigidbody;
        
        /// <summary>
        /// 车轮
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("车轮")]
        public GroundWheel m_wheel;
        
        /// <summary>
        /// 当前悬挂的位置(世界坐标)
        /// </summary>
        [System.NonSerializedAttribute()]
        [TooltipAttribute("当前悬挂的位置(世界坐标)")]
        public Vector3 m_position;

        /// <summary>
        /// Grows while the spring stays fully compressed, capped at m_hardContactTimeMax, and
        /// resets to zero otherwise.
        /// </summary>
        private float m_hardContactTime;
        ///-----------------------
        
        void Start ()
        {
            //获取刚体
            m_rigidbody = GetComponentInParent<Rigidbody>();
            
            //获取车辆对象
            m_vehicle = GetComponentInParent<Vehicle>();
            
            UpdateTransform();
            
        }
        
        void FixedUpdate ()
        {
            //更新位置
            m_position = m_transform.position;
            
            //如果车轮接触地面，那么就计算悬挂的伸展状态，
            if(m_wheel.m_grounded)
            {
                float stretch = 0; //伸展因子
                
                // The gap below the wheel is the contact distance minus the wheel radius, as a
                // fraction of the suspension travel. For example, contact 0.45, radius 0.35 and
                // travel 0.2 give a stretch of 0.5. With zero travel, stretch stays 0, meaning
                // fully compressed.
                float distance = m_wheel.m_contactPoint.m_distance - m_vehicle.m_motor.m_wheelRadius;
                if (m_vehicle.m_motor.m_suspensionDistance > 0)
                    stretch = Mathf.Clamp01(distance / m_vehicle.m_motor.m_suspensionDistance); 

                m_stretch = stretch > 1 ? 1 : stretch;
            }else
                m_stretch = 1;
            //施加悬挂力量
            ApplySuspensionForce();
        }
        
        /// <summary>
        /// 更新悬挂变换对象
        /// </summary>
        private void UpdateTransform()
        {
            //获取变换对象
            m_transform = base.transform;

            //获取车轮
            m_wheel = GetComponentInChildren<GroundWheel>();
            // The flipped-side factor is computed only once, at start.
            m_wheel.updateFlippedSideFactor();
        }
        
        /// <summary>
        /// 应用悬挂弹力
        /// </summary>
        private void ApplySuspensionForce()
        {
            // An airborne wheel gives no spring force, and the hard-contact timer is left
            // unchanged.
            if (m_wheel.m_grounded)
            {
                //获取位移速度
                Vector3 velocity = m_rigidbody.GetPointVelocity(m_position);

                // The velocity component along the vehicle's normal-orientation forward axis is
                // used for damping, and the same axis carries the force.
                float zDamping = m_vehicle.m_normalOrien.InverseTransformDirection(velocity).z;
                Vector3 dampingAxis = m_vehicle.m_normalOrien.m_forward;
                //压缩得越多，此值越接近于1
                float iStretch = (1f - m_stretch); 
                //增加冲击力衰减
                float iStretch5 = iStretch;
                // The fifth power keeps the spring soft near rest and steep near full compression:
                // a compression of 0.5 gives 0.031, and 0.9 gives 0.59.
                iStretch5 = Mathf.Pow( iStretch5, 5);

                // Velocity along the axis is clamped to [-1,1] and scaled by −0.5 to oppose
                // motion, so 4 gives −0.5.
                float clampedDamping = (-0.5f) * (zDamping < -1 ? -1 : (zDamping > 1 ? 1 : zDamping));

                //基本弹簧力
                float springForce = PhysicsMaster.M_Inst.m_suspensionSpringForce;

                float springHardForce = 0;
                //完全压缩状态 且 车辆未到达终点时 增大弹簧力度
                if (iStretch == 1 && (!m_vehicle.m_reachEnd))
                {
                    // The hard force scales with (time/max)^10, so halfway to the max gives only
                    // about 0.001 of it, and nearly all of it comes late. With max ≤ 0 the full
                    // hard force applies at once. It is not applied after the vehicle has reached
                    // the end.
                    m_hardContactTime += CYBEVIK_App.fixedDeltaTime;
                    float maxTime = PhysicsMaster.M_Inst.m_hardContactTimeMax;

                    if (m_hardContactTime > maxTime)
                        m_hardContactTime = maxTime;

                    float percentContactTime = 1;
                    if (maxTime > 0)
                    {
                        percentContactTime = m_hardContactTime / maxTime;
                        percentContactTime = Mathf.Pow(percentContactTime, 10);
                    }

                    springHardForce = PhysicsMaster.M_Inst.m_suspensionSpringHardForce * percentContactTime;
                }else
                    m_hardContactTime = 0;

                springForce += springHardForce;

                // Damping can outweigh compression and make the force negative. For example, a
                // compression of 0.5 with damping −0.5 gives about −0.47 × spring force, which
                // pulls the body back. It is applied as acceleration, so mass does not matter.
                float force = springForce * (iStretch5 + clampedDamping);
                Vector3 _force = new Vector3(dampingAxis.x * force, dampingAxis.y * force, dampingAxis.z * force);

                // No suspension force is applied once the vehicle's work is finished.
                if (!m_vehicle.isWorkFinished)
                {
                    m_rigidbody.AddForceAtPosition(_force, m_position,
                        ForceMode.Acceleration);
                }
            }
        }
    }
}
