// Stand-in for the Unity player's device state (Unity engine): what the host or a test sets for Application, Screen, Input and Resources.
namespace UnityEngine
{
    public static partial class EngineHost
    {
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        public static bool QuitRequested;
        public static int ScreenWidth = 1280, ScreenHeight = 720;
        public static Vector3 MousePosition;

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        public static void SetButton(string buttonName, bool pressed)
        {
            if (pressed) Input.buttons.Add(buttonName); else Input.buttons.Remove(buttonName);
        }

        public static void SetTouches(params Touch[] touches) => Input.touches = touches ?? new Touch[0];

        // Resources.Load returns a registered asset before looking in the Resources folder.
        public static void RegisterResource(string path, Object asset) =>
            Resources.registered.Insert(0, new System.Collections.Generic.KeyValuePair<string, Object>((path ?? "").Replace('\\', '/').Trim('/'), asset));

        static partial void OnBeforeFrame() => Input.RollFrame();

        // Engine reset (tests): input state and registered resources do not carry over.
        static partial void OnReset()
        {
            Input.axes.Clear(); Input.buttons.Clear(); Input.touches = new Touch[0]; Input.RollFrame(); Input.RollFrame();
            Resources.registered.Clear();
            MousePosition = Vector3.zero;
        }
    }
}
