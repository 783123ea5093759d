// Stand-in for FluffyUnderware.Curvy.Generator.CGVolume (Curvy Splines).
using UnityEngine;

namespace FluffyUnderware.Curvy.Generator
{
    /// <summary>
    /// An extruded volume: path samples, each with one vertex per cross-shape point. Vertex[i * CrossF.Length + j]
    /// is cross point j at path sample i. F (path) and CrossF run from 0 to 1 by distance.
    /// </summary>
    public class CGVolume
    {
        private readonly float[] m_f;

        public Vector3[] Vertex { get; private set; }
        public float[] CrossF { get; private set; }
        /// <summary>Length of the path part the volume spans.</summary>
        public float Length { get; private set; }

        internal CGVolume(float[] f, float[] crossF, Vector3[] vertex, float length)
        {
            m_f = f;
            CrossF = crossF;
            Vertex = vertex;
            Length = length;
        }

        public float DistanceToF(float distance)
        {
            return Length > 0 ? Mathf.Clamp01(distance / Length) : 0;
        }

        /// <summary>Index of the path sample at or before f (never the last one) and the fraction towards the next.</summary>
        public int GetFIndex(float f, out float frac)
        {
            return Locate(m_f, f, out frac);
        }

        /// <summary>Index of the cross point at or before crossF (never the last one) and the fraction towards the next.</summary>
        public int GetCrossFIndex(float crossF, out float frac)
        {
            return Locate(CrossF, crossF, out frac);
        }

        private static int Locate(float[] values, float v, out float frac)
        {
            int last = values.Length - 1;
            v = Mathf.Clamp(v, values[0], values[last]);
            int lo = 0, hi = last - 1;
            while (lo < hi)
            {
                int mid = (lo + hi + 1) / 2;
                if (values[mid] <= v) lo = mid; else hi = mid - 1;
            }
            float span = values[lo + 1] - values[lo];
            frac = span > 0 ? (v - values[lo]) / span : 0;
            return lo;
        }
    }
}
