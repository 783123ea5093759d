/*
 * Flashes child Images one at a time in order, moving on after each m_flashSpan seconds, for a set
 * number of full passes or without end when given -1. startFlashLoop only stores a request that
 * Update takes over, and -2 marks a request as used; stopFlashLoop resets everything at once and
 * hides every image. A pass ends when the index wraps past the last image, and a count of zero
 * hides the image on show.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CYBEVIK.UserInterface
{
    public class PicFlasher : MonoBehaviour
    {
        /// <summary>
        /// Flashing time tick.
        /// </summary>
        [Tooltip("闪烁时间计数")]
        [System.NonSerialized]
        float m_flashTick;

        [Tooltip("设置剩余循环次数，非负数代表循环次数，-1代表无限循环")]
        [SerializeField]
        int m_setLoopCount;

        [Tooltip("当前剩余循环次数")]
        [System.NonSerialized]
        int m_loopCount;

        /// <summary>
        /// The list of number image.
        /// </summary>
        [Tooltip("数字图片列表")]
        [System.NonSerialized]
        Image[] m_imges;

        /// <summary>
        /// The number images' count.
        /// </summary>
        [Tooltip("子数字图片列表个数")]
        [System.NonSerialized]
        int m_imgesCount;

        /// <summary>
        /// The time span of showing next flashing child item.
        /// </summary>
        [Tooltip("每个闪烁单元的显示时长")]
        [Range(0.0f, 10.0f)]
        [SerializeField]
        float m_flashSpan = 2.0f;

        /// <summary>
        /// Index of the enabled image, or -1 when none is, so the first step after a start shows
        /// image 0.
        /// </summary>
        [Tooltip("当前显示的子单元ID")]
        [System.NonSerialized]
        int m_shownChildID = -1;

        public void startFlashLoop(int loopCount)
        {
            m_setLoopCount = loopCount;
        }

        public void stopFlashLoop()
        {
            // Zero equals the reset m_loopCount, so Update does not take it as a new request.
            m_setLoopCount = 0;
            m_loopCount = 0;
            m_flashTick = 0;
            m_shownChildID = -1;
            if (m_imges != null)
            {
                foreach (Image image in m_imges)
                {
                    image.enabled = false;
                }
            }
        }

        void Start()
        {
            m_imges = GetComponentsInChildren<Image>();
            m_imgesCount = m_imges.Length;
        }

        void Update()
        {
            // Only 0 or more, or -1, counts as a request. Once taken, the field becomes -2 so it
            // is applied only once, and a request equal to the running count is left in place and
            // ignored.
            if (m_setLoopCount >= 0 || m_setLoopCount == -1)
            {
                if (m_setLoopCount != m_loopCount)
                {
                    m_loopCount = m_setLoopCount;
                    m_setLoopCount = -2;

                    // A request of 0 hides the current image at once.
                    checkHide();
                }
            }

            if (m_loopCount > 0 || m_loopCount == -1)
            {
                // Subtracting the span keeps the overshoot, but at most one image advances per
                // Update even if several spans have passed.
                m_flashTick += App.CYBEVIK_App.deltaTime;
                if (m_flashTick > m_flashSpan)
                {
                    m_flashTick -= m_flashSpan;
                    showNextItem();
                }
            }
        }

        protected void showNextItem()
        {
            if (m_imgesCount <= 0)
            {
                return;
            }

            int newShowingID = m_shownChildID + 1;

            // Example with 3 images and one loop: images 0, 1 and 2 show in turn, then the wrap to
            // 0 drops the count to 0 and checkHide hides image 2 instead of showing image 0. With
            // -1 the count is never decremented.
            if (newShowingID >= m_imgesCount)
            {
                newShowingID = newShowingID % m_imgesCount;

                if (m_loopCount > 0)
                {
                    --m_loopCount;
                    if (checkHide())
                    {
                        return;
                    }
                }
            }

            newShowingID = Mathf.Clamp(newShowingID, 0, m_imgesCount - 1);
            if (newShowingID != m_shownChildID)
            {
                if (m_shownChildID >= 0 && m_shownChildID < m_imgesCount)
                {
                    m_imges[m_shownChildID].enabled = false;
                }
                m_shownChildID = newShowingID;
                if (m_shownChildID >= 0 && m_shownChildID < m_imgesCount)
                {
                    m_imges[m_shownChildID].enabled = true;
                }
            }
        }

        protected bool checkHide()
        {
            if (m_loopCount == 0)
            {
                if (m_shownChildID >= 0 && m_shownChildID < m_imgesCount)
                {
                    m_imges[m_shownChildID].enabled = false;
                }
                m_shownChildID = -1;
                m_flashTick = 0;
                return true;
            }

            return false;
        }
    }
}
