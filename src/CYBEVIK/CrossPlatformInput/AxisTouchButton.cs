using CYBEVIK.CrossPlatformInput.VirtualInputs;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CYBEVIK.CrossPlatformInput
{
	/// <summary>
	/// On-screen control for one virtual axis. While held, the axis moves toward axisValueTarget at
	/// speed_forward per second; after release, it moves back to 0 at speed_backward.
	/// </summary>
	public class AxisTouchButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,IPointerExitHandler
	{
		public string axisName = "Horizontal";                                    // The name given to the Virtual Axis for the cross platform input
		public float axisValueTarget = 1f;                                           // The value the axis should move and stay at on press 
		public float speed_forward = 3f;                                                  // The speed at which the axis moves towards the value
        public float speed_backward = 3f;                                                  // The speed at which the axis moves back towards zero

		private AxisTouchButton m_PairedWith;                                    // A reference to the other axis button it is used with (eg, for altering positive and negative axes that use the same stick with a shared gameobject)
		private VirtualAxis m_Axis;                                                    // The virtual axis that the cross platform input is using
        private int m_id=-1;
        private bool m_touching;
        public bool IsTouchAxis
        {
            get
            {
                return m_touching;
            }
            set
            {
                m_touching = value;
            }
        }
// 射线长度
private static float m_rayMaxDis = 10f;
// layerMask
private static int m_layerMask;

// 射线hit
private RaycastHit m_rayHit;
// 射线point
private Ray m_ray;
		void OnEnable()
		{
            // Static, so every instance raycasts only against colliders on the "UI" layer.
            m_layerMask = LayerMask.GetMask("UI");
			// Register this virtual axis with the central cross platform manager
			if (!CrossPlatformInputManager.AxisExists(axisName))
			{
				// The first enabled control for a name creates the axis, and its pair reuses it.
				m_Axis = new VirtualAxis(axisName);
				CrossPlatformInputManager.AddAxis(m_Axis);
			}
			else
			{
				m_Axis = CrossPlatformInputManager.VirtualAxisOfName(axisName);
			}

			FindPairedButton();
		}


		private void FindPairedButton()
		{
			// This is done instead of just-in-time as we need it to find it's pair 
			// as soon as the object is enabled, so it can be incorporated into the tracking mechanisms immediately
			// (that is, the user may set the button to disabled at start, 
			// only enabling it after some kind of menu, but we still want them to be linked up)
			AxisTouchButton[] axisTouchObjects = FindObjectsOfType(typeof(AxisTouchButton)) as AxisTouchButton[];

			if (axisTouchObjects != null)
			{
				for (int i = 0; i < axisTouchObjects.Length; i++)
				{
					// If several controls share the name, the last one found becomes the pair.
					if (axisTouchObjects[i].axisName  == axisName && axisTouchObjects[i]!=this)
					{
						m_PairedWith = axisTouchObjects[i];
					}
				}
			}
		}
		void OnDisable()
		{
			// The object is disabled - remove it from the cross platform input system
			m_Axis.Remove();
		}


		public void OnPointerDown(PointerEventData data)
		{
			// pressed, turn on the tracker
			if (m_PairedWith == null)
			{
				// OnEnable wont always find the paired button (if the pair is not enabled when this object is enabled),
				// so it gets found here instead
				FindPairedButton();
			}
// Pointer events and finger tracking in checkInput both set the same flag.
m_touching = true;
		}

        private float m_lastValue;
		public void Update()
		{
            checkInput();
			
            
             if (m_touching)
            {


                // With speed_forward 3 at 60 fps, each step is 0.05, so going from 0 to 1 takes 20
                // frames.
                m_lastValue = Mathf.MoveTowards(m_Axis.AxisValue, axisValueTarget, speed_forward * Time.deltaTime);
                m_Axis.SetValue(m_lastValue);
            return;
            }
			// Eases back only while the axis still holds the value this control last wrote. If
			// anything else changed it, easing stops.
			if (m_lastValue != 0)
			{
                  if (m_Axis.AxisValue == m_lastValue)
				{
                      m_lastValue = Mathf.MoveTowards(m_Axis.AxisValue, 0, speed_backward * Time.deltaTime);
                      m_Axis.SetValue(m_lastValue);
				}
                else
                {
                    m_lastValue = 0;
                }
			}
            
            
			
		}
        private void checkInput()
        {
           
            // Follows a single finger by fingerId, and m_id -1 means no finger is followed.
            // Camera.main has to exist for the rays.
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);
                //鼠标按下或者手指按下
                if (touch.phase == TouchPhase.Began && m_id == -1)
                {

                    // 从摄像机发出到触摸点的射线
                    m_ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                    // A 3D physics ray of at most 10 units that only colliders on the UI layer can
                    // stop.
                    Physics.Raycast(m_ray, out m_rayHit, m_rayMaxDis, m_layerMask);
                    if (m_rayHit.collider != null &&
                        m_rayHit.collider.transform == transform)
                    {
                        m_id = touch.fingerId;
                        m_touching = true;
                        return;
                    }
                }
                //鼠标移动或者手指移动
                else if (Input.GetTouch(i).fingerId == m_id)
                {
                    //鼠标抬起或者手指抬起
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        // The followed finger lifted, so the control is released.
                        m_id = -1;
                        m_touching = false;
                        return;
                    }
                    m_ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                    Physics.Raycast(m_ray, out m_rayHit, m_rayMaxDis, m_layerMask);
                    if (m_rayHit.collider == null ||
                        m_rayHit.collider.transform != transform)
                    {
                        // The finger slid off this collider, so the control is released.
                        m_id = -1;
                        m_touching = false;
                        return;
                    }
                  
                }
            }
        
        }

        
		public void OnPointerUp(PointerEventData data)
		{
			notTouch();
		}

        private void notTouch()
        {
            m_touching = false;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
        }
     }
}
