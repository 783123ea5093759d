// Stand-in for FluffyUnderware.Curvy.CurvySplineSegment (Curvy Splines).
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// A control point (a child of its spline) and the straight segment from it to the next control point.
    /// The approximation arrays are in world space; ApproximationDistances are measured from this point.
    /// </summary>
    public class CurvySplineSegment : MonoBehaviour
    {
        private static readonly Vector3[] s_noPoints = new Vector3[0];

        public Vector3[] Approximation { get; private set; } = s_noPoints;
        public Vector3[] ApproximationT { get; private set; } = s_noPoints;
        public Vector3[] ApproximationUp { get; private set; } = s_noPoints;
        public float[] ApproximationDistances { get; private set; } = new float[0];

        /// <summary>Distance of this control point from the spline's start.</summary>
        public float Distance { get; private set; }
        public float Length { get; private set; }
        public int SegmentIndex { get; private set; }

        public Vector3 position { get { return transform.position; } }

        internal void Build(CurvySplineSegment next, int index, float distance, int steps)
        {
            int n = Mathf.Max(1, steps);
            Vector3 from = transform.position, to = next.transform.position;
            Vector3 upFrom = transform.up, upTo = next.transform.up;
            SegmentIndex = index;
            Distance = distance;
            Length = (to - from).magnitude;
            Vector3 tangent = (to - from).normalized;
            Approximation = new Vector3[n + 1];
            ApproximationT = new Vector3[n + 1];
            ApproximationUp = new Vector3[n + 1];
            ApproximationDistances = new float[n + 1];
            for (int k = 0; k <= n; ++k)
            {
                float f = (float)k / n;
                Approximation[k] = Vector3.Lerp(from, to, f);
                ApproximationT[k] = tangent;
                ApproximationUp[k] = Vector3.Lerp(upFrom, upTo, f).normalized;
                ApproximationDistances[k] = Length * f;
            }
        }

        internal void SampleLocal(float localDistance, out Vector3 pos, out Vector3 tangent, out Vector3 up)
        {
            int last = Approximation.Length - 1;
            float f = Length > 0 ? Mathf.Clamp01(localDistance / Length) : 0;
            pos = Vector3.Lerp(Approximation[0], Approximation[last], f);
            tangent = ApproximationT[0];
            up = Vector3.Lerp(ApproximationUp[0], ApproximationUp[last], f).normalized;
        }

        /// <summary>
        /// Local F (0 at this control point, 1 at the next) of the segment point nearest to p, and the index
        /// of the approximation point nearest to it.
        /// </summary>
        public float GetNearestPointF_Andrew(Vector3 p, out int index)
        {
            index = 0;
            int last = Approximation.Length - 1;
            if (last <= 0 || Length <= 0) return 0;
            Vector3 d = Approximation[last] - Approximation[0];
            float f = Mathf.Clamp01(Vector3.Dot(p - Approximation[0], d) / d.sqrMagnitude);
            index = Mathf.RoundToInt(f * last);
            return f;
        }
    }
}
