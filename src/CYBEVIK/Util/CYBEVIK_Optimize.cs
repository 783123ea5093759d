/*
 * Turns off vertical sync and caps the frame rate according to the app's optimize level.
 */
using CYBEVIK.App;
using CYBEVIK.Util.Debuger;
using UnityEngine;

namespace CYBEVIK.Util
{
    public class CYBEVIK_Optimize
    {
        public static void DoOptimize()
        {
            try
            {
                QualitySettings.vSyncCount = 0;
            }
            catch (System.Exception ex)
            {
                CYBEVIK_Debug.LogWarning("Exception:" + ex);
            }
            // Each level takes 4 fps off 56, so level 2 caps the frame rate at 48.
            Application.targetFrameRate = 56 - (int)App.CYBEVIK_App.Optimize_Level * 4;
        }
    }
}
