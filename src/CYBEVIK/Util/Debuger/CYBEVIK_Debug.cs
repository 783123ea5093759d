/*
 * Static logging and diagnostics helpers. Each Log, LogWarning and LogError overload forwards to
 * CYBEVIK_LogServer with the matching severity, formatting first with string.Format when a format
 * string is given. The class also keeps a frames-per-second count that must be fed by calling
 * UpdatePerFrame once per frame. It provides memory readouts in kilobytes and keeps a static list
 * of reported errors.
 */
namespace CYBEVIK.Util.Debuger
{
    using System;

    using CYBEVIK.IO;

    using UnityEngine;

    using Debug = UnityEngine.Debug;
    using System.Collections.Generic;

    public class CYBEVIK_Debug
    {


        #region Fields

        //计算帧数
        private static float m_time = 0f;
        private static int m_frameCount = 0;
        private static int m_FPS = 0;
        #endregion


        #region Public Methods and Operators

        /// <summary>
        /// The format's placeholders must fit the arguments given: a {3} here makes string.Format
        /// throw a FormatException before anything is logged.
        /// </summary>
        public static void Log(string format, object msg1, object msg2, object msg3)
        {
            string temp = string.Format(format, msg1, msg2, msg3);
            CYBEVIK_LogServer.Log(temp, WarnTpe.Infor);
        }
        public static void Log(string format, object msg1, object msg2)
        {
            string temp = string.Format(format, msg1, msg2);

            CYBEVIK_LogServer.Log(temp, WarnTpe.Infor);
        }

        public static void Log(string format, object msg)
        {
            string temp = string.Format(format, msg);

            CYBEVIK_LogServer.Log(temp, WarnTpe.Infor);
        }

        /// <summary>
        /// The message is passed on unformatted, so any braces in it are kept as written.
        /// </summary>
        public static void Log(object msg)
        {
            CYBEVIK_LogServer.Log(msg, WarnTpe.Infor);
        }

        public static void LogWarning(string format, object msg1, object msg2, object msg3)
        {
            string temp = string.Format(format, msg1, msg2, msg3);

            CYBEVIK_LogServer.Log(temp, WarnTpe.Warning);
        }
        public static void LogWarning(string format, object msg1, object msg2)
        {
            string temp = string.Format(format, msg1, msg2);

            CYBEVIK_LogServer.Log(temp, WarnTpe.Warning);
        }

        public static void LogWarning(string format, object msg)
        {
            string temp = string.Format(format, msg);

            CYBEVIK_LogServer.Log(temp, WarnTpe.Warning);
        }

        public static void LogWarning(object msg)
        {
            CYBEVIK_LogServer.Log(msg, WarnTpe.Warning);
        }

        public static void LogError(string format, object msg1, object msg2, object msg3)
        {
            string temp = string.Format(format, msg1, msg2, msg3);

            CYBEVIK_LogServer.Log(temp, WarnTpe.Error);
        }
        public static void LogError(string format, object msg1, object msg2)
        {
            string temp = string.Format(format, msg1, msg2);

            CYBEVIK_LogServer.Log(temp, WarnTpe.Error);
        }
        public static void LogError(string format, object msg)
        {
            string temp = string.Format(format, msg);

            CYBEVIK_LogServer.Log(temp, WarnTpe.Error);
        }

        public static void LogError(object msg)
        {
            CYBEVIK_LogServer.Log(msg, WarnTpe.Error);
        }
        public static int CurrentFPS
        {
            get
            {
                return m_FPS;
            }
        }

        /// <summary>
        /// Counts frames in each second of accumulated frame time. The frame that passes one second
        /// counts too, and a backlog of more than two seconds is dropped so one long pause
        /// gives no run of stale readings.
        /// </summary>
        public static void UpdatePerFrame()
        {
            m_time += CYBEVIK.App.CYBEVIK_App.deltaTime;

            if (m_time > 1.0f)
            {
                m_time -= 1.0f;
                // For example, 59 earlier frames plus this one report 60.
                m_FPS = m_frameCount + 1;
                m_frameCount = 0;
                // For example, a 2.5 s hitch leaves 1.5 after the subtraction; that is more than
                // 1, so the timer restarts at 0.
                if (m_time > 1.0f)
                {
                    //如果m_time太大，将以前堆积的累积掉
                    m_time = 0.0f;
                }
            }
            else
            {
                m_frameCount++;
            }
        }

        public static float GetUsedMem_Mono()
        {
            // Passing false reads the total without forcing a collection first; bytes are divided
            // by 1024 to give kilobytes.
            double m = System.GC.GetTotalMemory(false);
            return (float)(m / 1024.0);
        }

        public static float GetFullMem_Mono()
        {
            // The reserved Mono heap size in kilobytes, as opposed to the used amount above.
            double m = UnityEngine.Profiler.GetMonoHeapSize();
            return (float)(m / 1024.0);
        }

        public static float GetUsedMem_Unity()
        {
            // The used heap size reported by the Unity profiler, in kilobytes.
            double m = UnityEngine.Profiler.usedHeapSize;
            return (float)(m / 1024.0);
        }
        #endregion

        #region Low level Debug

        /// <summary>
        /// Entries are only ever added in this class; nothing here removes them.
        /// </summary>
        protected static List<string> M_Errors = new List<string>();
        /// <summary>
        /// 报告错误的基类方法
        /// </summary>
        /// <param name="error"></param>
        public static void ReportError(string error)
        {
            M_Errors.Add(error);
        }
        /// <summary>
        /// Returns the stored list itself, so any change a caller makes to it changes the stored
        /// errors.
        /// </summary>
        public static List<string> GetErrors()
        {
            return M_Errors;
        }

        #endregion Low level Debug
    }
}
