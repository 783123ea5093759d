/*
 * Collects the NaviSegement children of this object and lays them end to end as one distance scale
 * for vehicle navigation. Initialisation runs in two phases driven by the CYBEVIK_Behaviour base.
 * OnInitSelf gathers the segments and registers each to be awaited, and IsWaitingInitsFinished
 * also holds back until the level map exists. OnInitContacts then gives each segment its start
 * distance, ID and parent, which getSegement needs to map a distance to the covering segment.
 */
using CYBEVIK.Physical;

using CYBEVIK.Struct.Base;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Generator;
using FluffyUnderware.DevTools;
using System;
using System.Collections;
using System.Collections.Generic;

#region
using UnityEngine;
#endregion

namespace CYBEVIK.Util.Curcy
{
    /// <summary>
    /// 导航路径
    /// 此类用来为车辆提供导航数据
    ///     InitSelf: 收集所有的Navi分割组件，并等待它们完成初始化。
    ///     InitContact: 构建整个路径的信息。
    /// </summary>
    public class NaviPath : CYBEVIK_Behaviour
    {
        [NonSerialized][Tooltip("所有的导航段落列表")]
        public NaviSegement[] m_segements;

        [NonSerialized][Tooltip("整个导航路径长度，单位米")]
        public float m_Length;

        [SerializeField][Tooltip("是否显示节点")]
        public bool m_showPoints = true;
        [Tooltip("路点颜色，导航路径点显示颜色")]
        [SerializeField]
        public Color m_color = Color.yellow;
        [RangeEx(0, 10f, "路点大小", "导航路径点球体半径大小")]
        [SerializeField]
        public float m_size = 2f;

        #region 初始化相关
        protected override IEnumerator OnInitSelf()
        {
            // Advances the base coroutine a single step rather than yielding it.
            base.OnInitSelf().MoveNext();

            // 收集所有路点数据
            m_segements = GetComponentsInChildren<NaviSegement>();
            
            foreach (var seg in m_segements)
            {
                AddWaitingInit(seg, CYBEVIK_InitState.AllInited);
            }

            yield return null;
        }

        protected override bool IsWaitingInitsFinished()
        {
            if (!base.IsWaitingInitsFinished())
            {
                return false;
            }

            // 只有当level创建之后，uri才存在
            if (Pro.Masters.LevelMaster.Inst.m_level_map == null)
            {
                return false;
            }

            return true;
        }

        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();

            // 依次处理每段的初始化
            createPathInfor();
           

            yield return null;
        }
        #endregion 初始化相关
        protected override void OnUpdate()
        {
        }

        protected override void OnFixedUpdate()
        {
        }

        // 创建整个路径的信息
        protected void createPathInfor()
        {
            // Start distances follow child order: each segment starts where the previous one ends,
            // and m_Length is the sum of the local distances. Example: local lengths 40, 25 and 35
            // give starts 0, 40 and 65 and a length of 100.
            float globalDis = 0;
            int segID = 0;
            foreach (NaviSegement seg in m_segements)
            {
                seg.m_FromDistance = globalDis;
                seg.m_parentPath = this;
                seg.m_segID = segID++;
                globalDis += seg.m_LocalDistance;
            }
            m_Length = globalDis;
            Dictionary<CGVolume, NaviSegement> segDictionary = new Dictionary<CGVolume, NaviSegement>();
            foreach (var seg in m_segements)
            {
                CGVolume vol = seg.m_CGVolume;
                if (vol == null || segDictionary.ContainsKey(vol))
                {
                    continue;
                }
                segDictionary.Add(vol, seg);
            }
        }

        #region 基于路径段落的管理方法
        /// <summary>
        /// 获取整个导航路径中的第一个分割组件
        /// </summary>
        public NaviSegement FirstSegement
        {
            get
            {
                // Fills the list on demand when read before OnInitSelf has run.
                if(m_segements == null)
                {
                    m_segements = GetComponentsInChildren<NaviSegement>();
                }
                if (m_segements != null && m_segements.Length > 0)
                {
                    return m_segements[0];
                }
                return null;
            }
        }

        /// <summary>
        /// 根据长度信息，返回对应的段落信息
        /// </summary>
        /// <param name="distance">单位米</param>
        public NaviSegement getSegement(float distance)
        {
            NaviSegement seg = FirstSegement;
            if (seg == null)
            {
                return null;
            }

            // Negative distances wrap into the path. Example with m_Length 100: -30 becomes 70,
            // and -100 becomes 100. Positive distances are not wrapped, so anything past m_Length
            // returns null.
            if (distance < 0)
            {
                float len = m_Length;
                distance = -Mathf.Repeat(-distance, len) + len;
            }
            for (int i = 0; i < m_segements.Length; ++i)
            {
                seg = m_segements[i];
                // Both ends are inclusive, so a shared boundary goes to the earlier segment in the
                // list.
                if (distance >= seg.m_FromDistance && distance <= seg.m_FromDistance + seg.m_LocalDistance)
                {
                    return seg;
                }
            }
            return null;
        }
        #endregion

        


    }
}
