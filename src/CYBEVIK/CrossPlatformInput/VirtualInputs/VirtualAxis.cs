/*
 * Holds one named axis value fed from two sources, a virtual one and a hardware one, and exposes
 * the combined value through AxisValue. Each SetValue call stores into one source and recomputes
 * the result, with a nonzero virtual value taking precedence over the hardware value.
 */
namespace CYBEVIK.CrossPlatformInput.VirtualInputs
{
    public class VirtualAxis
    {
        public string m_name;
        private float m_Value;
        private float m_VirtualValue;
        private float m_HardwareValue;

        public VirtualAxis(string name)
        {
            m_name = name;
        }

        public void Remove()
        {
            CrossPlatformInputManager.RemoveAxis(m_name);
        }

        public void SetValue(float value,bool isVirtual = true)
        {
            if (isVirtual == true)
            {
                m_VirtualValue = value;
            }
            else
            {
                m_HardwareValue = value;
            }

            UpdateValue();
        }

        /// <summary>
        /// Example: virtual 0 and hardware 0.5 give 0.5; virtual -1 and hardware 0.5 give -1; both
        /// 0 give 0.
        /// </summary>
        private void UpdateValue()
        {
            if (m_VirtualValue != 0)
            {
                m_Value = m_VirtualValue;
            }
            else if(m_HardwareValue != 0)
            {
                m_Value = m_HardwareValue;
            }
            else
            {
                m_Value = 0;
            }
        }

        public float AxisValue
        {
            get { return m_Value; }
        }

        public void ResetValue()
        {
            m_Value = 0;
            m_VirtualValue = 0;
            m_HardwareValue = 0;
        }
    }
}
