/*
 * Represents one section of a navigation loop built from a Curvy shape-extrusion module. Once that
 * module has produced its volume, the segment captures the volume, its start and end TF and its
 * length, then sorts its child NaviPoints by path position. Segments form a ring through the
 * parent NaviPath, so next and getAfter walk forward across segment boundaries and wrap from the
 * last segment to the first. NaviTarget calls updateTargetPos with a distance along the whole
 * loop. The segment holding that distance converts it to a volume F, finds the two road points
 * around it and writes the interpolated pose into the target.
 */
namespace CYBEVIK.Util.Curcy
{
    using System;
    using System.Collections;

    using FluffyUnderware.Curvy;
    using FluffyUnderware.Curvy.Generator;
    using FluffyUnderware.Curvy.Generator.Modules;

    using UnityEngine;

    using Pro.Masters;

    /// <summary>
    /// 路线段落
    /// </summary>
    [ExecuteInEditMode]
    public class NaviSegement : CYBEVIK.Struct.Base.CYBEVIK_Behaviour
    {
        #region Fields

        /// <summary>
        /// 对应的路段生成器
        /// </summary>
        [Header("导航路径段落")]
        [SerializeField]
        [Tooltip("对应的路段生成器")]
        protected BuildShapeExtrusion m_buildShapeExtrusion;

        /// <summary>
        /// 当前网格构建体的生成器
        /// </summary>
        [NonSerialized]
        [Header("导航路点设置")]
        [Tooltip("当前网格构建体的生成器")]
        public Transform m_GeneratorTrans;

        /// <summary>
        /// 当前导航段落所在的网格构建体
        /// </summary>
        [NonSerialized]
        [Tooltip("当前导航段落所在的网格构建体")]
        public CGVolume m_CGVolume;

        /// <summary>
        /// 本段曲线起始点位于回路中的百分比
        /// </summary>
        [NonSerialized]
        [Tooltip("本段曲线起始点位于回路中的百分比")]
        public float m_fromTF;

        /// <summary>
        /// 本段曲线结束点位于回路中的百分比
        /// </summary>
        [NonSerialized]
        [Tooltip("本段曲线结束点位于回路中的百分比")]
        public float m_toTF;

        /// <summary>
        /// 本段曲线起始点位于回路中的距离
        /// </summary>
        [NonSerialized]
        [Tooltip("本段曲线起始点位于回路中的距离")]
        public float m_FromDistance;

        /// <summary>
        /// 本段曲线长度
        /// </summary>
        [NonSerialized]
        [Tooltip("本段曲线长度")]
        public float m_LocalDistance;
        /// <summary>
        /// 父AI路径
        /// </summary>
        [NonSerialized]
        [Tooltip("父AI路径")]
        public NaviPath m_parentPath;
        /// <summary>
        /// 当前AI段落ID
        /// </summary>
        [NonSerialized]
        [Tooltip("当前AI段落ID")]
        public int m_segID;
        /// <summary>
        /// 双亲路径上的路径点
        /// </summary>
        protected NaviPoint[] m_roadPoints;
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Holds initialization back until the extrusion module is initialized and its output
        /// volume has data. With no module assigned, the segment counts as ready at once and never
        /// captures a volume.
        /// </summary>
        protected override bool IsWaitingInitsFinished()
        {
            if (!base.IsWaitingInitsFinished())
            {
                return false;
            }

            if (m_buildShapeExtrusion == null)
            {
                return true;
            }

            if (!m_buildShapeExtrusion.OutVolume.HasData)
            {
                return false;
            }
            if (!m_buildShapeExtrusion.IsInitialized)
            {
                return false;
            }
            return true;
        }

        protected override IEnumerator OnInitContacts()
        {
            // Only the first step of the base coroutine runs here, through a single MoveNext.
            base.OnInitContacts().MoveNext();

            if (m_buildShapeExtrusion != null)
            {
                var gen = m_buildShapeExtrusion.Generator;
                m_GeneratorTrans = gen.transform;
                m_CGVolume = m_buildShapeExtrusion.OutVolume.GetData<CGVolume>();

                m_fromTF = m_buildShapeExtrusion.From;
                // The end TF is the start plus the module's length fraction, e.g. From 0.25 and
                // Length 0.5 give 0.75.
                m_toTF = m_fromTF + m_buildShapeExtrusion.Length;
                // The volume's own length is what getAfter compares against when it hands leftover
                // distance to the next segment.
                m_LocalDistance = m_CGVolume.Length;
                sortPoints();
            }

            yield return null;
        }

        /// <summary>
        /// 更新
        /// </summary>
        protected override void Update()
        {
            base.Update();
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnFixedUpdate()
        {
        }
        #endregion
        /// <summary>
        /// Compares path positions scaled by 10000 and truncated to int, so positions closer than
        /// 0.0001 count as equal, e.g. 0.25 against 0.24995 gives 0.5, which truncates to 0.
        /// </summary>
        private int comp(NaviPoint x, NaviPoint y)
        {

            return (int)((x.m_PathF - y.m_PathF) * 10000);
        }
        /// <summary>
        /// Returns the following segment of the parent path, wrapping with modulo: with 4 segments,
        /// ID 3 gives index 0. Returns null when there is no parent path or it has no segments.
        /// </summary>
        public NaviSegement next()
        {
            if (m_parentPath != null)
            {
                int P_num = m_parentPath.m_segements.Length;
                if (P_num > 0)
                {
                    return m_parentPath.m_segements[(m_segID + 1) % (P_num)];
                }
            }
            return null;
        }
        /// <summary>
        /// The child NaviPoints are gathered on the first call only and reused afterwards; each
        /// call re-sorts them by m_PathF and reorders the hierarchy to match.
        /// </summary>
        public void sortPoints()
        {
            if (m_roadPoints == null)
            {
                m_roadPoints = GetComponentsInChildren<NaviPoint>();
            }
            if (m_roadPoints != null && m_roadPoints.Length > 0)
            {
                Array.Sort(m_roadPoints, comp);
            }
            int _ID = 0;
            foreach (NaviPoint point in m_roadPoints)
            {
                point.transform.SetSiblingIndex(_ID++);
                // _ID has already been incremented, so names run from NaviPoint_1 while sibling
                // indices start at 0.
                point.transform.name = "NaviPoint_" + _ID;
            }
        }
        /// <summary>
        /// Returns false and leaves pos, dir and up as they were until OnInitContacts has captured
        /// the volume.
        /// </summary>
        public bool Interpolate(float m_PathF, float m_CrossF,
           ref Vector3 pos, ref Vector3 dir, ref Vector3 up)
        {
            if (m_CGVolume != null)
            {
                LevelMaster.M_Inst.CurvyPath.InterpolateVolume(m_CGVolume, m_PathF, m_CrossF, out pos, out dir, out up);
                return true;
            }
            return false;
        }
        /// <summary>
        /// distance is measured along the whole loop. A value before this segment's start is moved
        /// on by one loop length, e.g. loop 1000, start 900 and distance 50 give 1050, which
        /// becomes 150 relative to this segment. getAfter then finds the segment holding it, and
        /// that segment updates the target and is returned.
        /// </summary>
        public NaviSegement updateTargetPos(ref float distance, NaviTarget target)
        {
            if (distance < m_FromDistance)
            {
                distance += m_parentPath.m_Length;
            }
            distance -= m_FromDistance;
            NaviSegement p_Segement = getAfter(ref distance);

            p_Segement.updateTargetPosInternal(distance, target);
            return p_Segement;
        }
        protected void updateTargetPosInternal(float distance, NaviTarget target)
        {
            // m_targetF is set even when there are no road points, but the pose below then stays
            // unchanged.
            float p_t = m_CGVolume.DistanceToF(distance);
            target.m_targetF = p_t;

            if (m_roadPoints != null && m_roadPoints.Length > 0)
            {
                // Binary search for the road point at or before p_t. With F values 0, 0.25, 0.5,
                // 0.75, 1 and p_t 0.6, mid goes 2, 3, then back to 2 and stops on meeting _left,
                // so the bracket is points 2 and 3. With two points the loop never runs and mid
                // stays 0.
                int _left = 0;
                int _right = m_roadPoints.Length - 1;
                int mid = (_left + _right) / 2;
                while (_left < _right && (mid != _left && mid != _right))
                {
                    float segT = m_roadPoints[mid].m_PathF;
                    if (segT <= p_t)
                    {
                        _left = mid;
                    }
                    else
                    {
                        _right = mid;
                    }
                    mid = (_left + _right) / 2;
                }
                NaviPoint fP = m_roadPoints[mid];
                // Clamped so that a bracket at the last road point uses that point for both ends.
                NaviPoint tP = m_roadPoints[Mathf.Clamp(mid + 1, 0, m_roadPoints.Length - 1)];
                float beginCrossF = target.m_beginCrossF;
                // With m_followPathCrossF set, the cross position follows the road points, blended
                // by how far p_t lies between them; otherwise the target's fixed m_beginCrossF is
                // used.
                if (target.m_followPathCrossF)
                {
                    float percent = Mathf.InverseLerp(fP.m_PathF, tP.m_PathF, p_t);
                    beginCrossF = Mathf.Lerp(fP.m_CrossF, tP.m_CrossF, percent);
                }
                LevelMaster.M_Inst.CurvyPath.InterpolateVolume(m_CGVolume, p_t, beginCrossF,
                    out target.m_position, out target.m_forward, out target.m_upward);
                target.refreshRight();
            }
        }
        /// <summary>
        /// Spends the distance one segment at a time, recursing through next: with local lengths of
        /// 100, a distance of 250 ends in the third segment with 50 left. Returns this segment when
        /// the distance already falls inside it.
        /// </summary>
        public NaviSegement getAfter(ref float distance)
        {
            if (distance >= m_LocalDistance)
            {
                distance -= m_LocalDistance;
                return next().getAfter(ref distance);
            }
            return this;
        }
    }
}
