/*
 * Moves a transform along a Curvy volume by distance. Each stepForward adds speed times deltaTime
 * to the distance and samples the volume at that distance and the fixed cross position. It then
 * places the transform targetH along the sampled up and turns it to face the sampled direction.
 * init must run first to supply the transform, the helper and the start values.
 */
namespace CYBEVIK.Util.Curcy
{
    using System;

    using CYBEVIK.Math;

    using UnityEngine;

    public class PathRunnber
    {
        #region Fields

        /// <summary>
        /// 当前位于截面上的位置百分比
        /// </summary>
        [NonSerialized] [Tooltip("当前位于截面上的位置百分比")] protected float m_crossFCurrent;

        /// <summary>
        /// 当前所位于什么形体单元
        /// </summary>
        [NonSerialized]
        [Tooltip("当前所位于的形体单元")]
        [Range(0, 1)]
        protected CYBEVIK_VolumeUnit m_volumeUnitAt;

        /// <summary>
        /// 当前位于整个回路上的距离，负值表示尚未初始化
        /// </summary>
        [NonSerialized]
        [Tooltip("当前位于整个回路上的距离，负值表示尚未初始化")]
        protected float m_disAtTotalPath = -1;

        protected Transform m_transform;
        protected CYBEVIK_CurvyUtil m_curvyUtil;
        protected float m_distance;

        protected float m_crossF;

        #endregion

        #region Public Methods and Operators

        public void init(Transform _transform, CYBEVIK_CurvyUtil curvyUtil, float distance, float crossF)
        {
            this.m_transform = _transform;
            this.m_curvyUtil = curvyUtil;
            this.m_distance = distance;
            this.m_crossF = crossF;
            // Clears the cached volume unit so the first lookup starts without one;
            // InterpolateVolume then updates it by ref on each step.
            this.m_volumeUnitAt = null;
        }

        /// <summary>
        /// 沿着路线步进，并相应地更新路况缓冲区。
        /// Transform会沿着Y轴方向增加
        /// </summary>
        /// <param name="speed"></param>
        /// <param name="targetH"></param>
        public void stepForward(float speed, float targetH)
        {
            Transform tran = m_transform;

            // For example, speed 20 and deltaTime 0.05 advance 1 unit, and a negative speed moves
            // back along the path.
            float delt = speed * CYBEVIK.App.CYBEVIK_App.deltaTime;

            m_distance += delt;

            Vector3 pos;
            Vector3 dir;
            Vector3 up;
            m_curvyUtil.InterpolateVolume(m_distance, m_crossF, ref m_volumeUnitAt, out pos, out dir, out up);

            tran.position = pos + up * targetH;
            Quaternion direct = CYBEVIK_Math.LookRotation(dir, up);
            tran.rotation = direct;
        }

        #endregion
    }
}
