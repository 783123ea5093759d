/*
 * A continuously variable transmission. Each fixed step it blends its output ratio between
 * minRatio and maxRatio, negates the ratio when reversing, and then updates RPM. Gear is a
 * serializable record of one fixed gear's ratio and wheel RPM range.
 */
using UnityEngine;

namespace Pro.Drive
{
    //无级变速器
    public class ContinuousTransmission : Transmission
    {
        [Tooltip("变速比输出百分比，在最小输出变速比和最大输出变速比之间的插值参数"), Range(0, 1)]
        protected float m_ratioLerp;

        [Tooltip("最小输出变速比"), SerializeField]
        public float minRatio;
        [Tooltip("最大输出变速比"), SerializeField]
        public float maxRatio;
        [Tooltip("手动增减变速比时，每秒钟变化的百分比")]
        public float manualShiftRate = 0.5f;
        [Tooltip("是否可以倒车"), SerializeField]
        public bool canReverse;
        [System.NonSerialized, Tooltip("是否正处于倒车状态")]
        public bool m_isReversing;

        protected override void OnFixedUpdate()
        {
            base.OnFixedUpdate();

            if (m_motor != null && m_vehicle.m_atGround)
            {
                //获取变速比百分比
                float lerpPercent = m_gearRPM / m_motor.m_rotorFullRpm;
                // Worked example: a gear RPM of 3000 against a full RPM of 6000 gives 0.5.
                // Negative RPM maps the same way, and while airborne the last value is kept.
                m_ratioLerp = Mathf.Clamp01(Mathf.Abs(lerpPercent));
            }

            // Reversing requires the option to be enabled, a forward local speed below 1, and
            // negative accelerator input.
            m_isReversing = canReverse && m_vehicle.m_localVelocity.z < 1 && m_vehicle.m_accelInput < 0;

            // Worked example: with a min of 1, a max of 3 and a lerp of 0.5, the ratio is 2. When
            // reversing it becomes -2.
            m_currentRatio = Mathf.Lerp(minRatio, maxRatio, m_ratioLerp) * (m_isReversing ? -1 : 1);

            //更新RPM
            UpdateRPM();

        }
    }

    [System.Serializable]
    //定义一个自由档齿轮，记录档位信息
    public class Gear
    {
        [Tooltip("齿轮的变速比，最大车轮转速=发动机转子最大转速/变速比，空档为0，倒挡为负数"), SerializeField]
        public float m_ratio;

        [Tooltip("匹配当前档位的最小车轮转速，空档为0，倒挡为负数"), SerializeField]
        public float m_minWheelRPM;

        [Tooltip("匹配当前档位的最大转速，空档为0，倒挡为负数"), SerializeField]
        public float m_maxWheelRPM;
    }
}
