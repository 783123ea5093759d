/*
 * Reads Unity's legacy Input Manager for the polling loop in InputListener, which runs once
 * CrossPlatformInputManager.StartKeyboardListener starts it.
 */
using CYBEVIK.CrossPlatformInput.VirtualInputs;
using UnityEngine;

namespace CYBEVIK.CrossPlatformInput.VitualInputs.Platforms
{
    public class KeyboardInputListener : VirtualInputs.InputListener
    {

        public KeyboardInputListener(InputContainer conainer)
            : base(conainer)
        {
            // The base constructor already stores the container, so this assignment repeats it.
            m_inputContainer = conainer;
        }
        #region override

        public override float GetAxis(string name)
        {
            // GetAxisRaw skips Input Manager smoothing, so keyboard axes jump straight between -1,
            // 0 and 1.
            return Input.GetAxisRaw(name);
        }

        public override bool GetButton(string name)
        {
            return Input.GetButton(name);
        }

        public override bool GetButtonDown(string name)
        {
            return Input.GetButtonDown(name);
        }

        public override bool GetButtonUp(string name)
        {
            return Input.GetButtonUp(name);
        }
        public override Vector3 MousePosition()
        {
            return Input.mousePosition;
        }


        #endregion
    }
}
