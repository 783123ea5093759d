// Stand-in for UnityEngine.RenderSettings, LightmapSettings, LightmapData and UnityEngine.Rendering.AmbientMode (Unity engine).
namespace UnityEngine
{
    // Plain: the scene's lighting settings, kept as set.
    public static class RenderSettings
    {
        /// <summary>
        /// These values persist across scene loads here, while Unity replaces them with the newly
        /// active scene's settings.
        /// </summary>
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static float ambientIntensity { get; set; } = 1f;
        public static Rendering.AmbientMode ambientMode { get; set; } = Rendering.AmbientMode.Skybox;
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogDensity { get; set; } = 0.01f;
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
        public Texture2D lightmapNear { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    public enum AmbientMode { Skybox = 0, Flat = 3 }
}
