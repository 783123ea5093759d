// Stand-in for UnityEngine.Renderer and the renderer components, Projector, TextMesh, StaticBatchingUtility (Unity engine).
using System;

namespace UnityEngine
{
    // Plain: draws nothing; keeps its materials and settings.
    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get => m_materials.Length > 0 ? m_materials[0] : null;
            set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; }
        }
        public Material[] sharedMaterials { get => (Material[])m_materials.Clone(); set => m_materials = value is null ? new Material[0] : (Material[])value.Clone(); }

        // As in Unity: the first read copies the shared material into an instance owned by this renderer.
        public Material material
        {
            get
            {
                var m = sharedMaterial;
                if (!Alive(m) || m.m_owner == this) return m;
                var copy = m.Copy(m.name + " (Instance)");
                copy.m_owner = this;
                sharedMaterial = copy;
                return copy;
            }
            set => sharedMaterial = value;
        }

        // World box of the mesh of a MeshFilter beside it; otherwise an empty box at the position.
        public Bounds bounds
        {
            get
            {
                var mesh = GetComponent<MeshFilter>()?.sharedMesh;
                if (!Alive(mesh)) return new Bounds(transform.position, Vector3.zero);
                Bounds b = mesh.bounds;
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 c = m.MultiplyPoint3x4(b.center), e = b.extents, ext = Vector3.zero;
                for (int r = 0; r < 3; r++)
                {
                    float v = Math.Abs(m[r, 0]) * e.x + Math.Abs(m[r, 1]) * e.y + Math.Abs(m[r, 2]) * e.z;
                    if (r == 0) ext.x = v; else if (r == 1) ext.y = v; else ext.z = v;
                }
                return new Bounds(c, ext * 2f);
            }
        }

        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);
        public int realtimeLightmapIndex { get; set; } = -1;
        public Vector4 realtimeLightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class TrailRenderer : Renderer
    {
        /// <summary>
        /// Empty here, while Unity's Clear removes every point of the trail.
        /// </summary>
        public void Clear() { }
    }

    public sealed class Projector : Behaviour
    {
        public float aspectRatio { get; set; } = 1f;
        public float orthographicSize { get; set; } = 2f;
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// Does nothing here; Unity's Combine merges the static meshes under the root for batching.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot) { }
    }
}
