using System;
using CYBEVIK.CrossPlatformInput.VirtualInputs;
using UnityEngine;
using CYBEVIK.CrossPlatformInput.VitualInputs.Platforms;

namespace CYBEVIK.CrossPlatformInput
{
    /// <summary>
    /// Static front for a single InputContainer that the static constructor creates. Touch
    /// controls, the keyboard listener and game code all share it.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        static VirtualInputs.InputContainer M_inputContainer ;
        static KeyboardInputListener M_keyboardListener;

        static CrossPlatformInputManager()
        {
          M_inputContainer = new InputContainer();
        }

        #region Input Listener

        /// <summary>
        /// Later calls do nothing. The listener copies Unity Input values into every registered
        /// axis and button each frame.
        /// </summary>
        public static void StartKeyboardListener()
        {
            if (M_keyboardListener == null)
            {
                M_keyboardListener = new KeyboardInputListener(M_inputContainer);
                M_keyboardListener.StartLoop();
            }
        }
        #endregion

        #region Virtual Inputs

        /// <summary>
        /// A pure lookup. Unlike AxisValue and the button queries, it never registers the name.
        /// </summary>
        public static bool AxisExists(string name)
        {
            return M_inputContainer.AxisExists(name);
        }

        public static bool ButtonExists(string name)
        {
            return M_inputContainer.ButtonExists(name);
        }
        //
        // 摘要:
        //     Registers a new virtual axis.
        //
        // 参数:
        //   axis:
        //     Virtual axis.
        public static void AddAxis(VirtualAxis axis) {
           // If an axis with that name is already registered, an error is logged and the existing
           // axis is kept.
           M_inputContainer.AddAxis(axis);

        }
        /// <summary>
        /// Builds a VirtualAxis with this name, under the same duplicate rule.
        /// </summary>
        public static void AddAxis(string name)
        {
            M_inputContainer.AddAxis(name);

        }

        /// <summary>
        /// If a button with that name is already registered, an error is logged and the existing
        /// button is kept.
        /// </summary>
        public static void AddButton(VirtualButton button)
        {
            M_inputContainer.AddButton(button);
        }

        public static void AddButton(string name)
        {
            M_inputContainer.AddButton(name);
        }

        //
        // 摘要:
        //     Removes the specified virtual axis.
        //
        // 参数:
        //   name:
        //     Name of the axis, i.e. "Horizontal".
        //
        // 异常:
        //   T:System.ArgumentNullException:
        //     If the name is null.
        public static void RemoveAxis(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            M_inputContainer.RemoveAxis(name);
            return;

        }
        //
        // 摘要:
        //     Removes the specified button from the list of virtual buttons.
        //
        // 参数:
        //   name:
        //     Name of the button, i.e. "Jump".
        public static void RemoveButton(string name)
        {

            // A null name reaches Dictionary.ContainsKey, which throws ArgumentNullException.
            M_inputContainer.UnRegisterVirtualButton(name);
        }
        //
        // 摘要:
        //     Returns the registered virtual axis with the given name, or null.
        //
        // 参数:
        //   name:
        //     Name of the virtual Axis.

        public static VirtualAxis VirtualAxisOfName(string name)
        {
           // Returns null for an unknown name and does not register it.
           return M_inputContainer.VirtualAxisOfName(name);
        }
        //
        // 摘要:
        //     Returns the registered virtual button with the given name, or null.
        //
        // 参数:
        //   name:
        //     Name of the virtual button.
        public static VirtualButton VirtualButtonOfName(string name)
        {
           return  M_inputContainer.VirtualButtonOfName(name);
        }
        //
        // 摘要:
        //     Returns the value of the virtual axis identified by name.
        //
        // 参数:
        //   name:
        //     The name of the axis.
        public static float AxisValue(string name)
        {
            // Reading an unknown name registers an axis with that name. From then on the keyboard
            // listener feeds it.
            return M_inputContainer.AxisValue(name);
        }
        //
        // 摘要:
        //     Returns true if the button identified by name is held down.
        //
        // 参数:
        //   name:
        //     The name of the button such as 'Jump'.
        public static bool IsButtonPressed(string name)
        {
            // A null name returns false here before the container's dictionary lookup can throw.
            if (name == null)
            {
                return false;
            }
            return M_inputContainer.IsButtonPressed(name);
        }
        //
        // 摘要:
        //     Returns true during the frame the user starts pressing down the button identified
        //     by name.
        //
        // 参数:
        //   name:
        //     The name of the button such as 'Jump'.
        public static bool OnButtonDown(string name)
        {
            if (name == null)
            {
                return false;
            }
            return M_inputContainer.OnButtonDown(name);
        }
        //
        // 摘要:
        //     Returns true the first frame the user releases the button identified by name.
        //
        // 参数:
        //   name:
        //     The name of the button such as 'Jump'.
        public static bool OnButtonUp(string name)
        {
            if (name == null)
            {
                return false;
            }
            // An unknown name is registered as a button before its state is read.
            if (M_inputContainer.OnButtonUp(name))
            {
                return true;
            }
          return false;
        }

        //
        // 摘要:
        //     Allows you to set whether the button is currently pressed down.
        //
        // 参数:
        //   name:
        //     Name of the button, i.e. "Jump"
        //
        //   value:
        //     True if the button should register as being currently down.
        public static void SetButtonPressed(string name, bool value)
        {
            // Registers the button if it is missing and marks the value as virtual.
            M_inputContainer.SetButtonValue(name,value);
        }

        //
        // 摘要:
        //     Allows you to set the value of the axis to 1. The value will remain until it
        //     is changed using one of the other VirtualAxis functions. By default, axes are
        //     centered at 0.
        //
        // 参数:
        //   name:
        //     Name of the axis, i.e. "Horizontal"
        public static void SetAxisPositive(string name)
        {
            // Registers the axis if it is missing, as do SetAxisNegative, SetAxisZero and SetAxis.
            M_inputContainer.SetAxisPositive(name);
        }
        //
        // 摘要:
        //     Allows you to set the value of the axis to -1. The value will remain until it
        //     is changed using one of the other VirtualAxis functions. By default, axes are
        //     centered at 0.
        //
        // 参数:
        //   name:
        //     Name of the axis, i.e. "Horizontal"
        public static void SetAxisNegative(string name)
        {
            M_inputContainer.SetAxisNegative(name);
        }
        //
        // 摘要:
        //     Allows you to set the value of the axis to 0.
        //
        // 参数:
        //   name:
        //     Name of the axis, i.e. "Horizontal"
        public static void SetAxisZero(string name)
        {
            M_inputContainer.SetAxisZero(name);
        }
        //
        // 摘要:
        //     Allows you to set the value of a virtual axis. The value will remain until it
        //     is changed using one of the other VirtualAxis functions.
        //
        // 参数:
        //   name:
        //     Name of the axis, i.e. "Horizontal"
        //
        //   value:
        //     Value between -1 and 1 to set the axis to.
        public static void SetAxis(string name, float value)
        {
           M_inputContainer.SetAxisValue(name, value);
        }
        //
        // 摘要:
        //     The current mouse position in pixel coordinates. (Read Only).
        public static Vector3 MousePosition
        {
            get
            {
                // Returns the container's virtual position, which only SetMousePositionX, Y and Z
                // change.
                return M_inputContainer.MousePosition();
            }
        }
        //
        // 摘要:
        //     Use this to set the horizontal position of the virtual mouse.
        //
        // 参数:
        //   f:
        //     Value to set the mouse to.
        public static void SetMousePositionX(float f)
        {
    
            M_inputContainer.SetMousePositionX(f);
        }
        //
        // 摘要:
        //     Use this to set the vertical position of the virtual mouse.
        //
        // 参数:
        //   f:
        //     Value to set the mouse to.
        public static void SetMousePositionY(float f)
        {
   
            M_inputContainer.SetMousePositionY(f);
        }
        //
        // 摘要:
        //     Use this to set the scroll wheel axis of the virtual mouse.
        //
        //
        // 参数:
        //   f:
        //     Value to set the mouse to.
        public static void SetMousePositionZ(float f)
        {
      
            M_inputContainer.SetMousePositionZ(f);
        }

        public static void ClearAllInput()
        {
            // Resets values but keeps every axis and button registered.
            if (M_inputContainer != null)
            {
                M_inputContainer.ClearAllInput();
            }
        }

           #endregion

    }
}
