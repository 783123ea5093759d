// Stand-in for FluffyUnderware.Curvy.CurvySpline (Curvy Splines).
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// A spline through its control points: the child objects carrying a CurvySplineSegment, in sibling order.
    /// Each segment runs straight from its control point to the next (a closed spline also joins the last to
    /// the first) and is approximated by SegmentSteps + 1 points. Built by Refresh, on Start or on first use.
    /// </summary>
    public class CurvySpline : MonoBehaviour
    {
        /// <summary>Whether the last control point joins the first.</summary>
        public bool Closed;
        /// <summary>Approximation pieces per segment.</summary>
        public int SegmentSteps = 10;

        private readonly List<CurvySplineSegment> m_controlPoints = new List<CurvySplineSegment>();
        private readonly List<CurvySplineSegment> m_segments = new List<CurvySplineSegment>();
        private bool m_synced;
        private bool m_initialized;
        private float m_length;

        public bool IsInitialized { get { return m_initialized; } }

        public List<CurvySplineSegment> Segments { get { Ensure(); return m_segments; } }

        public int Count { get { return Segments.Count; } }

        public float Length { get { Ensure(); return m_length; } }

        public CurvySplineSegment this[int index] { get { return Segments[index]; } }

        private void Start()
        {
            Ensure();
        }

        private void Ensure()
        {
            if (!m_initialized) Refresh();
        }

        /// <summary>Takes the control points again from the children.</summary>
        public void SyncSplineFromHierarchy()
        {
            m_controlPoints.Clear();
            for (int i = 0; i < transform.childCount; ++i)
            {
                CurvySplineSegment cp = transform.GetChild(i).GetComponent<CurvySplineSegment>();
                if (cp != null) m_controlPoints.Add(cp);
            }
            m_synced = true;
        }

        /// <summary>Rebuilds the segments and their approximation from the control points' current poses.</summary>
        public void Refresh()
        {
            if (!m_synced) SyncSplineFromHierarchy();
            m_segments.Clear();
            int n = m_controlPoints.Count;
            int segCount = n < 2 ? 0 : (Closed ? n : n - 1);
            float distance = 0;
            for (int i = 0; i < segCount; ++i)
            {
                CurvySplineSegment seg = m_controlPoints[i];
                seg.Build(m_controlPoints[(i + 1) % n], i, distance, SegmentSteps);
                m_segments.Add(seg);
                distance += seg.Length;
            }
            m_length = distance;
            m_initialized = true;
        }

        /// <summary>Point, tangent and up at a distance from the start (wrapped when closed, clamped when open).</summary>
        internal void SampleAtDistance(float distance, out Vector3 pos, out Vector3 tangent, out Vector3 up)
        {
            List<CurvySplineSegment> segs = Segments;
            pos = tangent = up = Vector3.zero;
            if (segs.Count == 0) return;
            distance = Closed && m_length > 0 ? Mathf.Repeat(distance, m_length) : Mathf.Clamp(distance, 0, m_length);
            int i = segs.Count - 1;
            while (i > 0 && segs[i].Distance > distance) --i;
            segs[i].SampleLocal(distance - segs[i].Distance, out pos, out tangent, out up);
        }
    }
}
