// Stand-in for UnityEngine.WWW, WWWForm and ThreadPriority (Unity engine): real HTTP to loopback hosts, file reads for file:// and plain paths.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum ThreadPriority { Normal = 2, High = 4 }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        byte[] data;
        string fault;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                var uri = new Uri(url);
                // Nothing here leaves the machine: only loopback hosts are contacted.
                if (!uri.IsLoopback) { Finish(null, "stand-in WWW reaches loopback hosts only, not " + uri.Host); return; }
                Task.Run(async () =>
                {
                    try
                    {
                        var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, uri);
                        if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
                        using (var response = await http.SendAsync(request, cancel.Token))
                        {
                            var body = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                            Finish(body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                        }
                    }
                    catch (Exception e) { Finish(null, e.Message); }
                });
                return;
            }
            // Local files are read at once, so the request is already done when the caller first looks.
            try { Finish(File.ReadAllBytes(url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url), null); }
            catch (Exception e) { Finish(null, e.Message); }
        }

        void Finish(byte[] body, string error)
        {
            data = body;
            fault = error;
            done = true;
        }

        public bool isDone => done;
        public override bool keepWaiting => !done;
        public string error => done ? fault : null;
        public byte[] bytes => done ? data : null;
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        public int bytesDownloaded => bytes?.Length ?? 0;
        public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;
        // Images and audio are not decoded: a blank 8x8 texture (Unity's size for undecodable data) and a blank clip.
        public Texture2D texture => new Texture2D(8, 8);
        public AudioClip audioClip => (AudioClip)Resources.Blank(typeof(AudioClip), "");

        public void Dispose() => cancel.Cancel();
    }
}
