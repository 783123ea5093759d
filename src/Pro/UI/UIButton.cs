/*
 * Wraps the first Button found under a transform in a latched press flag. The click listener sets
 * the flag, isPressed reads it, and it stays set until resetPresseState is called, so a caller
 * polling later still sees the click. destroy removes the listener.
 */
using CYBEVIK;
using CYBEVIK.Math;
using CYBEVIK.Util;
using CYBEVIK.Struct;
using CYBEVIK.UserInterface;
using Pro.Masters;

namespace Pro.UI
{
    public class UIButton
    {

        public string m_name;
        public UnityEngine.RectTransform m_transform;

        public UnityEngine.UI.Button m_button = null;
        private bool m_hasPressed = false;


        public UIButton( string name, UnityEngine.RectTransform _trans )
        {
            initButton( name, _trans );
        }


        public void  initButton( string name, UnityEngine.RectTransform _trans )
        {
            m_transform = _trans;
            m_name = name;
            m_button = null;
            if( m_transform != null )
            {
                // GetComponentInChildren checks the transform's own GameObject first, then its
                // children, skipping inactive ones by default.
                m_button = m_transform.GetComponentInChildren< UnityEngine.UI.Button >(); 
            }

            if( m_button != null )
            {
                // With no transform or no Button found, no listener is added and isPressed stays
                // false.
                m_button.onClick.AddListener( onButtonClickedEvent );
            }
        }

        protected void onButtonClickedEvent( )
        {
            // Several clicks before a reset collapse into a single true.
            m_hasPressed = true;
        }

        public bool isPressed()
        {
            return m_hasPressed;
        }

        public void resetPresseState()
        {
            m_hasPressed = false;
        }

        public void  destroy()
        {
            if( m_button != null )
            {
                m_button.onClick.RemoveListener( onButtonClickedEvent );
            }
        }
    }
}
