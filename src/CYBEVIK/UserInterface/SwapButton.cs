/*
 * Keeps one requested child index and, in Update, passes it to CYBEVIK_NodeUtil.setChildActive
 * whenever it differs from the last one applied.
 */
using UnityEngine;
using CYBEVIK.Struct.Base;

namespace CYBEVIK.UserInterface
{
    public class SwapButton : MonoBehaviour
    {
        /// <summary>
        /// The ID to display.
        /// </summary>
        [Tooltip("设置显示的图片ID")]
        [SerializeField]
        public int m_currentImgID;

        Transform m_transform;

        /// <summary>
        /// Current displaying ID.
        /// </summary>
        [System.NonSerialized]
        [Tooltip("当前显示的图片ID")]
        int m_currentShownImgID = int.MaxValue;

        public void showChild(int showID)
        {
            m_currentImgID = showID;
        }

        public void showNextChild()
        {
            // Wraps to 0 after the last child, and needs Start to have cached m_transform and at
            // least one child to exist.
            ++m_currentImgID;
            m_currentImgID %= m_transform.childCount;
        }

        void Start()
        {
            m_transform = transform;
        }

        void Update()
        {
            // m_currentShownImgID starts at int.MaxValue, so the first Update applies any request.
            if (m_currentImgID != m_currentShownImgID)
            {
                m_currentShownImgID = m_currentImgID;
                CYBEVIK_NodeUtil.setChildActive(m_transform, m_currentShownImgID);
            }
        }
    }
}
