// Stand-in for UnityEngine.Application and RuntimePlatform (Unity engine).
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>
        /// Always true; Unity's editor gives false outside Play mode.
        /// </summary>
        public static bool isPlaying => true;
        public static RuntimePlatform platform => EngineHost.Platform;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static int targetFrameRate { get; set; } = -1;

        // Paths come from the host; unset ones fall back to folders under <temp>/unity-standin, as the player lays them out.
        public static string dataPath => EngineHost.DataPath ?? Fallback("Data");
        public static string persistentDataPath => EngineHost.PersistentDataPath ?? Fallback("Persistent");
        public static string streamingAssetsPath => EngineHost.StreamingAssetsPath ?? Path.Combine(dataPath, "StreamingAssets");

        static string Fallback(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "unity-standin", name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // Only flags the host; Unity closes the player.
            EngineHost.QuitRequested = true;
        }
    }
}
