/*
 * Sends HTTP GET or POST requests with Unity's WWW class. Each request runs as a coroutine on
 * CYBEVIK_AssetManager.Inst and passes the error string and response bytes to the callback. The
 * connect methods return at once.
 */
using System;
using UnityEngine;
using CYBEVIK.Asset;
using CYBEVIK.Util.Debuger;
using System.Collections.Generic;

namespace CYBEVIK.IO
{
    /// <summary>
    /// HTTP工具
    /// </summary>
    public class CYBEVIK_Http
    {
        /// <summary>
        /// Http Post 方式
        /// </summary>
        /// <param name="url"></param>
        /// <param name="key_value">需要上传的键值对</param>
        /// <param name="callBack">回调信息</param>
        public void connect_post(string url, Dictionary<string, string> key_value, Action<string /*错误信息*/, byte[] /*返回信息*/> callBack)
        {
            // The coroutine runs on the manager's object, so disabling or destroying that object
            // stops the request before the callback runs.
            CYBEVIK_AssetManager.Inst.StartCoroutine(POST(url, key_value, callBack));
        }
        private System.Collections.IEnumerator POST(string url, Dictionary<string, string> key_value, Action<string, byte[]> callBack)
        {
            WWWForm form = new WWWForm();
            // A null dictionary makes this foreach throw inside the coroutine, and the callback is
            // then never called.
            foreach (KeyValuePair<string, string> post_arg in key_value)
            {
                form.AddField(post_arg.Key, post_arg.Value);
            }
            WWW www = new WWW(url, form);
            // Yielding a WWW resumes only when it is done; the loop below repeats the wait if it
            // is not.
            yield return www;
            while (!www.isDone)
            {
                yield return www;
            }
            if (callBack != null)
            {
                // Both values go to the callback, with error null on success; the callback runs
                // before Dispose.
                callBack(www.error, www.bytes);
            }
            www.Dispose();
        }
        /// <summary>
        /// Http GET方式
        /// </summary>
        /// <param name="url"></param>
        /// <param name="callBack">回调信息</param>
        public void connect_get(string url, Action<string /*错误信息*/, byte[] /*返回信息*/> callBack)
        {
            // Same coroutine host as connect_post, with the same lifetime.
            CYBEVIK_AssetManager.Inst.StartCoroutine(GET(url, callBack));
        }
        private System.Collections.IEnumerator GET(string url, Action<string, byte[]> callBack)
        {
            WWW www = new WWW(url);
            yield return www;
            while (!www.isDone)
            {
                yield return www;
            }
            if (callBack != null)
            {
                // The callback is optional; without one, the response is discarded.
                callBack(www.error, www.bytes);
            }
            www.Dispose();
        }
    }

}
