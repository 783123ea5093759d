/*
 * Tracks an object's place on the level's main spline and keeps a NaviTarget a set number of
 * approximation points ahead of it, or behind when the look-ahead is negative. After init waits
 * for the level master, the first navigate call after a reset finds the nearest path point,
 * measures height and cross position in the path's frame, and places the target. Later calls move
 * the target on from its old place once the object passes the halfway point. updatePath refreshes
 * the stored point and distance, and closeTo compares path positions within the look-ahead window.
 * The approach helpers move and turn a transform in steps scaled by deltaTime. Changing direction
 * clears the position IDs, so the next navigate call starts over.
 */
namespace CYBEVIK.Util.Curcy
{
    #region

    using System;
    using System.Collections;

    using CYBEVIK.Math;
    using CYBEVIK.Struct.Base;

    using FluffyUnderware.Curvy;

    using Pro.Masters;

    using UnityEngine;

    #endregion

    public class Navigator : CYBEVIK_Behaviour
    {
        /// <summary>
        /// Counted in spline approximation points; the sign picks the direction, so a negative
        /// value looks backward.
        /// </summary>
        [Tooltip("向前观察的目标距离，使用导航分段上的顶点数目表示")]
        [SerializeField]
        protected int m_lookAhead = 50;
        [NonSerialized]
        [Tooltip("导航路径")]
        protected NaviPath m_naviPath;
        [NonSerialized]
        [Tooltip("所在的导航路径分段")]
        protected NaviSegement m_atSegment;
        /// <summary>
        /// 当前所在分段ID
        /// </summary>
        [NonSerialized]
        [Tooltip("当前所在分段ID")]
        public int m_atPathSegID = -1;

        /// <summary>
        /// 当前所在分段顶点ID
        /// </summary>
        [NonSerialized]
        [Tooltip("当前所在分段顶点ID")]
        public int m_atPathSegPointID = -1;

        /// <summary>
        /// 当前所在路径上的距离
        /// </summary>
        [NonSerialized]
        [Tooltip("当前所在路径上的距离")]
        public float m_pathDis = -1;

        /// <summary>
        /// 当前位置所对应的路径顶点位置
        /// </summary>
        [NonSerialized]
        [Tooltip("当前位置所对应的路径顶点位置")]
        public Vector3 m_atPathPos = CYBEVIK_TransformUtil.Vector3_zero;

        /// <summary>
        /// 所在的曲线路径
        /// </summary>
        [NonSerialized]
        [Tooltip("所在的曲线路径")]
        public CurvySpline m_curvySplineAt;

        /// <summary>
        /// 最初的向前观察的目标距离,用于复位
        /// </summary>
        [NonSerialized]
        [Tooltip("最初的向前观察的目标距离,用于复位")]
        protected int m_lookAheadOrg = 50;

        /// <summary>
        /// 当前的向前观察的目标距离,用于检查变化
        /// </summary>
        [NonSerialized]
        [Tooltip("当前的向前观察的目标距离,用于检查变化")]

        protected int m_lookAheadCurrent = 50;

        /// <summary>
        /// 导航目标
        /// </summary>
        [NonSerialized]
        [Tooltip("导航目标")]
        public NaviTarget m_naviTarget;

        protected Vector3 debugPosition;
        /// <summary>
        /// Registers the level master's AllInited state as an init this object waits for.
        /// </summary>
        protected override IEnumerator OnInitSelf()
        {
            base.OnInitSelf().MoveNext();
            AddWaitingInit(LevelMaster.Inst, CYBEVIK_InitState.AllInited);
            yield return null;
        }

        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();
            setOrgLookAhead(m_lookAhead);

            m_curvySplineAt = LevelMaster.Inst.m_mainPath;

            setNaviPath(0);
            // The target starts with cross position 0, which the first fix in navigate replaces.
            this.m_naviTarget = new NaviTarget();
            m_naviTarget.m_beginCrossF = 0;
            yield return null;
        }
        public void setNaviPath(int pathID)
        {
            m_naviPath = LevelMaster.Inst.getNaviPath(pathID);
        }
        protected override void OnUpdate()
        {
        }

        protected override void OnFixedUpdate()
        {
        }
        public void resetNavigator()
        {
            setSegIDs(-1, -1);
        }

        protected void setSegIDs(int segID, int segPointID)
        {
            m_atPathSegID = segID;
            m_atPathSegPointID = segPointID;
        }
        /// <summary>
        /// 设置参考点的位置，由此可以计算、更新运行状态数据
        /// </summary>
        public void navigate(Vector3 position, ref float m_beginH,float beginCrossF)
        {
            debugPosition = position;
            if (m_naviPath == null)
            {
                return;
            }
            // Negative IDs mean there is no fix yet. The nearest-point search also sets the IDs,
            // so this branch runs once after each reset.
            if (m_atPathSegID < 0 || m_atPathSegPointID < 0)
            {
                int _direction = 0;
                Vector3 _atPathPos = CYBEVIK_TransformUtil.Vector3_zero;
                LevelMaster.M_Inst.CurvyPath.GetNearestPointTF(position, ref m_atPathSegID, ref m_atPathSegPointID, ref _atPathPos, ref _direction);
                // The segment is looked up from m_pathDis as it stands; updatePath writes that
                // value, and it starts at -1.
                m_atSegment = m_naviPath.getSegement(m_pathDis);

                Vector3 _position = position - _atPathPos;
                Vector3 _forward = m_curvySplineAt[m_atPathSegID].ApproximationT[m_atPathSegPointID];
                Vector3 _upward = m_curvySplineAt[m_atPathSegID].ApproximationUp[m_atPathSegPointID];

                Quaternion _rotate = CYBEVIK_Math.LookRotation(_forward, _upward);
                Quaternion invR = Quaternion.Inverse(_rotate);
                // Once the offset is rotated by the inverse of the path frame, its y component is
                // the height stored in m_beginH.
                _position = invR * _position;
                m_beginH = _position.y;
                // A negative beginCrossF, as the two-argument overload passes, means the cross
                // position is derived from the local offset; either way the result is clamped to
                // 0..1.
                if (beginCrossF < 0)
                {
                    beginCrossF = LevelMaster.M_Inst.CurvyCross.getTF(_position);
                }
                beginCrossF = Mathf.Clamp01(beginCrossF);
                m_naviTarget.m_beginCrossF = beginCrossF;
                updateNaviTarget();
            }
            else if (m_lookAheadCurrent != m_lookAhead)
            {
                setLookAhead(m_lookAhead);
            }
            else if (m_naviTarget.checkPassHalf(position))
            {
                // Steps from the previous target, not from the object, by the full look-ahead.
                m_atSegment = m_naviTarget.stepFromTarget(m_lookAhead);
            }

        }
        public void navigate(Vector3 position, ref float m_beginH)
        {
            navigate(position, ref m_beginH, -1);
        }
        /// <summary>
        /// Searches for the nearest point starting from the current IDs in the look-ahead's
        /// direction, then stores that point's position, path distance and IDs.
        /// </summary>
        public void updatePath(Vector3 position)
        {
            int direction = m_lookAhead > 0 ? 1 : -1;
            int m_segID = m_atPathSegID;
            int m_pointID = m_atPathSegPointID;
            if (LevelMaster.M_Inst != null && LevelMaster.M_Inst.CurvyPath != null)
            {
                LevelMaster.M_Inst.CurvyPath.GetNearestPointTF(position, ref m_segID, ref m_pointID, ref m_atPathPos, ref direction);
                m_pathDis = LevelMaster.M_Inst.CurvyPath.getDistance(m_segID, m_pointID);
                setSegIDs(m_segID, m_pointID);
            }

        }

        /// <summary>
        /// 判断是否已经接近参照顶点若干距离之内
        /// </summary>
        /// <param name="targetSegID"></param>
        /// <param name="targetSegPointID"></param>
        /// <returns></returns>
        public bool closeTo(int targetSegID, int targetSegPointID)
        {
            var pathSegs = m_curvySplineAt.Segments;
            if (targetSegID < 0 || targetSegID >= pathSegs.Count)
            {
                return false;
            }
            var pathSeg = pathSegs[targetSegID];
            if (targetSegPointID < 0 || targetSegPointID >= pathSeg.Approximation.Length)
            {
                return false;
            }

            int segID = m_atPathSegID;
            int pointID = m_atPathSegPointID;
            // With a forward look and the object already past the target, the point |lookAhead|
            // back is found. A wrap past the loop start raises the segment ID, so the segment
            // count is subtracted to keep the order. The result is true when that point is at or
            // before the target.
            if (m_lookAhead >= 0)
            {
                if (segID > targetSegID || (segID == targetSegID && pointID > targetSegPointID))
                {
                    int backID = segID;
                    LevelMaster.M_Inst.CurvyPath.GetBackSegPoint(ref segID, ref pointID, Mathf.Abs(m_lookAhead));
                    if (segID > backID)
                    {
                        segID -= pathSegs.Count;
                    }
                    return !(segID > targetSegID || (segID == targetSegID && pointID > targetSegPointID));
                }
            }
            // Otherwise the point |lookAhead| ahead is found and unwrapped by adding the count. At
            // segment 9 of 10, stepping on to segment 1 counts as 11, so a target at segment 9
            // point 5 compares as passed. The result is true only when that point is strictly past
            // the target.
            int frontID = segID;
            LevelMaster.M_Inst.CurvyPath.GetFrontSegPoint(ref segID, ref pointID, Mathf.Abs(m_lookAhead));
            if (segID < frontID)
            {
                segID += pathSegs.Count;
            }

            return segID > targetSegID || (segID == targetSegID && pointID > targetSegPointID);
        }

        /// <summary>
        /// 返回在路线上的距离，负值表示尚未初始化
        /// </summary>
        /// <returns></returns>
        public float getDistance()
        {
            // Before the spline is set this returns 0; afterwards it returns the path distance of
            // the current segment and point IDs.
            if (m_curvySplineAt == null)
            {
                return 0;
            }
            float dis = LevelMaster.M_Inst.CurvyPath.getDistance(m_atPathSegID, m_atPathSegPointID);
            return dis;
        }

        /// <summary>
        /// 接近目标旋转
        /// </summary>
        /// <param name="_transform"></param>
        /// <param name="targetForward"></param>
        /// <param name="targetUpward"></param>
        /// <param name="_rotateSpeed"></param>
        public void approchTargetRotation(Transform _transform, Vector3 targetForward, Vector3 targetUpward, float _rotateSpeed)
        {
            // RotateTowards turns by at most _rotateSpeed times deltaTime degrees per call; a
            // speed of 0 leaves the rotation untouched.
            if (_rotateSpeed != 0)
            {
                Quaternion a = _transform.rotation;

                Quaternion b = CYBEVIK_Math.LookRotation(targetForward, targetUpward);

                Quaternion c = Quaternion.RotateTowards(a, b, _rotateSpeed * CYBEVIK.App.CYBEVIK_App.deltaTime);

                _transform.rotation = c;
            }
        }

        /// <summary>
        /// 移动到目标位置
        /// </summary>
        /// <param name="_transform"></param>
        /// <param name="targetPos"></param>
        /// <param name="speed">速度m/s</param>
        public float approchTargetPosition(Transform _transform, Vector3 targetPos, float speed, bool canCross, bool moveForward)
        {
            Vector3 _position = _transform.position;
            // A target equal to the current position is moved one unit along forward, so the
            // direction is never zero.
            if (targetPos == _position)
            {
                targetPos = _position + _transform.forward;
            }
            Vector3 _dir = targetPos - _position;

            Vector3 _delt = _dir.normalized;
            float m_distance = _dir.magnitude;

            float step = speed * CYBEVIK.App.CYBEVIK_App.deltaTime;
            // Without canCross, the step is clamped to the remaining distance so the object stops
            // on the target. For example, speed 10 and deltaTime 0.02 give a 0.2 step, which is
            // cut to 0.1 when 0.1 is left, and the call returns 0.
            if (!canCross)
            {
                if (step > m_distance)
                {
                    step = m_distance;
                }
            }
            // moveForward moves along the transform's own forward instead of toward the target, so
            // the returned distance need not shrink.
            if (moveForward)
            {
                _position += _transform.forward * step;
            }
            else
            {
                _position += _delt * step;
            }

            _transform.position = _position;
            _dir = targetPos - _position;
            m_distance = _dir.magnitude;
            // Returns the distance still to go after this call's move.
            return m_distance;
        }

        public float approchTargetPosition(Transform _transform, Vector3 targetPos, float speed, bool canCross)
        {
            return approchTargetPosition(_transform, targetPos, speed, canCross, false);
        }

        public float approchTargetPosition(Transform _transform, Vector3 targetPos, float speed)
        {
            return approchTargetPosition(_transform, targetPos, speed, true, false);
        }

        /// <summary>
        /// 更新航路目标
        /// </summary>
        public void updateNaviTarget()
        {
            // Does nothing until navigate or updatePath has set the IDs.
            if (m_atPathSegID < 0 || m_atPathSegPointID < 0)
            {
                return;
            }
            m_atSegment = m_naviTarget.stepFromTracker(m_atSegment, m_atPathSegID, m_atPathSegPointID, m_lookAhead);
        }

        /// <summary>
        /// 设置最初的观察的目标距离，用于复位
        /// </summary>
        /// <param name="lookAhead"></param>
        public void setOrgLookAhead(int lookAhead)
        {
            // Sets the reset value, the active value and the change-check value together, so
            // navigate sees no change afterwards.
            m_lookAheadOrg = lookAhead;
            m_lookAhead = lookAhead;
            m_lookAheadCurrent = m_lookAhead;
        }

        /// <summary>
        /// 设置观察的目标距离
        /// </summary>
        /// <param name="lookAhead"></param>
        public void setLookAhead(int lookAhead)
        {
            // Zero is ignored because the sign carries the direction. Updating m_lookAheadCurrent
            // as well keeps navigate from treating the new value as a change.
            if (lookAhead == 0)
            {
                return;
            }
            m_lookAhead = lookAhead;
            m_lookAheadCurrent = m_lookAhead;
        }

        /// <summary>
        /// 重设观察的目标距离
        /// </summary>
        public void resetLookAhead()
        {
            setLookAhead(m_lookAheadOrg);
        }

        public void turnBack()
        {
            int _direction = m_lookAhead > 0 ? 1 : -1;
            setLookAheadDir(-_direction);
        }

        public void setLookAheadDir(float direction)
        {
            if (direction == 0)
            {
                return;
            }
            int _direction = m_lookAhead > 0 ? 1 : -1;
            int targetDir = direction > 0 ? 1 : -1;
            // Acts only when the sign changes and keeps the size, so 50 with direction -0.3
            // becomes -50. The IDs are then cleared, so the next navigate call fixes the position
            // again and places the target in the new direction.
            if (_direction != targetDir)
            {
                setLookAhead(Mathf.Abs(m_lookAhead) * targetDir);
                resetNavigator();
                updateNaviTarget();
            }
        }
    }
}
