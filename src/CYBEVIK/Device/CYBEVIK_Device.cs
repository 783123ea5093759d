/*
 * Plays a movie full screen through Unity's Handheld API; the two-argument overload forwards to
 * the three-argument one with a black background.
 */
using UnityEngine;

namespace CYBEVIK.Device
{
    public class CYBEVIK_Device
    {
        /// <summary>
        /// 播放视频【Demo版本可能无效】
        /// </summary>
        public static void PlayVideo(string fileName, MovieControlMode mode)
        {
            PlayVideo(fileName, mode, UnityEngine.Color.black);
        }
        /// <summary>
        /// 播放视频【Demo版本可能无效】
        /// </summary>
        public static void PlayVideo(string fileName, MovieControlMode mode, UnityEngine.Color bgColor)
        {
            // Only CancelOnInput maps to the matching Unity mode, and every other MovieControlMode
            // value falls through to Hidden.
            Handheld.PlayFullScreenMovie(fileName, bgColor, mode == MovieControlMode.CancelOnInput ? FullScreenMovieControlMode.CancelOnInput : FullScreenMovieControlMode.Hidden);
        }
    }

}
