/*
 * Binds a scene object to a named virtual button in CrossPlatformInputManager and presses or
 * releases it from two sources: EventSystem pointer callbacks, and a per-frame scan of raw touches
 * raycast against this object's collider on the "UI" layer. Enabled handlers with the same name
 * share one VirtualButton, and a static per-name count decides when the last one to be disabled
 * removes it. A touch claims the button by storing its fingerId in m_id, and only that finger can
 * release it, by lifting, cancelling or sliding off the collider.
 */
using CYBEVIK.CrossPlatformInput.VirtualInputs;
using CYBEVIK.Util.Debuger;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
namespace CYBEVIK.CrossPlatformInput
{
	public class ButtonHandler : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerExitHandler
	{
		/// <summary>
		/// Keys both the manager's button and the static count, so it must match the name readers
		/// query.
		/// </summary>
		public string virtualBtnName;
		
		// Use this to limit only one
		static Dictionary<string, int> m_virNameCount =new Dictionary<string,int>();
		private VirtualButton m_Btn;
		
		/// <summary>
		/// The first handler for a name creates and registers the button and starts its count at 1.
		/// Later ones reuse the registered button and add 1. A button already registered without a
		/// count entry is reused but not counted.
		/// </summary>
		void OnEnable()
		{
			if (!CrossPlatformInputManager.ButtonExists(virtualBtnName))
			{
				m_Btn = new VirtualButton(virtualBtnName);
                CrossPlatformInputManager.AddButton(m_Btn);                          
				m_virNameCount.Add(virtualBtnName, 1);
                
			}
			else
			{
				m_Btn = CrossPlatformInputManager.VirtualButtonOfName(virtualBtnName);
				if (m_virNameCount.ContainsKey(virtualBtnName))
				{
					m_virNameCount[virtualBtnName]++;
				}
			}

            // The mask is static, so every handler shares the value set by the most recent enable.
            m_layerMask = LayerMask.GetMask("UI");
		}

		void OnDisable()
		{
			// The object is disabled - remove it from the cross platform input system
			if (m_virNameCount.ContainsKey(virtualBtnName))
			{
				m_virNameCount[virtualBtnName]--;

				// With two handlers named "Jump", disabling the first leaves a count of 1 and the
				// button stays. Disabling the second drops the count to 0 and removes the button.
				if (m_virNameCount[virtualBtnName] == 0)
				{
					m_Btn.Remove();// when the button is disabled, remove it from the input manager and dictionary		
					m_virNameCount.Remove(virtualBtnName);
				}
			}
		}
        private static float m_rayMaxDis = 10f;
        // layerMask
        private static int m_layerMask;

        // 射线hit
        private RaycastHit m_rayHit;
        // 射线point
        private Ray m_ray;
        /// <summary>
        /// -1 means no finger owns the button. Only a Began touch can claim it while it is unowned.
        /// </summary>
        private int m_id = -1;
        private bool mPressing;
        public bool IsTouchButton { get { return mPressing; } set { mPressing = value; } }
        private void Update()
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);
                //鼠标按下或者手指按下
                if (touch.phase == TouchPhase.Began && m_id==-1)
                {
                    
                    // 从摄像机发出到触摸点的射线
                     m_ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                    // The result is read from m_rayHit, not from the return value. The ray reaches
                    // at most 10 units and only hits the UI layer.
                    Physics.Raycast(m_ray, out m_rayHit, m_rayMaxDis, m_layerMask);
                    if (m_rayHit.collider != null &&
                        m_rayHit.collider.transform == transform)
                    {
                        CrossPlatformInputManager.SetButtonPressed(virtualBtnName,true);
                        m_id = touch.fingerId;
                        mPressing = true;
                        // Returning stops the scan, so touches later in the array are not examined
                        // until the next frame.
                        return;
                    }
                }
                //鼠标移动或者手指移动
                else if (Input.GetTouch(i).fingerId == m_id)
                {
                    //鼠标抬起或者手指抬起
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        CrossPlatformInputManager.SetButtonPressed(virtualBtnName, false);
                        m_id = -1;
                        mPressing = false;
                        return;
                    }
                    m_ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                    Physics.Raycast(m_ray, out m_rayHit, m_rayMaxDis, m_layerMask);
                    // Sliding the owning finger off this collider counts as a release, even though
                    // the finger is still down.
                    if ( m_rayHit.collider == null ||
                        m_rayHit.collider.transform != transform)
                    {
                        CrossPlatformInputManager.SetButtonPressed(virtualBtnName, false);
                        m_id = -1;
                        mPressing = false;
                       
                        return;
                    }
                   
                }
            }

        }

        public void OnPointerDown(PointerEventData data)
        {

            // Pointer callbacks drive the same virtual button independently of the touch scan in
            // Update.
            CrossPlatformInputManager.SetButtonPressed(virtualBtnName,true);
            CYBEVIK_Debug.Log(virtualBtnName);
            mPressing = true;
        }

        public void OnPointerUp(PointerEventData data)
        {
            CrossPlatformInputManager.SetButtonPressed(virtualBtnName, false);
            mPressing = false;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // Releases the virtual button but leaves mPressing as it was.
            CrossPlatformInputManager.SetButtonPressed(virtualBtnName, false);
        }


    }
}
