/*
 * Holds the virtual axes and buttons by name, together with one virtual mouse position.
 * CrossPlatformInputManager and the input listeners read and write through this class. The
 * explicit Add methods log an error on a duplicate name instead of replacing the entry. Setters
 * and readers create a missing entry on demand, so querying an unknown name registers it.
 * Registered entries are only dropped by RemoveAxis or UnRegisterVirtualButton, and ClearAllInput
 * resets values without removing any names.
 */
using System.Collections.Generic;
using CYBEVIK.Util.Debuger;
using UnityEngine;

namespace CYBEVIK.CrossPlatformInput.VirtualInputs
{
    public class InputContainer
    {
        protected Dictionary<string, VirtualAxis> m_VirtualAxes = new Dictionary<string, VirtualAxis>();        // Lists all virtual axes
        protected Dictionary<string, VirtualButton> m_VirtualButtons = new Dictionary<string, VirtualButton>();
        /// <summary>
        /// Starts at Vector3.zero and changes only through the SetMousePosition methods. Nothing
        /// reads a device mouse into it.
        /// </summary>
        private Vector3 m_virtualMousePosition;

        public InputContainer()
        {
        }

        /// <summary>
        /// Returns the live dictionary, not a copy. InputListener enumerates its keys every frame.
        /// </summary>
        public Dictionary<string, VirtualAxis> VirtualAxes
        {
            get { return m_VirtualAxes; }
        }

        public Dictionary<string, VirtualButton> VirtualButtons
        {
            get { return m_VirtualButtons; }
        }

        public bool AxisExists(string name)
        {
            return m_VirtualAxes.ContainsKey(name);
        }
        public bool ButtonExists(string name)
        {
            return m_VirtualButtons.ContainsKey(name);
        }
        /// <summary>
        /// On a duplicate name the existing axis is kept and the passed instance is not stored, so
        /// values set on that instance never reach the container.
        /// </summary>
        public void AddAxis(VirtualAxis axis)
        {
            // check if we already have an axis with that name and log and error if we do
            if (m_VirtualAxes.ContainsKey(axis.m_name))
            {
                CYBEVIK_Debug.LogError("There is already a virtual axis named " + axis.m_name + " registered.");
            }
            else
            {
                // add any new axes
                m_VirtualAxes.Add(axis.m_name, axis);
            }
        }

        public void AddAxis(string name)
        {
            VirtualAxis axis = new VirtualAxis(name);
            this.AddAxis(axis);
        }

        public void AddButton(VirtualButton button)
        {
            // check if we already have a button with that name and log and error if we do
            if (m_VirtualButtons.ContainsKey(button.m_name))
            {
                CYBEVIK_Debug.LogError("There is already a virtual button named " + button.m_name + " registered.");
            }
            else
            {
                // add any new buttons
                m_VirtualButtons.Add(button.m_name, button);
            }
        }

        public void AddButton(string name)
        {
            VirtualButton button = new VirtualButton(name);
            this.AddButton(button);
        }
        /// <summary>
        /// 移除Axis
        /// </summary>
        /// <param name="name">名字</param>
        public void RemoveAxis(string name)
        {
            // Unknown names are ignored instead of throwing.
            if (m_VirtualAxes.ContainsKey(name))
            {
                m_VirtualAxes.Remove(name);
            }
        }
        /// <summary>
        /// 移除Button
        /// </summary>
        /// <param name="name">名字</param>
        public void UnRegisterVirtualButton(string name)
        {
            if (m_VirtualButtons.ContainsKey(name))
            {
                m_VirtualButtons.Remove(name);
            }
        }
        /// <summary>
        /// 查找Button By Name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public VirtualButton VirtualButtonOfName(string name)
        {
            // Returns null for an unknown name and does not create it, unlike the setters and
            // readers below.
            return m_VirtualButtons.ContainsKey(name)?m_VirtualButtons[name]:null;

        }

        /// <summary>
        /// 查找返回Axis by Name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public VirtualAxis VirtualAxisOfName(string name)
        {
        return m_VirtualAxes.ContainsKey(name)?m_VirtualAxes[name]:null;
        }

        public void SetMousePositionX(float f)
        {
            // Vector3 is a struct, so the whole value is rebuilt to change one component while the
            // other two are kept.
            m_virtualMousePosition = new Vector3(f, m_virtualMousePosition.y, m_virtualMousePosition.z);
        }

        public void SetMousePositionY(float f)
        {
            m_virtualMousePosition = new Vector3(m_virtualMousePosition.x, f, m_virtualMousePosition.z);
        }

        public void SetMousePositionZ(float f)
        {
            m_virtualMousePosition = new Vector3(m_virtualMousePosition.x, m_virtualMousePosition.y, f);
        }

        public void SetAxisPositive(string name)
        {
            if (!m_VirtualAxes.ContainsKey(name))
            {
                AddAxis(name);
            }
            // A missing axis is created first, so this never fails on an unknown name.
            m_VirtualAxes[name].SetValue(1f);
        }

        public void SetAxisNegative(string name)
        {
            if (!m_VirtualAxes.ContainsKey(name))
            {
                 AddAxis(name);
            }
            m_VirtualAxes[name].SetValue(-1f);
        }

        public void SetAxisZero(string name)
        {
            if (!m_VirtualAxes.ContainsKey(name))
            {
                AddAxis(name);
            }
            m_VirtualAxes[name].SetValue(0f);
        }

        /// <summary>
        /// isVirtual is passed through to VirtualAxis.SetValue. Callers from outside default to
        /// true, and InputListener passes false.
        /// </summary>
        public void SetAxisValue(string name, float value ,bool isVirtual=true)
        {
            if (!m_VirtualAxes.ContainsKey(name))
            {
                AddAxis(name);
            }
            m_VirtualAxes[name].SetValue(value, isVirtual);
        }

        /// <summary>
        /// Same create-then-set pattern as SetAxisValue, for buttons.
        /// </summary>
        public void SetButtonValue(string name, bool value,bool isVirtual =true)
        {
            if (!m_VirtualButtons.ContainsKey(name))
            {
                AddButton(name);
            }
            m_VirtualButtons[name].SetValue(value, isVirtual);
        }

        public Vector3 MousePosition()
        {
            return m_virtualMousePosition;
        }

        /// <summary>
        /// Reading an unknown axis registers it. From then on InputListener also polls that name.
        /// </summary>
        public float AxisValue(string name)
        {
            if (!m_VirtualAxes.ContainsKey(name))
            {
                AddAxis(name);
            }
            return m_VirtualAxes[name].AxisValue;
        }

        public bool OnButtonDown(string name)
        {

            if (m_VirtualButtons.ContainsKey(name))
            {
                return m_VirtualButtons[name].OnButtonDown;
            }
               // An unknown button is registered first and then read in its freshly created state.
               AddButton(name);
                return m_VirtualButtons[name].OnButtonDown;
          
        }

        public bool OnButtonUp(string name)
        {
            if (m_VirtualButtons.ContainsKey(name))
            {
                return m_VirtualButtons[name].OnButtonUp;
            }

            AddButton(name);
            return m_VirtualButtons[name].OnButtonUp;

        }
        /// <summary>
        /// 判断是否按下
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool IsButtonPressed(string name)
        {
            if (m_VirtualButtons.ContainsKey(name))
            {
                return m_VirtualButtons[name].IsPressed;
            }
                AddButton(name);
                return m_VirtualButtons[name].IsPressed;
           
        }

        /// <summary>
        /// Resets every value but keeps every registration. Null entries are skipped.
        /// </summary>
        public void ClearAllInput()
        {
            foreach (VirtualAxis virtualAxis in m_VirtualAxes.Values)
            {
                if (virtualAxis != null)
                {
                    virtualAxis.ResetValue();
                }
            }
            foreach (VirtualButton virtualBtn in m_VirtualButtons.Values)
            {
                if (virtualBtn != null)
                {
                    virtualBtn.ResetValue();
                }
            }
        }
    }
}
