// Stand-in for Umeng.Analytics and Umeng.GA (Umeng analytics SDK): records nothing remote, only logs.
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        /// <summary>
        /// Ignores appKey and only logs; the Umeng SDK starts its reporting session here.
        /// </summary>
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("[Umeng] start, channel " + channelId);
        }
    }

    public class GA : Analytics
    {
        public static void StartLevel(string level) { Debug.Log("[Umeng] start level " + level); }
        public static void FinishLevel(string level) { Debug.Log("[Umeng] finish level " + level); }
        public static void FailLevel(string level) { Debug.Log("[Umeng] fail level " + level); }
        public static void ProfileSignIn(string userId, string provider) { Debug.Log("[Umeng] sign in via " + provider); }
    }
}
