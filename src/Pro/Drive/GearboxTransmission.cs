using UnityEngine;

namespace Pro.Drive
{
    /// <summary>
    /// 有级变速器: works in the gear of m_gears whose wheel-RPM range holds the current wheel RPM.
    /// </summary>
    public class GearboxTransmission : Transmission
    {
        [Tooltip("档位表，按变速比从大到小排列（前进档）"), SerializeField]
        public Gear[] m_gears;

        [Tooltip("换档所需时间，单位秒"), SerializeField]
        public float m_shiftTime = 0.2f;

        [System.NonSerialized, Tooltip("当前档位")]
        public int m_currentGear;

        //换档剩余时间
        protected float m_shiftLeft;

        /// <summary>
        /// Sets each gear's wheel-RPM range from the rotor's full RPM: the top is rotorFullRpm / ratio,
        /// the bottom is the previous gear's top (0 for the first gear).
        /// </summary>
        public void CalculateRpmRanges(float rotorFullRpm)
        {
            if (m_gears == null)
                return;
            float min = 0;
            foreach (Gear gear in m_gears)
            {
                gear.m_minWheelRPM = min;
                gear.m_maxWheelRPM = gear.m_ratio != 0 ? rotorFullRpm / gear.m_ratio : 0;
                min = gear.m_maxWheelRPM;
            }
        }

        protected override void OnFixedUpdate()
        {
            base.OnFixedUpdate();
            if (m_motor == null || m_gears == null || m_gears.Length == 0)
                return;
            // Shifts up past the gear's top and down below its bottom; each change starts a shift.
            float wheelRPM = Mathf.Abs(m_rawRPM);
            int gear = Mathf.Clamp(m_currentGear, 0, m_gears.Length - 1);
            while (gear < m_gears.Length - 1 && wheelRPM > m_gears[gear].m_maxWheelRPM) gear++;
            while (gear > 0 && wheelRPM < m_gears[gear].m_minWheelRPM) gear--;
            if (gear != m_currentGear)
            {
                m_currentGear = gear;
                m_shiftLeft = m_shiftTime;
            }
            else if (m_shiftLeft > 0)
            {
                m_shiftLeft -= Time.fixedDeltaTime;
            }
            m_currentRatio = m_gears[m_currentGear].m_ratio;
            UpdateRPM();
        }

        /// <summary>
        /// 0 while no shift is running, otherwise the shift's progress from 0 to 1.
        /// </summary>
        public override float getShiftProgress()
        {
            return (m_shiftLeft > 0 && m_shiftTime > 0) ? 1 - m_shiftLeft / m_shiftTime : 0;
        }
    }
}
