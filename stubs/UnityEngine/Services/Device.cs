// Stand-in for UnityEngine.Screen, SleepTimeout, Handheld, FullScreenMovieControlMode, SystemInfo, QualitySettings and Profiler (Unity engine).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width => EngineHost.ScreenWidth;
        public static int height => EngineHost.ScreenHeight;
        public static float dpi => 96f;
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = -2;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class Handheld
    {
        // No video playback here: the call is logged and returns at once, as if the movie finished.
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("PlayFullScreenMovie: " + path + " (" + controlMode + ")");
            return true;
        }
    }

    public static class SystemInfo
    {
        const string Dmi = "/sys/devices/virtual/dmi/id/product_name";
        public static string deviceModel => File.Exists(Dmi) ? File.ReadAllText(Dmi).Trim() : Environment.MachineName;
    }

    public static class QualitySettings { public static int vSyncCount { get; set; } = 1; }

    public static class Profiler
    {
        public static long usedHeapSize => Environment.WorkingSet;
        public static long GetMonoHeapSize() => GC.GetGCMemoryInfo().HeapSizeBytes;
    }
}
