/*
 * Shows a frame-rate and screen-size readout. Each update feeds CYBEVIK_Debug's frame counter.
 * When m_showFPS is on, the text is rebuilt at most once per m_fpsShowUpdateTime seconds of real
 * time, and OnGUI draws it as a red label. The instance is found on the top root node the first
 * time Inst is read.
 */
namespace CYBEVIK.Util.Debuger
{
    using System;
    using System.Collections;

    using CYBEVIK.Struct.Base;
    using CYBEVIK.Math;

    using UnityEngine;

    /// <summary>
    /// 显示统计信息
    /// </summary>
    public class CYBEVIK_Stats : CYBEVIK_BehaviourBase
    {

        #region Fields

        [NonSerialized]
        [Tooltip("FPS显示文本")]
        private string m_txt;

        /// <summary>
        /// 显示区域
        /// </summary>
        [NonSerialized] [Tooltip("显示区域")] protected Rect m_rect = new Rect(0, 0, 500, 500);

        /// <summary>
        /// 是否显示FPS
        /// </summary>
        [Tooltip("是否显示FPS")] [SerializeField] protected bool m_showFPS;


        /// <summary>
        /// FPS显示更新间隔
        /// </summary>
        [Tooltip("FPS显示更新间隔")]
        [SerializeField]
        protected float m_fpsShowUpdateTime = 1.0f;

        [NonSerialized]
        [Tooltip("上次Fps显示更新时间")]
        private float m_lastFpsShowTime;


        [NonSerialized]
        [Tooltip("上次画质配置更新时间")]
        private float m_qualityConfigTime;

        public static CYBEVIK_Stats M_Inst;

        #endregion

        /// <summary>
        /// 单例
        /// </summary>
        public static CYBEVIK_Stats Inst
        {
            get { if (M_Inst == null)
                {
                    // The lookup runs only while M_Inst is null, so a missing component leaves it
                    // null and the lookup repeats on the next read.
                    M_Inst = CYBEVIK_NodeUtil.TopRoot.GetComponent<CYBEVIK_Stats>();
                }
                return M_Inst; }
        }

        #region Public Methods and Operators

        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();
            // Starting the timer here delays the first text until one interval has passed.
            m_lastFpsShowTime = Time.realtimeSinceStartup;
            yield return null;
        }
        protected override void OnUpdate()
        {
            // UpdatePerFrame runs on every update even while the readout is hidden, so CurrentFPS
            // stays current.
            CYBEVIK_Debug.UpdatePerFrame();

            // Real time since startup is used, so the interval does not follow Time.timeScale.
            float _time = Time.realtimeSinceStartup;

            if (m_showFPS && _time - m_lastFpsShowTime > m_fpsShowUpdateTime)
            {
                m_lastFpsShowTime = _time;

                m_txt = "FPS:" + CYBEVIK_Debug.CurrentFPS + "\n";

                m_txt += "Screen:" + Screen.width + "x" + Screen.height + "\n";
            }
        }

        private void OnGUI()
        {
            if (m_showFPS)
            {
                GUIStyle plabelStyle = GUI.skin.label;
                // This changes the shared skin's label style, so other labels drawn from GUI.skin
                // also get size 24.
                plabelStyle.fontSize = 24;

                GUI.contentColor = Color.red;
                GUI.Label(m_rect, m_txt);
            }

        }

        #endregion

    }
}
