/*
 * Holds per-vehicle state for a Governor trigger: the vehicle, whether it is still inside, a
 * timer, and a spin direction worked out on entry. Units come from a static pool shared by every
 * Governor. createUnit takes one from the pool or makes a new one, and then calls init. recycle
 * returns the unit to the pool.
 */
using Pro.Drive;
using System.Collections.Generic;
using UnityEngine;

namespace Pro.Prop
{
    public class GovernUnit
    {
        /// <summary>
        /// 调节单元针对的赛车对象
        /// </summary>
        [System.NonSerialized][Tooltip("调节单元针对的赛车对象")]
        public Vehicle m_vehicle;

        /// <summary>
        /// 是否在触发区域
        /// </summary>
        [System.NonSerialized][Tooltip("是否在触发区域")]
        public bool m_inTrigger = false;

        /// <summary>
        /// 时间计数
        /// </summary>
        [System.NonSerialized][Tooltip("时间计数")]
        public float m_timeTick = 0;

        /// <summary>
        /// 进入触发区域前的旋转偏向
        /// </summary>
        [System.NonSerialized][Tooltip("进入触发区域前的旋转偏向")]
        public float m_rotateSign = 1;



        /// <summary>
        /// Static, so every Governor draws from and returns to this same list.
        /// </summary>
        static List<GovernUnit> M_UnitsBuffer = new List<GovernUnit>();
        public static GovernUnit createUnit(Vehicle vehicle)
        {
            GovernUnit unit=null;
            if (M_UnitsBuffer.Count>0)
            {
                // Takes the oldest pooled unit. Its earlier state is overwritten by init.
                unit = M_UnitsBuffer[0];
                M_UnitsBuffer.RemoveAt(0);
            }
            if (unit==null)
            {
                unit = new GovernUnit();
            }
            unit.init(vehicle);
            return unit;
        }

        public void init(Vehicle vehicle)
        {
            m_vehicle = vehicle;
            m_timeTick = 0;
            // Units start inside the trigger because they are created from OnTriggerEnter.
            m_inTrigger = true;
            float upsimi = Vector3.Dot(m_vehicle.m_gravityUp, m_vehicle.m_upDir);//从0到1，赛车朝上的相似度
            // A dot product below 0.8 between gravity-up and the car's up (a tilt of roughly 37°
            // or more, or upside down) gives sign 0, which turns off the spin in Accelerator.
            if (upsimi < 0.8f)//不是朝上的
            {
                m_rotateSign = 0;
            }
            else
            {
                // The sign says whether the car faces toward the path's right side (+1, including
                // exactly along the path) or its left side (-1). It sets the direction of the spin
                // torque.
                if (Vector3.Dot(m_vehicle.m_forwardDir, m_vehicle.m_PathRightDir) >= 0)
                {
                    m_rotateSign = 1;
                }
                else
                {
                    m_rotateSign = -1;
                }
            }
        }

        public void recycle()
        {
            // The Contains check stops one unit from being pooled twice, which would hand it to
            // two vehicles.
            if (!M_UnitsBuffer.Contains(this))
            {
                M_UnitsBuffer.Add(this);
            }
        }
    }
}
