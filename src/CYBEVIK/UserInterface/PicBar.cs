/*
 * Shows a level from 0 to 1 as a count of enabled child Images. setPercent only stores a request,
 * and Update rounds it to the nearest whole image and enables that many, starting from the first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CYBEVIK.UserInterface
{
    public class PicBar : MonoBehaviour
    {
        /// <summary>
        /// The set percent number.
        /// </summary>
        [Tooltip("即将设置的数字百分比")]
        [SerializeField]
        float m_setPercent;

        /// <summary>
        /// The span of child item.
        /// </summary>
        [Tooltip("子单元的跨度")]
        [System.NonSerialized]
        float m_itemSpan;

        /// <summary>
        /// The half span of child item.
        /// </summary>
        [Tooltip("子单元的半跨度")]
        [System.NonSerialized]
        float m_itemSpanHalf;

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
        /// The percent number. range is [0, 1].
        /// </summary>
        [Tooltip("当前数字百分比")]
        [System.NonSerialized]
        float m_percent = -1;

        /// <summary>
        /// Count of enabled images last applied; -1 makes sure the first computed count is written.
        /// </summary>
        [Tooltip("当前显示的子单元ID")]
        [System.NonSerialized]
        int m_shownChildID = -1;

        public void setPercent(float percent)
        {
            m_setPercent = percent;
        }

        void Start()
        {
            m_imges = GetComponentsInChildren<Image>();
            m_imgesCount = m_imges.Length;
            if (m_imgesCount > 0)
            {
                // With no images the span stays 0, so Update enables nothing.
                m_itemSpan = 1.0f / (float)m_imgesCount;
            }
            m_itemSpanHalf = m_itemSpan * 0.5f;
        }

        void Update()
        {
            // m_percent holds the clamped value, so a request outside [0, 1] is recomputed on each
            // Update, but the images are left alone because the count does not change.
            if (m_setPercent != m_percent)
            {
                m_percent = Mathf.Clamp01(m_setPercent);
                // Rounds to the nearest count. With 4 images (span 0.25, half 0.125), 0.6 gives 2
                // with remainder 0.1 and stays 2, 0.65 gives 2 with remainder 0.15 and becomes 3,
                // and 1.0 gives 4, so all are enabled.
                int newShowID = (int)(m_percent * m_imgesCount);
                float percentTemp = m_percent - (float)newShowID * m_itemSpan;
                if (percentTemp > m_itemSpanHalf)
                {
                    ++newShowID;
                }
                newShowID = Mathf.Clamp(newShowID, 0, m_imgesCount);
                if (m_shownChildID != newShowID)
                {
                    m_shownChildID = newShowID;
                    for (int i = 0; i < m_imges.Length; ++i)
                    {
                        m_imges[i].enabled = newShowID > i;
                    }
                }
            }
        }
    }
}
