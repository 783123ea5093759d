/*
 * Abstract base for platform input sources. Each frame, its coroutine loop copies the current
 * value of every registered axis and button into the InputContainer, passing isVirtual false. Only
 * names already registered in the container are polled, so a name is not read until something adds
 * it. The loop stops when m_isLooping turns false or the container is null. GetButtonDown,
 * GetButtonUp and MousePosition are declared for subclasses but are not used by this loop.
 */
using CYBEVIK.Struct.Base;
using CYBEVIK.Util.Debuger;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CYBEVIK.CrossPlatformInput.VirtualInputs
{
    /// <summary>
    /// PC and Mobile Listener
    /// </summary>
    public abstract class InputListener : CYBEVIK_CoroutineLooper
    {
        protected InputContainer m_inputContainer;
        public abstract float GetAxis(string name);
        public abstract bool GetButton(string name);
        public abstract bool GetButtonDown(string name);
        public abstract bool GetButtonUp(string name);
        public abstract Vector3 MousePosition();
        public InputListener(InputContainer conainer)
        {
            m_inputContainer = conainer;
        }
        protected override IEnumerator LoopUpdate()
        {
            while (m_isLooping&&m_inputContainer!=null)
            {
                Dictionary<string, VirtualAxis> axis = m_inputContainer.VirtualAxes;
                foreach (string axisName  in axis.Keys)
                {
                    float currentAxisValue = GetAxis(axisName);
                    // The key already exists, so SetAxisValue does not add an entry, and the
                    // dictionary is not changed during enumeration.
                    m_inputContainer.SetAxisValue(axisName, currentAxisValue, false); 
                }
                Dictionary<string, VirtualButton> buttons = m_inputContainer.VirtualButtons;
                foreach (string buttonName in buttons.Keys)
                {
                    bool  currentButtonValue = GetButton(buttonName);
                    m_inputContainer.SetButtonValue(buttonName, currentButtonValue, false);
                }
                yield return null;
            }
            yield return null;
        }
    }
}
