// Stand-in for UIFrame.UITool.Tools (the UI framework's helpers): the data folder RotateControl loads from.
namespace UIFrame.UITool
{
    public static class Tools
    {
        /// <summary>The writable data folder, with a trailing '/'.</summary>
        public static string DataPath
        {
            get { return UnityEngine.Application.persistentDataPath + "/"; }
        }
    }
}
