// Stand-in for UnityEngine.Mesh, MeshFilter and CombineInstance (Unity engine).
using System;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_vertices = new Vector3[0];
        Vector2[] m_uv = new Vector2[0];
        Color[] m_colors = new Color[0];
        int[] m_triangles = new int[0];
        internal MeshFilter m_owner; // the filter whose .mesh read made this instance

        // As in Unity, the getters hand out copies and the setters copy in.
        public Vector3[] vertices { get => (Vector3[])m_vertices.Clone(); set => m_vertices = Copy(value); }
        public Vector2[] uv { get => (Vector2[])m_uv.Clone(); set => m_uv = Copy(value); }
        public Color[] colors { get => (Color[])m_colors.Clone(); set => m_colors = Copy(value); }
        public int[] triangles
        {
            get => (int[])m_triangles.Clone();
            set
            {
                // Unity rejects indices past the vertices with an error and keeps the old triangles.
                foreach (int i in value ?? new int[0])
                    if (i < 0 || i >= m_vertices.Length) { Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices."); return; }
                m_triangles = Copy(value);
            }
        }
        public int vertexCount => m_vertices.Length;

        // Axis-aligned box around the vertices (empty mesh: zero box at the origin).
        public Bounds bounds
        {
            get
            {
                if (m_vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
                Vector3 min = m_vertices[0], max = m_vertices[0];
                foreach (var v in m_vertices)
                {
                    min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                    max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        public void Clear()
        {
            m_vertices = new Vector3[0]; m_uv = new Vector2[0]; m_colors = new Color[0]; m_triangles = new int[0];
        }

        // Concatenates the meshes, each one's vertices moved by its matrix; triangle indices are offset to match.
        // Channels (uv, colors) that some meshes lack are filled with zeros where any mesh has them.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes)
        {
            int nv = 0, nt = 0; bool anyUv = false, anyColor = false;
            foreach (var ci in combine)
            {
                if (ci.mesh is null) continue;
                nv += ci.mesh.m_vertices.Length; nt += ci.mesh.m_triangles.Length;
                anyUv |= ci.mesh.m_uv.Length > 0; anyColor |= ci.mesh.m_colors.Length > 0;
            }
            var v = new Vector3[nv]; var uvs = new Vector2[anyUv ? nv : 0]; var cols = new Color[anyColor ? nv : 0]; var t = new int[nt];
            int ov = 0, ot = 0;
            foreach (var ci in combine)
            {
                var m = ci.mesh;
                if (m is null) continue;
                for (int i = 0; i < m.m_vertices.Length; i++) v[ov + i] = ci.transform.MultiplyPoint3x4(m.m_vertices[i]);
                if (m.m_uv.Length == m.m_vertices.Length && anyUv) Array.Copy(m.m_uv, 0, uvs, ov, m.m_uv.Length);
                if (m.m_colors.Length == m.m_vertices.Length && anyColor) Array.Copy(m.m_colors, 0, cols, ov, m.m_colors.Length);
                for (int i = 0; i < m.m_triangles.Length; i++) t[ot + i] = m.m_triangles[i] + ov;
                ov += m.m_vertices.Length; ot += m.m_triangles.Length;
            }
            m_vertices = v; m_uv = uvs; m_colors = cols; m_triangles = t;
        }

        internal Mesh Copy(string newName) => new Mesh
        {
            m_name = newName, m_vertices = m_vertices, m_uv = m_uv, m_colors = m_colors, m_triangles = m_triangles
        };

        static T[] Copy<T>(T[] a) => a is null ? new T[0] : (T[])a.Clone();
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_shared;

        public Mesh sharedMesh { get => m_shared; set => m_shared = value; }

        // As in Unity: the first read copies the shared mesh into an instance owned by this filter
        // (or creates an empty mesh when there is none), and that instance becomes the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (!Alive(m_shared) || m_shared.m_owner != this)
                {
                    m_shared = Alive(m_shared) ? m_shared.Copy(m_shared.name + " Instance") : new Mesh();
                    m_shared.m_owner = this;
                }
                return m_shared;
            }
            set => m_shared = value;
        }
    }
}
