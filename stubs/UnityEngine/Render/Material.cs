// Stand-in for UnityEngine.Material, Shader, Texture, Texture2D and Sprite (Unity engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Plain: keeps the shader and the property values set on it.
    public class Material : Object
    {
        internal Renderer m_owner; // the renderer whose .material read made this instance
        Dictionary<int, float> m_floats = new Dictionary<int, float>();
        Dictionary<int, Color> m_colors = new Dictionary<int, Color>();
        Dictionary<int, Texture> m_textures = new Dictionary<int, Texture>();
        Dictionary<int, Vector4> m_texST = new Dictionary<int, Vector4>(); // scale xy, offset zw

        public Material(Shader shader) { this.shader = shader; }
        // A copy with its own property tables (Renderer.material's instance).
        internal Material Copy(string newName)
        {
            var m = (Material)MemberwiseClone();
            m.m_id = NewId();
            m.m_name = newName;
            m.m_owner = null;
            m.m_floats = new Dictionary<int, float>(m_floats);
            m.m_colors = new Dictionary<int, Color>(m_colors);
            m.m_textures = new Dictionary<int, Texture>(m_textures);
            m.m_texST = new Dictionary<int, Vector4>(m_texST);
            return m;
        }

        public Shader shader { get; private set; }

        static readonly int s_mainTex = Shader.PropertyToID("_MainTex");
        public Texture mainTexture
        {
            get => m_textures.TryGetValue(s_mainTex, out var t) ? t : null;
            set => m_textures[s_mainTex] = value;
        }

        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int nameID, float value) => m_floats[nameID] = value;
        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public void SetColor(int nameID, Color value) => m_colors[nameID] = value;

        public void SetTextureOffset(string name, Vector2 value)
        {
            var st = ST(name); m_texST[Shader.PropertyToID(name)] = new Vector4(st.x, st.y, value.x, value.y);
        }
        public void SetTextureScale(string name, Vector2 value)
        {
            var st = ST(name); m_texST[Shader.PropertyToID(name)] = new Vector4(value.x, value.y, st.z, st.w);
        }
        Vector4 ST(string name) => m_texST.TryGetValue(Shader.PropertyToID(name), out var v) ? v : new Vector4(1, 1, 0, 0);
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();

        internal Shader() { }

        // The same name always gives the same id.
        public static int PropertyToID(string name)
        {
            lock (s_ids)
            {
                if (!s_ids.TryGetValue(name, out int id)) s_ids[name] = id = s_ids.Count + 1;
                return id;
            }
        }
    }

    // Plain: a size and a name, no pixels are kept.
    public class Texture : Object
    {
        internal int m_width, m_height;
        internal Texture() { }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { m_width = width; m_height = height; }

        // Lays the textures out in rows (in the order given, padding between them), sizes this texture to the
        // atlas (power-of-two sides, shrunk to fit maximumAtlasSize) and returns each one's rect in 0..1 units.
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize, bool makeNoLongerReadable)
        {
            long area = 0; int widest = 1;
            foreach (var t in textures)
            {
                area += (long)(t.m_width + padding) * (t.m_height + padding);
                widest = Math.Max(widest, t.m_width);
            }
            int w = Pow2(Math.Max(widest, (int)Math.Ceiling(Math.Sqrt(area))));
            var px = new (int x, int y)[textures.Length];
            int cx = 0, cy = 0, rowH = 0;
            for (int i = 0; i < textures.Length; i++)
            {
                var t = textures[i];
                if (cx > 0 && cx + t.m_width > w) { cx = 0; cy += rowH + padding; rowH = 0; }
                px[i] = (cx, cy);
                cx += t.m_width + padding;
                rowH = Math.Max(rowH, t.m_height);
            }
            int h = Pow2(Math.Max(1, cy + rowH));
            float fw = w, fh = h;
            m_width = Math.Min(w, maximumAtlasSize);
            m_height = Math.Min(h, maximumAtlasSize);
            var rects = new Rect[textures.Length];
            for (int i = 0; i < textures.Length; i++)
                rects[i] = new Rect(px[i].x / fw, px[i].y / fh, textures[i].m_width / fw, textures[i].m_height / fh);
            return rects;
        }

        static int Pow2(int v) { int p = 1; while (p < v) p <<= 1; return p; }
    }

    public sealed class Sprite : Object
    {
        internal Sprite() { }
    }
}
