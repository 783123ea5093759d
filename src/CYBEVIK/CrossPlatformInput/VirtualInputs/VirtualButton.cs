/*
 * Tracks a named button pressed by either a virtual or a hardware source and records the frame of
 * each press and release. SetValue stores one source and recomputes the combined state, which is
 * true while either source is true. The frame stamps change only when that combined state flips,
 * and OnButtonDown and OnButtonUp compare them with the current frame.
 */
using UnityEngine;

namespace CYBEVIK.CrossPlatformInput.VirtualInputs
{
    public class VirtualButton
    {
        public string m_name;
        private bool m_Value;
        private bool m_VirtualValue;            //虚拟值
        private bool m_HardwareValue;           //硬件值
        /// <summary>
        /// Starts at -5 so that neither frame check can match before the first real press or
        /// release, since frameCount minus one is never below -1.
        /// </summary>
        private int m_LastPressedFrame = -5;    //按下的帧数
        private int m_ReleasedFrame = -5;       //松开的帧数

        public VirtualButton(string name)       //构造函数
        {
            m_name = name;                      //虚拟按钮名称初始化
        }

        public VirtualButton(string name, bool matchToInputSettings)
        {
            m_name = name;
        }

        public void SetValue(bool value, bool isVirtual = true)
        {
            if (isVirtual == true)              // 值是虚拟的或者不是虚拟的
            {
                m_VirtualValue = value;         // 虚拟的赋值
            }
            else
            {
                m_HardwareValue = value;       // 不是虚拟的  赋值硬件的
            }

            UpdateValue();                     // 最后的赋值
        }

        //  更新值
        private void UpdateValue()
        {
            var oldValue = m_Value;

            if (m_VirtualValue == true)
            {
                m_Value = m_VirtualValue;
            }
            else if (m_HardwareValue == true)
            {
                m_Value = m_HardwareValue;
            }
            else
            {
                m_Value = false;
            }

            // Stamping only on a change means setting one source true while the other is already
            // true records no new press.
            if (m_Value != oldValue)            //  当前值不等于旧值
            {
                if (m_Value == true)            //  如果当前值为true
                {
                    m_LastPressedFrame = Time.frameCount;   //  现在第几帧
                }
                else
                {
                    m_ReleasedFrame = Time.frameCount;      //  松开帧数等于当前帧
                }
            }
        }

        //移除虚拟按钮
        public void Remove()
        {
            CrossPlatformInputManager.RemoveButton(m_name);
        }

        //检测是否按下
        public bool IsPressed
        {
            get{ return m_Value; }
        }

        //按键按下
        public bool OnButtonDown
        {
            // True only during the frame right after the one in which the press was recorded, e.g.
            // pressed at frame 10, reports true at frame 11.
            get { return m_LastPressedFrame - Time.frameCount == -1; }
        }

        public bool OnButtonUp
        {
            get { return m_ReleasedFrame == Time.frameCount - 1; }
        }

        public void ResetValue()
        {
            m_LastPressedFrame = -5;                       //-5值为默认值目前为止
            m_ReleasedFrame = -5;
            m_Value = false;
            m_VirtualValue = false;
            m_HardwareValue = false;
        }
    }
}
