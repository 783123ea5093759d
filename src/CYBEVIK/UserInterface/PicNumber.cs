using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CYBEVIK.Struct.Base;

namespace CYBEVIK.UserInterface
{
    /// <summary>
    /// Picture number.
    /// </summary>
    public class PicNumber : CYBEVIK_BehaviourBase
    {
        /// <summary>
        /// The number font prefab.
        /// </summary>
        [Tooltip("当前数字字体预制件")]
        [SerializeField]
        protected GameObject m_fontPrefab;

        /// <summary>
        /// The start number corresponding to first child index (0th child) of font object.
        /// </summary>
        [Tooltip("起始数字")]
        [SerializeField]
        public int m_beginNumber;

        /// <summary>
        /// The set number to display.
        /// </summary>
        [Tooltip("即将设置的数字")]
        [SerializeField]
        int m_setNumber;

        /// <summary>
        /// If using circle loop to clamp number.
        /// </summary>
        [Tooltip("是否启用循环牵制来约束数字，负数不做约束")]
        [SerializeField]
        bool m_loopClamp;

        /// <summary>
        /// The number font transform which child is the symbol of number.
        /// </summary>
        [Tooltip("当前数字字体")]
        [System.NonSerialized]
        Transform m_numFont;

        /// <summary>
        /// The list of number image.
        /// </summary>
        [Tooltip("数字图片列表")]
        [System.NonSerialized]
        Image[] m_imges;

        /// <summary>
        /// Whether update automatically.
        /// </summary>
        [Tooltip("是否自动更新")]
        [SerializeField]
        public bool m_auotoUpdate = true;

        /// <summary>
        /// Current displaying number.
        /// </summary>
        [Tooltip("当前数字")]
        [System.NonSerialized]
        int m_number = -1;

        /// <summary>
        /// Set the number to display.
        /// </summary>
        /// <param name="number"> Number to display. </param>
        public void setNumber(int number)
        {
            m_setNumber = number;
        }

        /// <summary>
        /// An existing first child with images is preferred as the font. The prefab is instantiated
        /// only when no such child exists.
        /// </summary>
        public void initFront(GameObject fontPrefab)
        {
            if (m_transform.childCount > 0)
            {
                Transform firstChild = m_transform.GetChild(0);
                // Inactive images are included because only the image for the current digit is
                // ever enabled.
                m_imges = firstChild.GetComponentsInChildren<Image>(true);
                if (m_imges.Length > 0)
                {
                    m_numFont = firstChild;
                }
            }

            if (m_numFont == null && fontPrefab != null)
            {
                m_numFont = GameObject.Instantiate<GameObject>(fontPrefab).transform;
                m_numFont.SetParent(transform, false);
                m_imges = m_numFont.GetComponentsInChildren<Image>(true);
            }

            // The font is reset to sit on this object regardless of the prefab's own transform.
            RectTransform rect = m_numFont as RectTransform;
            if (rect != null)
            {
                rect.localScale = new Vector3(1, 1, 1);
                rect.anchoredPosition3D = Vector3.zero;
                rect.localRotation = Quaternion.identity;
            }
        }

        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();

            initFront(m_fontPrefab);

            yield return null;
        }

        protected override void OnUpdate()
        {
            if (m_auotoUpdate)
            {
                updateNumber();
            }
        }

        /// <summary>
        /// Update displaying number.
        /// </summary>
        public void updateNumber()
        {
            if (m_imges == null)
            {
                return;
            }
            if (m_setNumber != m_number)
            {
                if (m_loopClamp)
                {
                    // Only the upper bound wraps. Negative values are left alone and fail the
                    // range check below.
                    if (m_setNumber >= m_imges.Length)
                    {
                        m_setNumber = m_setNumber % m_imges.Length;
                    }
                }

                // Numbers map to image indexes by subtracting the begin number. For example, with
                // a begin number of 1, the number 3 uses image 2.
                int beforeClattedShownNexNumber = m_number - m_beginNumber;
                int clampedSetNextNumber = m_setNumber - m_beginNumber;

                if (beforeClattedShownNexNumber >= 0 && beforeClattedShownNexNumber < m_imges.Length)
                {
                    m_imges[beforeClattedShownNexNumber].enabled = false;
                }
                // An out-of-range number (a hidden digit) only hides the old image. It is stored
                // too, so asking for the old digit again shows it again.
                if (clampedSetNextNumber >= 0 && clampedSetNextNumber < m_imges.Length)
                {
                    m_imges[clampedSetNextNumber].enabled = true;
                }
                m_number = m_setNumber;
            }
        }

        public Sprite getSprite(int id)
        {
            if (m_imges != null && id >= 0 && id < m_imges.Length)
            {
                Image img = m_imges[id];
                if (img != null)
                {
                    return img.sprite;
                }
            }
            return null;
        }
    }
}
