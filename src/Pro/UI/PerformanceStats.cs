/*
 * Counts frames using unscaled time and writes an FPS figure to fpsText about once per second.
 * Restart reloads the active scene and restores normal time scale.
 */
using CYBEVIK.App;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Pro.UI
{
    public class PerformanceStats : MonoBehaviour
    {
        public Text fpsText;
        private float fpsUpdateTime;
        private int frames;

        private void Update () 
        {
            fpsUpdateTime = Mathf.Max(0, fpsUpdateTime - CYBEVIK_App.realDeltaTime);
            // The timer starts at 0, so the first frame shows "FPS: 1". The +1 counts the frame
            // that triggers the report.
            if (fpsUpdateTime == 0)
            {
                fpsText.text = "FPS: " + (frames + 1).ToString();
                fpsUpdateTime = 1;
                frames = 0;
            }
            else
            {
                frames ++;
            }
        }

        public void Restart()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            // Resets time scale in case the scene was reloaded while paused or slowed.
            Time.timeScale = 1;
        }
    }
}
