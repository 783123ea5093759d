// Stand-in for UnityEngine.Input, Touch and TouchPhase (Unity engine): state set through EngineHost.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended = 3, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();
        internal static Touch[] touches = new Touch[0];
        // Buttons held during the current and the previous frame; Down/Up are the edges between them.
        static HashSet<string> seen = new HashSet<string>(), previous = new HashSet<string>();

        internal static void RollFrame()
        {
            previous = seen;
            seen = new HashSet<string>(buttons);
        }

        /// <summary>
        /// An axis never set gives 0 here, where Unity throws for one not set up; GetAxisRaw below
        /// equals this, with none of Unity's smoothing.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName) && !previous.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !buttons.Contains(buttonName) && previous.Contains(buttonName);
        public static Vector3 mousePosition => EngineHost.MousePosition;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }
}
