/*
 * Downloads a URL on a background thread with HttpWebRequest and keeps the whole body in memory
 * for the caller to poll. startConnect starts a new thread unless a download is still running.
 * connectProcess reads the response into m_data and sets status and error, then marks the download
 * done and clears IsStarted. Callers wait for isDone, then read bytes, status and error.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;

using CYBEVIK.Util.Debuger;

namespace CYBEVIK.IO
{
    public class CYBEVIK_HttpFileReader
    {
        private string m_url;
        private string m_error;
        private WebStatus m_status = WebStatus.Idle;
        private bool m_isStarted = false;
        private bool m_isDown = false;
        private Thread m_connectThread;
        private byte[] m_data;
        /// <summary>
        /// Seconds; converted to milliseconds and applied only to reads from the response stream.
        /// </summary>
        private float m_timeOut = 10;

        //读取缓存
        private byte[] m_cache = new byte[1048576];

        public CYBEVIK_HttpFileReader(string url = null)
        {
            m_url = url;
            // The constructor starts downloading immediately when a url is given.
            if (url != null)
                startConnect(null);
        }
        /// <summary>
        /// 超时时限，单位为秒
        /// </summary>
        public float TimeOut
        {
            get { return m_timeOut; }
            set { m_timeOut = value; }
        }
        /// <summary>
        /// 是否已经开始了资源的读取
        /// </summary>
        public bool IsStarted
        {
            get { return m_isStarted; }
        }
        /// <summary>
        /// 是否已经读取完毕
        /// </summary>
        public bool isDone
        {
            // Set by the worker thread when it finishes, whether it succeeded or failed.
            get { return m_isDown; }
        }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string error
        {
            get
            {
                return m_error;
            }
        }
        /// <summary>
        /// 读取状态
        /// </summary>
        public WebStatus status
        {
            get
            {
                return m_status;
            }
        }
        /// <summary>
        /// 文件内容数据
        /// </summary>
        public byte[] bytes
        {
            get { return m_data; }
        }
        /// <summary>
        /// 废弃所有资源
        /// </summary>
        public void Dispose()
        {
            // Only drops the data reference and leaves a running thread alone.
            m_data = null;
        }
        public void startConnect(string url = null)
        {
            // While a download is in progress, a second call only logs a warning.
            if (m_isStarted && !m_isDown)
            {
                CYBEVIK_Debug.LogWarning("last process is not finished.");
                return;
            }
            // The status is Connecting before the thread starts, so polling right after this call
            // never sees the previous result.
            m_status = WebStatus.Connecting;
            m_isStarted = true;
            m_isDown = false;
            // A null url keeps the one stored earlier.
            if (url != null)
                m_url = url;
            m_data = null;
            m_connectThread = new Thread(connectProcess);
            // Highest priority applies to the download thread.
            m_connectThread.Priority = System.Threading.ThreadPriority.Highest;
            m_connectThread.Start();
        }
        private void connectProcess()
        {
            HttpWebRequest webReg = null;
            HttpWebResponse webRes = null;
            Stream stream = null;
            BinaryReader br = null;
            MemoryStream ms = null;
            try
            {
                webReg = WebRequest.Create(m_url) as HttpWebRequest;
                webRes = webReg.GetResponse() as HttpWebResponse;
                stream = webRes.GetResponseStream();
                // Example: the default 10 seconds becomes 10000 ms.
                int _timeout = (int)(m_timeOut * 1000);
                if (stream.CanTimeout && stream.ReadTimeout != _timeout)
                {
                    stream.ReadTimeout = _timeout;
                }
                br = new BinaryReader(stream);
                ms = new MemoryStream();
                int count = 0;
                // Reads chunks of up to 1 MiB until Read returns 0 at the end of the stream.
                while ((count = br.Read(m_cache, 0, m_cache.Length)) > 0)
                {
                    ms.Write(m_cache, 0, count);
                }
                // Success is set only after the whole body has been read.
                m_data = ms.ToArray();
                m_status = WebStatus.Success;
            }
            catch (WebException webException)
            {
                // Relies on WebStatus matching WebExceptionStatus values one to one; .NET reports a
                // refused connection as UnknownError where Unity's Mono reported ConnectFailure.
                m_status = (webException.InnerException as System.Net.Http.HttpRequestException)?.HttpRequestError == System.Net.Http.HttpRequestError.ConnectionError ? WebStatus.ConnectFailure : (WebStatus)webException.Status;
                // The message is kept so the caller can log it alongside the mapped status.
                m_error = webException.Message;
            }
            catch (Exception ex)
            {
                // Any other exception becomes UnknownError; for example, WebRequest.Create throws
                // for a null url, which happens when no url was ever supplied.
                m_status = WebStatus.UnknownError;
                m_error = ex.Message;
            }
            finally
            {
                // Resources are closed in the reverse of the order they were opened.
                if (ms != null)
                {
                    ms.Close();
                    ms = null;
                }
                if (br != null)
                {
                    br.Close();
                    br = null;
                }
                if (stream != null)
                {
                    stream.Close();
                    stream = null;
                }
                if (webRes != null)
                {
                    webRes.Close();
                    webRes = null;
                }
                if (webReg != null)
                {
                    // Abort on a finished request releases its connection resources.
                    webReg.Abort();
                    webReg = null;
                }
            }
            // Done is written after data and status, so a caller seeing isDone reads final values.
            this.m_isDown = true;
            // IsStarted returns to false, which lets startConnect run again.
            this.m_isStarted = false;
        }
    }
}
