// Stand-in for com.cybevik.iOS.UID (the device-ID plugin LuaTool calls).
namespace com.cybevik.iOS
{
    public static class UID
    {
        /// <summary>A device id: made once and kept in PlayerPrefs.</summary>
        public static string UDID()
        {
            string id = UnityEngine.PlayerPrefs.GetString("UID.UDID", "");
            if (id.Length == 0)
            {
                id = System.Guid.NewGuid().ToString("N");
                UnityEngine.PlayerPrefs.SetString("UID.UDID", id);
                UnityEngine.PlayerPrefs.Save();
            }
            return id;
        }
    }
}
