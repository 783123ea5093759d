/*
 * Plays a countdown by showing this object's child images one after another, each for m_timeSpan
 * seconds, with a zoom-and-fade entry and exit. OnInitContacts caches every child Image with its
 * transform and starting colour. startAccount rewinds the sequence and sets the state to Run. Each
 * OnUpdate then counts down the current image, moves on to the next image with its sound, and
 * animates scale and alpha. OnReachEnd and accountToEnd signal when the last image appears, while
 * isOver only turns true after that image's span has also run out.
 */
using System;
using System.Collections;
using CYBEVIK.Struct.Base;
using UnityEngine;
using UnityEngine.UI;
using CYBEVIK.Struct;
using Pro.Masters;
using CYBEVIK.Math;
using CYBEVIK.App;
using UT = CYBEVIK.Math.CYBEVIK_TransformUtil;

namespace Pro.UI
{
    /// <summary>
    /// 倒计时显示组件
    /// </summary>
    public class AccountDown : CYBEVIK_BehaviourBase
	{
        /// <summary>
        /// 状态
        /// </summary>
        public enum State
        {
            /// <summary>
            /// Ready until startAccount is first called, Run while images are cycling, and Over
            /// once the index passes the last image; only another startAccount leaves Over.
            /// </summary>
            Ready,
            Run,
            Over,
        }

        [Tooltip("每个数字显示时长")]
        [SerializeField]private float m_timeSpan = 1;
        [Tooltip("每个数字进入时长")]
        [SerializeField]private float m_timeIn = 0.1f;
        [Tooltip("每个数字退出时长")]
        [SerializeField]private float m_timeOut = 0.1f;
        [Tooltip("每个数字进入时缩放")]
        [SerializeField]private float m_oneZoomIn = 5;
        [Tooltip("每个数字退出时缩放")]
        [SerializeField]private float m_oneZoomOut = 2;
        [Tooltip("显示每个数字时播放的音效")]
        [SerializeField]protected AudioClip m_audioClip;
        [Tooltip("显示最后一个数字时播放的音效")]
        [SerializeField]protected AudioClip m_audioClipLast;
        /// <summary>
        /// Filled in hierarchy order with inactive children included, and that order is the order
        /// the numbers are shown; an Image on this object itself would count too.
        /// </summary>
        [Tooltip("倒计时显示的子图片列表")]
        [NonSerialized]protected Image[] m_imges;
        [Tooltip("倒计时显示的子图片列表的原始颜色")]
        [NonSerialized]protected Color[] m_imgeOrgColors;
        [Tooltip("倒计时显示的子图片的变换对象列表")]
        [NonSerialized]protected Transform[] m_imgeTrans;
        /// <summary>
        /// -1 means nothing is shown yet, so the first expiry advances straight to index 0.
        /// </summary>
        [Tooltip("当前显示的子图片ID")]
        [NonSerialized]private int m_showID = -1;
        [Tooltip("针对当前子图片的倒计时")]
        [NonSerialized]private float m_accountTime;
        [Tooltip("当前的计时状态")]
        [NonSerialized]private State m_state = State.Ready;
        [Tooltip("当前的缩放")]
        [NonSerialized]private float m_currentZoom = 1;
        [Tooltip("当前的透明度")]
        [NonSerialized]private float m_currentAlpha = 1;
        [Tooltip("颜色-透明色")]
        [NonSerialized]private Color m_transparent = new Color(0,0,0, 0);
        /// <summary>
        /// Velocity state for Mathf.SmoothDamp, zeroed when each image starts so the previous
        /// image's motion does not carry over.
        /// </summary>
        [Tooltip("缩放计算中间量")]
        [NonSerialized]private float m_middleZoom = 0, m_middleAlpha = 0;
        [Tooltip("是否计时完毕")]
        [NonSerialized] private bool m_reachEnd;
        [Tooltip("完毕事件")]
        [NonSerialized] public Action OnReachEnd;


        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();
            m_imges = m_transform.GetComponentsInChildren<Image>(true);
            m_imgeTrans = new Transform[m_imges.Length];
            m_imgeOrgColors = new Color[m_imges.Length];
            for(int i =0;i<m_imges.Length;i++)
            {
                m_imgeTrans[i] = m_imges[i].transform;
                m_imgeOrgColors[i] = m_imges[i].color;
            }
            yield return null;
        }
        
        /// <summary>
        /// 更新工作处理
        /// </summary>
        protected override void OnUpdate()
        {
            if(m_state == State.Run)
            {
                m_accountTime -= CYBEVIK_App.deltaTime;
                // On expiry the old image is hidden and its scale and colour are reset before the
                // index moves on.
                if(m_accountTime<=0)
                {
                    m_accountTime = 0;
                    if (m_showID >= 0)
                    {
                        m_imgeTrans[m_showID].gameObject.SetActive(false);
                        m_imgeTrans[m_showID].localScale = UT.Vector3_one;
                        m_imges[m_showID].color = Color.white;
                    }
                    // Example with three images and a 1 s span: image 0 appears on the first Run
                    // update, image 1 about 1 s later, image 2 about 2 s later, and the state
                    // turns Over about 3 s in.
                    ++m_showID;
                    if(m_showID <= m_imges.Length -1)
                    {
                        m_imgeTrans[m_showID].gameObject.SetActive(true);
                        m_accountTime = m_timeSpan;
                        m_currentZoom = m_oneZoomIn;
                        m_currentAlpha = 0;
                        m_middleZoom = m_middleAlpha = 0;
                        if(m_showID == m_imges.Length -1)
                        {
                            if (m_audioClipLast != null)
                            {
                                AudioMaster.Inst.playUIAudio(m_audioClipLast);
                            }

                        }else
                        {
                            if(m_audioClip!= null)
                            {
                                AudioMaster.Inst.playUIAudio(m_audioClip);
                            }
                        }
                    }
                    else
                    {
                        m_state = State.Over;
                    }
                }
                // Skipped on the update that turns the state Over, because m_showID then points
                // one past the end of the arrays.
                if (m_state == State.Run)
                {
                    // showTime is the time since this image appeared. In the first m_timeIn
                    // seconds SmoothDamp eases toward scale 1 and full alpha, using the remaining
                    // entry time as its smoothing time: with an entry time of 0.1 and a showTime
                    // of 0.04, that time is 0.06. In the last m_timeOut seconds it eases toward
                    // m_oneZoomOut and alpha 0. In between, both values are 1.
                    float showTime = m_timeSpan - m_accountTime;
                    float zoom = 1;
                    float alpha = 1;
                    if (showTime <= m_timeIn)
                    {
                        float dur = m_timeIn - showTime;
                        zoom = Mathf.SmoothDamp(m_currentZoom, 1, ref m_middleZoom, dur);
                        alpha = Mathf.SmoothDamp(m_currentAlpha, 1, ref m_middleAlpha, dur);
                    }
                    else if (showTime > m_timeSpan - m_timeOut)
                    {
                        float dur = m_timeSpan - showTime;
                        zoom = Mathf.SmoothDamp(m_currentZoom, m_oneZoomOut, ref m_middleZoom, dur);
                        alpha = Mathf.SmoothDamp(m_currentAlpha, 0, ref m_middleAlpha, dur);
                    }
                    // Writes happen only when a value changed, and alpha blends from transparent
                    // black to the image's cached colour.
                    if(zoom != m_currentZoom || alpha != m_currentAlpha)
                    {
                        m_currentZoom = zoom;
                        m_currentAlpha = alpha;
                        m_imgeTrans[m_showID].localScale = UT.Vector3_one * m_currentZoom;
                        m_imges[m_showID].color = Color.Lerp(m_transparent, m_imgeOrgColors[m_showID], m_currentAlpha);
                    }
                        
                }
                // Fires OnReachEnd once per run: when the last image becomes current, or when
                // there are no images and the state goes straight to Over.
                if (!m_reachEnd)
                {
                    m_reachEnd = m_showID >= m_imges.Length-1 || m_state == State.Over;
                    if (m_reachEnd && OnReachEnd != null)
                        OnReachEnd();
                }
            }

        }
        /// <summary>
        /// 开始倒计时
        /// </summary>
        public void startAccount()
        {
            // Before OnInitContacts has filled the arrays the call is ignored.
            if(m_imges == null)
            {
                return;
            }
            m_reachEnd = false;
            // Hides an image left showing by an interrupted run; the bounds check covers -1 and
            // the past-the-end index of a finished run.
            if (m_showID >= 0 && m_showID < m_imges.Length)
            {
                m_imgeTrans[m_showID].gameObject.SetActive(false);
            }
            m_showID = -1;
            m_accountTime = 0;
            m_state = State.Run;
        }
        /// <summary>
        /// 倒计时是否结束
        /// </summary>
        public bool isOver()
        {
            return m_state == State.Over;
        }
        /// <summary>
        /// 是否倒计时到了最后阶段
        /// </summary>
        public bool accountToEnd()
        {
            return m_reachEnd;
        }
	}
}
