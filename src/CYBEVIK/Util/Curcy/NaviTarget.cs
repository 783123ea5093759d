/*
 * Places a look-ahead target a given number of spline approximation points past a tracked position
 * on the main path. It also records the point halfway there, so a follower can tell when to step
 * again. The pose is first taken from the spline's approximation arrays, then handed to the
 * NaviSegement holding the target's loop distance. That segment overwrites the pose with the
 * volume pose when it has road points.
 */
namespace CYBEVIK.Util.Curcy
{
    using FluffyUnderware.Curvy;

    using Pro.Masters;

    using UnityEngine;

    public class NaviTarget : CYBEVIK.Physical.CYBEVIK_Transform
    {

        protected NaviSegement m_targetAISegment;


        public Vector3 m_targetPathCenter;

        public Vector3 m_halfPathCenter;
        public Vector3 m_half2Target;
        public int m_targetSegID;

        public int m_targetSegPointID;
        public float m_targetF;
        public bool needUpdate = true;
        public float m_beginCrossF = -1;
        public bool m_followPathCrossF;
        /// <summary>
        /// True once currentPos is on or past the plane through the halfway point facing the
        /// target, judged by the sign of a dot product with the halfway-to-target vector.
        /// </summary>
        public bool checkPassHalf(Vector3 currentPos)
        {

            Vector3 dir = (currentPos - m_halfPathCenter);
            float d = Vector3.Dot(dir, m_half2Target);
            return d >= 0;
        }

        /// <summary>
        /// 沿着指定的AI路线，向前推进指定的段落和路网上的顶点
        /// </summary>
        /// <param name="atAISegment"></param>
        /// <param name="fromSegID"></param>
        /// <param name="fromSefPointID"></param>
        /// <param name="numPoint"></param>
        /// <returns></returns>
        public NaviSegement stepFromTracker(NaviSegement atAISegment, int fromSegID, int fromSefPointID, int numPoint)
        {
            // A missing segment, level master or main path returns null and leaves the target
            // unchanged.
            if (atAISegment == null)
            {
                return null;
            }
            if (LevelMaster.M_Inst == null)
            {
                return null;
            }
            CurvySpline p_path = LevelMaster.M_Inst.m_mainPath;

            if (p_path == null)
            {
                return null;
            }
            int nextSegID = fromSegID;
            int nextSegPointID = fromSefPointID;

            LevelMaster.M_Inst.CurvyPath.GetOffsetSegPoint(ref nextSegID, ref nextSegPointID, numPoint);

            m_targetSegID = nextSegID;
            m_targetSegPointID = nextSegPointID;

            m_targetPathCenter = p_path[m_targetSegID].Approximation[m_targetSegPointID];
            m_position = m_targetPathCenter;
            m_forward = p_path[m_targetSegID].ApproximationT[m_targetSegPointID];
            m_upward = p_path[m_targetSegID].ApproximationUp[m_targetSegPointID];

            int halfSegID = fromSegID;
            int halfSegPointID = fromSefPointID;

            // GetOffsetSegPoint moves the IDs in place; the halfway step uses integer division, so
            // 5 points put it 2 ahead.
            LevelMaster.M_Inst.CurvyPath.GetOffsetSegPoint(ref halfSegID, ref halfSegPointID, numPoint / 2);
            m_halfPathCenter = p_path[halfSegID].Approximation[halfSegPointID];
            m_half2Target = m_targetPathCenter - m_halfPathCenter;



            float disAtTotal = LevelMaster.M_Inst.CurvyPath.getDistance(m_targetSegID, m_targetSegPointID);

            // The returned segment is kept so that stepFromTarget can continue from it.
            m_targetAISegment = atAISegment.updateTargetPos(ref disAtTotal, this);

            return m_targetAISegment;
        }

        /// <summary>
        /// Steps on from the last target rather than from the follower, so each call moves the
        /// target another numPoint points.
        /// </summary>
        public NaviSegement stepFromTarget(int numPoint)
        {
            return stepFromTracker(m_targetAISegment, m_targetSegID, m_targetSegPointID, numPoint);
        }
    }
}
