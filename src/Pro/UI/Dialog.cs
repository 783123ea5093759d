/*
 * Shows a tutorial dialog. show picks one speaker child and can slide it in from the side, after
 * which the talk bubble grows. The text is then split into a speaker label and a body typed out by
 * TypewriterEffect. Update drives these phases on real time, so they run even when time is scaled
 * to zero, and a wait timer then sets TutorialMaster's m_typing_finish. A touch either skips the
 * animation straight to the text or ends the wait early.
 */
using CYBEVIK.Struct.Base;
using Pro.Masters;
using Pro.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Pro.UI{

    /// <summary>
    /// 教程中对话UI
    /// </summary>
    public class Dialog : MonoBehaviour {

        bool m_inited = false;

        public GameObject[] m_child;
        RectTransform m_transform;
        RectTransform m_icon;
        public RectTransform m_talk;


        public Text m_up_text;
        public Text m_text;

        bool m_start_wait = false;

        [Tooltip("对话框动画之后默认显示时间")]
        public float m_wait_time = 1.0f;

        bool m_move_anim = false;
        bool m_scale_anim = false;
        float m_cur_time;
        public float m_anim_speed = 10.0f;
        Vector2 m_init_pos;
        Vector2 m_end_pos;
        Vector3 m_init_scale = Vector3.zero;
        Vector3 m_end_scale = Vector3.one;
        string m_show_txt;
        TypewriterEffect m_type_writer;

        void Start()
        {
            checkInit();
        }

        /// <summary>
        /// Lazy setup, so show and hide also work when called before Start has run.
        /// </summary>
        protected virtual void checkInit()
        {
            if (m_inited)
                return;
            m_transform = transform as RectTransform;
            m_type_writer = m_text.GetComponent<TypewriterEffect>();
            m_inited = true;
        }

        // 隐藏对话框
        public void hide()
        {
            checkInit();
            m_transform.gameObject.SetActive(false);
        }

        void Update()
        {
            if (m_move_anim)
            {
                // Lerping with the speed times the elapsed real time eases the icon toward its
                // rest position, slowing as it nears. It snaps once closer than 0.2 units and
                // hands over to the bubble scale phase.
                float dt = Time.realtimeSinceStartup - m_cur_time;
                m_icon.anchoredPosition = Vector2.Lerp(m_icon.anchoredPosition, m_end_pos, m_anim_speed * dt);
                m_cur_time = Time.realtimeSinceStartup;
                if (Vector2.Distance(m_icon.anchoredPosition, m_end_pos) < 0.2)
                {
                    m_icon.anchoredPosition = m_end_pos;
                    m_move_anim = false;
                    m_scale_anim = true;
                }
            }
            if (m_scale_anim)
            {
                float dt = Time.realtimeSinceStartup - m_cur_time;
                // Same easing for the bubble scale; once it is close, the text starts.
                m_talk.localScale = Vector3.Lerp(m_talk.localScale, m_end_scale, m_anim_speed * dt);
                m_cur_time = Time.realtimeSinceStartup;
                if (Vector3.Distance(m_talk.localScale, m_end_scale) < 0.2)
                {
                    m_talk.localScale = m_end_scale;
                    showText(m_show_txt);
                    m_scale_anim = false;
                }
            }
            if (m_start_wait)
            {
                // m_cur_time was reset when the text started, so m_wait_time counts from the start
                // of typing.
                if (Time.realtimeSinceStartup - m_cur_time > m_wait_time)
                {
                    TutorialMaster.M_Inst.m_typing_finish = true;
                    m_start_wait = false;
                }
            }
            if (Input.touchCount > 0)
            {
                // A new touch during the wait finishes the dialog at once; otherwise it jumps both
                // animations to their ends and shows the text.
                if(Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    if (m_start_wait)
                    {
                        TutorialMaster.M_Inst.m_typing_finish = true;
                        m_start_wait = false;
                    }
                    else
                    {
                        m_icon.anchoredPosition = m_end_pos;
                        m_talk.localScale = m_end_scale;
                        showText(m_show_txt);
                    }
                }

            }
        }

        private void showText(string show_text)
        {
            m_up_text.enabled = true;
            m_text.enabled = true;

            // The text must hold exactly one colon: "Guide:Turn left" puts "Guide:" in the upper
            // label and types "Turn left". Any other count logs an error and the wait never
            // starts.
            string[] str = m_show_txt.Split(':');
            if (str.Length == 2)
            {
                m_up_text.text = str[0] + ":";
                m_type_writer.OnStart(str[1]);
                
                m_cur_time = Time.realtimeSinceStartup;
                m_start_wait = true;
            }
            else
                Debug.LogError("对话内容无法通过：拆分");
        }


        /// <summary>
        /// 显示对话框
        /// </summary>
        /// <param name="pos">对话框位置</param>
        /// <param name="text">对话内容</param>
        public void show(Vector2 pos, string text, DialogType dialogType, TutorialIcon icon,bool no_anim)
        {
            checkInit();
            m_start_wait = false;
            m_move_anim = false;
            m_scale_anim = false;
            for (int i = 0; i < m_child.Length; i++)
            {
                m_child[i].SetActive(false);
            }
            // The child is picked by the icon's enum value, and FaceLeft dialogs use that value
            // minus three, so a value of 4 selects child 1. An out-of-range index logs an error
            // and leaves every child hidden.
            int child_index = (int)icon;
            if (dialogType == DialogType.FaceLeft)
                child_index -= 3;
            if(child_index < 0 || child_index >= m_child.Length)
            {
                Debug.LogError(dialogType.ToString() + "的对话框与" + icon.ToString()  + "的任务无法匹配");
                return;
            }
            m_child[child_index].SetActive(true);

            m_transform.anchoredPosition = pos;
            m_transform.gameObject.SetActive(true);

            m_show_txt = text;
            m_cur_time = Time.realtimeSinceStartup;
            m_up_text.enabled = false;
            m_text.enabled = false;


            if (no_anim)
            {
                m_icon = m_child[child_index].transform as RectTransform;
                // The rest position is the child's anchored position at the moment of this call.
                m_end_pos = m_icon.anchoredPosition;
                showText(m_show_txt);
            }
            else
            {
                m_icon = m_child[child_index].transform as RectTransform;
                m_end_pos = m_icon.anchoredPosition;
                // The icon starts 400 units left of its rest position, or right of it for
                // FaceLeft, and the bubble starts at zero scale.
                float k_x = -400f;
                if (dialogType == DialogType.FaceLeft)
                    k_x = -k_x;

                m_init_pos = m_end_pos;
                m_init_pos.x += k_x;
                
                m_talk.localScale = m_init_scale;
                m_icon.anchoredPosition = m_init_pos;
                


                m_move_anim = true;
            }


        }
    }
}
