// Stand-in for UnityEngine.GUI, GUISkin and GUIStyle (Unity engine): immediate-mode GUI draws nothing.
namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Color contentColor { get; set; } = new Color(1f, 1f, 1f, 1f);
        public static void Label(Rect position, string text) { }
    }

    public class GUISkin { public GUIStyle label { get; set; } = new GUIStyle(); }

    public class GUIStyle { public int fontSize { get; set; } }
}
