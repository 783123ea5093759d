/*
 * Turns renderers on and off for each object according to how a shared camera sees it. On every
 * LateUpdate, once SetLodCamera has supplied a camera and IsRunning is true, each instance
 * projects its position into viewport space. It classifies the object as OutOfView, FarAway or
 * Nearby. Only when that state changes does it toggle its registered renderer lists and raise
 * OnViewStateChanged. The camera and running flag are static, so one call sets them for all
 * instances.
 */
using System;
using System.Collections.Generic;

using CYBEVIK.Struct.Base;

using UnityEngine;

namespace CYBEVIK.Util
{

    public class CYBEVIK_Lod : CYBEVIK_BehaviourBase
    {
        protected static Camera M_Camera = null;
        public static bool IsRunning
        {
            get
            {
                return M_isRunning;
            }

            set
            {
                M_isRunning = value;
            }
        }

        protected static Transform M_CameraTransform;
        protected static bool M_isRunning;

        [Tooltip("在远处是否可见")]
        [SerializeField]
        public bool m_visibleFaraway;

        [Tooltip("离开相机多远被视为远处")]
        [SerializeField]
        public float m_faraway = 100;

        [NonSerialized]
        [Tooltip("当前对象位于世界的位置坐标")]
        public Vector3 m_position;

        [NonSerialized]
        [Tooltip("当前对象位于相机视野中的相对位置坐标")]
        public Vector3 m_posInView;

        [NonSerialized]
        [Tooltip("当前对象的LOD状态")]
        public CYBEVIK_LodState m_lodState = CYBEVIK_LodState.Nearby;

        [NonSerialized]
        [Tooltip("需要处理的Renderer列表--高等级显示状态下需要开启的Renders")]
        private List<Renderer> m_highLevelRenders = new List<Renderer>();

        [NonSerialized]
        [Tooltip("需要处理的Renderer列表--低等级显示状态下需要开启的Renders")]
        private List<Renderer> m_lowLevelRenders = new List<Renderer>();

        protected override void OnUpdate()
        {
        }

        protected void LateUpdate()
        {
            // Nothing runs, and m_position and m_posInView stay stale, until a camera is set and
            // IsRunning is turned on.
            if (M_Camera == null || !(M_isRunning))
            {
                return;
            }

            m_position = m_transform.position;
            // Viewport x and y run from 0 to 1 across the visible screen, and z is the distance in
            // world units in front of the camera, which is what the clip planes and m_faraway are
            // compared with.
            m_posInView = M_Camera.WorldToViewportPoint(m_transform.position);

            // The starting state is Nearby, so an object that begins nearby is not toggled and
            // raises no event until its state first changes.
            CYBEVIK_LodState temp = m_lodState;
            updateLodState();
            if (temp != m_lodState)
            {
                toogleRenders();
                if (OnViewStateChanged != null)
                {
                    OnViewStateChanged(m_lodState);
                }
            }
        }

        protected virtual void updateLodState()
        {
            // Leaving the 0..1 screen square or the clip range counts as out of view before
            // distance is checked. Example: with far plane 1000 and m_faraway 100, a point on
            // screen at z = 150 is FarAway and one at z = 50 is Nearby.
            if (m_posInView.x < 0 || m_posInView.x > 1 || m_posInView.y < 0 || m_posInView.y > 1 || m_posInView.z < M_Camera.nearClipPlane || m_posInView.z > M_Camera.farClipPlane)
            {
                m_lodState = CYBEVIK_LodState.OutOfView;
            } else if (m_posInView.z > m_faraway)
            {
                m_lodState = CYBEVIK_LodState.FarAway;
            } else
            {
                m_lodState = CYBEVIK_LodState.Nearby;
            }
        }//end of ->updateLodState

        protected virtual void toogleRenders()
        {
            // With a low list, FarAway shows only the low renderers, Nearby shows only the high
            // ones and OutOfView shows neither. With only a high list, the high renderers follow
            // isVisible.
            if (m_lowLevelRenders.Count > 0)
            {//有高低两级设定
                toogleRenders(m_lowLevelRenders, m_lodState == CYBEVIK_LodState.FarAway);
                toogleRenders(m_highLevelRenders, m_lodState == CYBEVIK_LodState.Nearby);
            } else
            {//仅有高级设定
                toogleRenders(m_highLevelRenders, isVisible);
            }
        } //end of ->toogleRenders
        public event System.Action<CYBEVIK_LodState> OnViewStateChanged;

        public bool isVisible
        {
            get
            {
                // FarAway counts as visible only when m_visibleFaraway is set, and OutOfView never
                // counts.
                return m_lodState == CYBEVIK_LodState.Nearby || (m_lodState == CYBEVIK_LodState.FarAway && m_visibleFaraway);
            }
        }

        public void toogleRenders(List<Renderer> renders, bool toogle)
        {
            foreach (var item in renders)
            {
                if (item.enabled != toogle)
                {
                    item.enabled = toogle;
                }
            }
        } //end of -->toogleRenders

        public void addHighLevelRenders(params Renderer[] renders)
        {
            foreach (var item in renders)
            {
                if (item != null && !m_highLevelRenders.Contains(item))
                {
                    m_highLevelRenders.Add(item);
                }
            }
        }//end of -->addHighLevelRenders

        public void addLowLevelRenders(params Renderer[] renders)
        {
            foreach (var item in renders)
            {
                // Null entries and renderers already in the high-level list are skipped.
                if (item != null && !m_highLevelRenders.Contains(item))
                {
                    m_lowLevelRenders.Add(item);
                }
            }
        }//end of -->addLowLevelRenders


        /// <summary>设置LOD等级处理相机</summary>
        /// <param name="camera">需要处理的相机</param>
        public static void SetLodCamera(Camera camera)
        {
            // A null camera is ignored, and the previous camera stays in use.
            if (camera != null)
            {
                M_Camera = camera;
                M_CameraTransform = M_Camera.transform;
            }
        }//end of ->SetLodCamera
    }//end of -> public class CYBEVIK_Lod : CYBEVIK_BehaviourBase

}
