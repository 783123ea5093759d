/*
 * Rolls a column of icon sprites vertically inside a fixed-size area and stops on a chosen icon.
 * OnInitContacts builds two filled Images that every layout method indexes, so it must run before
 * setCurrentIcon or clear. setNextIcon only stores a target. When no roll is running, rollImage
 * turns a new target into a distance of whole cycles plus the target, eases that distance to zero
 * with SmoothDamp, and places the two images so their visible parts cover one icon height.
 * setCurrentIcon jumps straight to an icon, and clear shows the empty sprite.
 */
using UnityEngine;
using System.Collections;
using CYBEVIK.Math;
using CYBEVIK.Struct.Base;
using UnityEngine.UI;

namespace CYBEVIK.UserInterface
{
    public class RollImage : CYBEVIK_BehaviourBase
    {
        /// <summary>
        /// The set icon ID.
        /// </summary>
        [SerializeField]
        [Tooltip("即将设置的图标ID")]
        int m_setIconID;

        /// <summary>
        /// Two image to display.
        /// </summary>
        [System.NonSerialized]
        [Tooltip("2个用于滚动的图片容器")]
        Image[] m_imges;

        /// <summary>
        /// Two image's transforms to display.
        /// </summary>
        [System.NonSerialized]
        [Tooltip("2个用于滚动的图片容器")]
        RectTransform[] m_imgTrans;

        /// <summary>
        /// Two image IDs which are displaying.
        /// </summary>
        [System.NonSerialized]
        [Tooltip("2个用于滚动的图片容器的显示图标ID")]
        int[] m_imgeIDs;

        /// <summary>
        /// The sprites to display for icons.
        /// </summary>
        [SerializeField]
        [Tooltip("滚动显示的图标列表")]
        public Sprite[] m_spriteIcons;

        /// <summary>
        /// The empty icon.
        /// </summary>
        [Tooltip("空图标")]
        [SerializeField]
        public Sprite m_spriteEmpty;


        /// <summary>
        /// The length of distance of rolling.
        /// </summary>
        [System.NonSerialized]
        [Tooltip("滚动长度")]
        public float m_rollDistance;

        /// <summary>
        /// Rolling distance tick
        /// </summary>
        [System.NonSerialized]
        [Tooltip("滚动长度计数")]
        public float m_rollDisTick;


        /// <summary>
        /// The distance of each icon.
        /// </summary>
        [System.NonSerialized]
        [Tooltip("图标距离")]
        float m_gap;

        /// <summary>
        /// The current vel of distance.
        /// </summary>
        float m_rollVelCurrent;

        /// <summary>
        /// The speed to roll, unit: icon count/s
        /// </summary>
        [Tooltip("滚动速度，单位：图标个数/秒")]
        [SerializeField]
        public float m_rollSpeed = 10;

        /// <summary>
        /// The time duration of warp.
        /// </summary>
        [SerializeField]
        [Tooltip("滚动时长，单位：秒")]
        public float m_rollTime = 1.0f;

        /// <summary>
        /// The size of rolling container.
        /// </summary>
        [SerializeField]
        [Tooltip("滚动容器大小")]
        Vector2 m_sizeDelta = new Vector2(100, 100);

        /// <summary>
        /// The current icon ID.
        /// </summary>
        [System.NonSerialized]
        [Tooltip("当前图标ID")]
        int m_currentIconID = -1;

        /// <summary>
        /// The time tick of duration of rolling.
        /// </summary>
        [Tooltip("滚动时长计数")]
        [SerializeField]
        public float m_rollTimeTick = 1.0f;

        /// <summary>
        /// A temp vector 3 position.
        /// </summary>
        Vector3 m_tempPos = CYBEVIK_TransformUtil.Vector3_zero;

        /// <summary>
        /// The roll starts in rollImage once any current roll has finished.
        /// </summary>
        public void setNextIcon(int iconID)
        {
            m_setIconID = iconID;
        }

        /// <summary>
        /// Shows the icon at once with no roll, since setting both IDs equal keeps rollImage from
        /// starting one. iconID must be a valid index into m_spriteIcons.
        /// </summary>
        public void setCurrentIcon(int iconID)
        {
            if (iconID < 0)
            {
                clear();
                return;
            }

            m_setIconID = iconID;
            m_currentIconID = m_setIconID;

            m_rollDisTick = 0;
            m_rollTimeTick = 0;
            m_rollVelCurrent = 0;

            m_imgeIDs[0] = 0;
            m_imgeIDs[1] = 0;

            m_tempPos.y = 0;
            m_imgTrans[0].localPosition = m_tempPos;
            m_imges[0].fillAmount = 1;
            m_imges[0].sprite = m_spriteIcons[m_currentIconID];

            // The second image waits one gap above with nothing filled, just as it sits at the
            // start of a roll.
            m_tempPos.y = m_gap;
            m_imgTrans[1].localPosition = m_tempPos;
            m_imges[1].fillAmount = 0;
            m_imges[1].sprite = m_spriteEmpty;
        }

        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();

            m_imges = new Image[2];
            m_imgeIDs = new int[m_imges.Length];
            m_imgTrans = new RectTransform[m_imges.Length];

            Vector3 scale = new Vector3(1, 1, 1);
            for (int i = 0; i < m_imges.Length;)
            {
                GameObject imgGO = new GameObject("image_" + i);
                Transform t = imgGO.transform;
                t.SetParent(m_transform);

                m_imgTrans[i] = imgGO.AddComponent<RectTransform>();
                m_imgTrans[i].localPosition = CYBEVIK_TransformUtil.Vector3_zero;
                m_imgTrans[i].localScale = scale;
                m_imgTrans[i].sizeDelta = m_sizeDelta;

                m_imges[i] = imgGO.AddComponent<Image>();

                ++i;
            }

            // Image 0 keeps its top part and image 1 its bottom part, so as the roll advances the
            // visible slice passes from one image to the other.
            m_imges[0].type = Image.Type.Filled;
            m_imges[1].type = Image.Type.Filled;
            m_imges[0].fillMethod = Image.FillMethod.Vertical;
            m_imges[1].fillMethod = Image.FillMethod.Vertical;
            m_imges[0].fillOrigin = (int)Image.OriginVertical.Top;
            m_imges[1].fillOrigin = (int)Image.OriginVertical.Bottom;

            // One icon per container height, so a roll distance of n gaps passes n icons.
            m_gap = m_sizeDelta.y;

            clear();

            yield return null;
        }

        protected override void OnUpdate()
        {
            rollImage();
        }

        public void clear()
        {
            // -1 in both IDs is the idle, empty state, and rollImage starts no roll while they
            // match.
            m_currentIconID = -1;
            m_setIconID = -1;
            m_rollDisTick = 0;
            m_rollTimeTick = 0;
            m_rollVelCurrent = 0;

            m_imgeIDs[0] = 0;
            m_imgeIDs[1] = 0;

            m_tempPos.y = 0;
            m_imgTrans[0].localPosition = m_tempPos;
            m_imges[0].fillAmount = 1;
            m_imges[0].sprite = m_spriteEmpty;

            m_tempPos.y = m_gap;
            m_imgTrans[1].localPosition = m_tempPos;
            m_imges[1].fillAmount = 0;
            m_imges[1].sprite = m_spriteEmpty;
        }

        public void rollImage()
        {
            // A positive remaining distance means a roll is running. The snap below 0.01 still
            // lays out this frame, so the last frame draws the target exactly at rest.
            if (m_rollDisTick > 0)
            {
                if (m_rollDisTick < 0.01f)
                {
                    m_rollDisTick = 0;
                }
                else
                {
                    // The countdown uses the app's deltaTime, while SmoothDamp, called without a
                    // deltaTime argument, uses Time.deltaTime.
                    m_rollTimeTick -= App.CYBEVIK_App.deltaTime;

                    m_rollDisTick = Mathf.SmoothDamp(m_rollDisTick, 0, ref m_rollVelCurrent, m_rollTimeTick);
                }

                // Splits the distance travelled into whole icons passed and the fraction into the
                // next one; for example, with gap 100 and 425 travelled, tempID is 4 and amount is
                // 0.25.
                float distance = m_rollDistance - m_rollDisTick;
                int tempID = (int)(distance / m_gap);

                float movedDis = distance - tempID * m_gap;

                float amount = movedDis / m_gap;
                float amount2 = 1.0f - amount;

                int ID_0 = tempID % m_spriteIcons.Length;
                int ID_1 = (ID_0 + 1) % m_spriteIcons.Length;

                if (m_imgeIDs[0] != ID_0)
                {
                    m_imgeIDs[0] = ID_0;
                    m_imges[0].sprite = m_spriteIcons[ID_0];
                }
                if (m_imgeIDs[1] != ID_1)
                {
                    m_imgeIDs[1] = ID_1;
                    m_imges[1].sprite = m_spriteIcons[ID_1];
                }

                float dis0 = amount2 * m_gap;
                // With the gap equal to the container height, this puts image 0 at -amount times
                // the gap and image 1 one gap above it. For amount 0.25 and height 100, image 0
                // sits at -25 showing its top 75%, and image 1 sits at 75 showing its bottom 25%.
                m_tempPos.y = -(m_sizeDelta.y - dis0);
                m_imgTrans[0].localPosition = m_tempPos;
                m_imges[0].fillAmount = amount2;

                m_tempPos.y += m_gap;
                m_imgTrans[1].localPosition = m_tempPos;
                m_imges[1].fillAmount = amount;
            }
            else
            {
                if (m_setIconID != m_currentIconID)
                {
                    m_currentIconID = m_setIconID;
                    if (m_currentIconID < 0)
                    {
                        clear();
                        return;
                    }

                    // Whole cycles are rounded down to a multiple of the icon count so the final
                    // index is the target. Roll time 1, speed 10 and 4 icons give 10, then 8;
                    // target 3 gives 11 gaps, and 11 % 4 = 3.
                    int times = (int)(m_rollTime * m_rollSpeed);
                    int len = m_spriteIcons.Length;
                    times = times / len * len;

                    m_rollDistance = (times + m_currentIconID) * m_gap;
                    m_rollDisTick = m_rollDistance;
                    m_rollTimeTick = m_rollTime;
                    m_rollVelCurrent = 0;

                    // -1 forces both sprites to be reassigned on the first roll frame.
                    m_imgeIDs[0] = -1;
                    m_imgeIDs[1] = -1;
                }
            }
        }

        public bool isRolling()
        {
            // Also true while a new target waits to start on the next rollImage call.
            return m_rollDisTick > 0 || m_setIconID != m_currentIconID;
        }
    }
}
