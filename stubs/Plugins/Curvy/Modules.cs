// Stand-in for FluffyUnderware.Curvy.Generator.Modules InputSplinePath, BuildShapeExtrusion, BuildVolumeMesh, CreateMesh (Curvy Splines).
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy.Generator.Modules
{
    /// <summary>Path input module (its spline is read by the extrusion directly).</summary>
    public class InputSplinePath : CGModule
    {
    }

    /// <summary>Mesh building from a volume: drawing only, plain.</summary>
    public class BuildVolumeMesh : CGModule
    {
    }

    /// <summary>Mesh object creation: drawing only, plain.</summary>
    public class CreateMesh : CGModule
    {
    }

    /// <summary>
    /// Extrudes the Cross spline's shape (its points in the Cross object's local space: x to the right of the
    /// path, y up) along the part of the Path spline (by default the spline above this module) from From to
    /// From + Length, both fractions of the path length (past 1 wraps round a closed path).
    /// </summary>
    public class BuildShapeExtrusion : CGModule
    {
        public CurvySpline Path;
        public CurvySpline Cross;
        public float From = 0;
        public float Length = 1;

        private CGVolume m_volume;

        public CGModuleOutputSlot OutVolume { get { return new CGModuleOutputSlot(this); } }

        internal override object OutputData()
        {
            if (!IsInitialized) Refresh();
            return m_volume;
        }

        protected override void OnRefresh()
        {
            m_volume = null;
            CurvySpline path = Path != null ? Path : GetComponentInParent<CurvySpline>();
            if (path == null || Cross == null || Length <= 0) return;
            float pathLen = path.Length;
            if (pathLen <= 0) return;

            // Cross shape, left to right, with its distance fractions.
            List<Vector3> shape = new List<Vector3>();
            foreach (CurvySplineSegment seg in Cross.Segments)
                foreach (Vector3 p in seg.Approximation)
                {
                    Vector3 local = Cross.transform.InverseTransformPoint(p);
                    if (shape.Count == 0 || (local - shape[shape.Count - 1]).sqrMagnitude > 1e-8f) shape.Add(local);
                }
            if (shape.Count < 2) return;
            float[] crossF = Fractions(shape);

            // Path samples: the ends and every approximation point between them.
            float d0 = From * pathLen, d1 = (From + Length) * pathLen;
            if (!path.Closed) { d0 = Mathf.Clamp(d0, 0, pathLen); d1 = Mathf.Clamp(d1, 0, pathLen); }
            if (d1 - d0 <= 1e-4f) return;
            List<float> ds = new List<float> { d0 };
            for (float lap = (float)System.Math.Floor(d0 / pathLen) * pathLen; lap < d1; lap += pathLen)
                foreach (CurvySplineSegment seg in path.Segments)
                    foreach (float local in seg.ApproximationDistances)
                    {
                        float d = lap + seg.Distance + local;
                        if (d > ds[ds.Count - 1] + 1e-4f && d < d1 - 1e-4f) ds.Add(d);
                    }
            ds.Add(d1);

            int crossN = shape.Count;
            Vector3[] vertex = new Vector3[ds.Count * crossN];
            float[] f = new float[ds.Count];
            for (int i = 0; i < ds.Count; ++i)
            {
                Vector3 pos, tangent, up;
                path.SampleAtDistance(ds[i], out pos, out tangent, out up);
                Vector3 right = Vector3.Cross(up, tangent).normalized;
                up = Vector3.Cross(tangent, right).normalized;
                for (int j = 0; j < crossN; ++j) vertex[i * crossN + j] = pos + right * shape[j].x + up * shape[j].y;
                f[i] = (ds[i] - d0) / (d1 - d0);
            }
            m_volume = new CGVolume(f, crossF, vertex, d1 - d0);
        }

        private static float[] Fractions(List<Vector3> points)
        {
            float[] result = new float[points.Count];
            for (int i = 1; i < points.Count; ++i) result[i] = result[i - 1] + (points[i] - points[i - 1]).magnitude;
            float total = result[points.Count - 1];
            for (int i = 1; i < points.Count; ++i) result[i] /= total;
            return result;
        }
    }
}
