// Test helpers for the start: the launcher object as the first scene holds it, a loopback file server, field access.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Tests.Support
{
    public static class StartFixture
    {
        public static string[] Panels => Program.Panels;

        /// <summary>The ShellLauncher scene object as the start (stubs/Player) builds it.</summary>
        public static ShellLauncher BuildLauncher(string assetUrl, string appVersion) => Program.BuildLauncher(assetUrl, appVersion);

        public static void Set(object target, string name, object value) => Fields.Set(target, name, value);
        public static T Get<T>(object target, string name) => Fields.Get<T>(target, name);

        /// <summary>Names of the launcher's panels that are showing.</summary>
        public static List<string> ShownPanels(ShellLauncher launcher)
        {
            var shown = new List<string>();
            foreach (string name in Panels) if (Get<RectTransform>(launcher, name).gameObject.activeSelf) shown.Add(name);
            return shown;
        }

        static readonly Type InputManager = typeof(ShellLauncher).Assembly.GetType("CYBEVIK.CrossPlatformInput.CrossPlatformInputManager");
        public static object KeyboardListener { get => Get<object>(InputManager, "M_keyboardListener"); set => Set(InputManager, "M_keyboardListener", value); }

        /// <summary>Steps frames, sleeping a little before each check (threads do the downloads), until cond holds or the cap runs out.</summary>
        public static bool Run(Func<bool> cond, int maxFrames = 1500) => EngineHost.RunUntil(() => { Thread.Sleep(2); return cond(); }, maxFrames);

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }

    /// <summary>An asset server on 127.0.0.1: GET serves files of a folder, POST echoes the body; request paths are recorded.</summary>
    public sealed class LoopbackServer : IDisposable
    {
        readonly HttpListener m_listener = new HttpListener();
        public readonly string Url;
        public readonly List<string> Requests = new List<string>();

        public LoopbackServer(string folder, int port = 0)
        {
            Url = "http://127.0.0.1:" + (port == 0 ? StartFixture.FreePort() : port) + "/";
            m_listener.Prefixes.Add(Url);
            m_listener.Start();
            new Thread(() =>
            {
                while (m_listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = m_listener.GetContext(); } catch { return; }
                    string rel = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath.TrimStart('/'));
                    lock (Requests) Requests.Add(ctx.Request.HttpMethod + " " + rel);
                    string path = Path.Combine(folder, rel);
                    byte[] data = null;
                    if (ctx.Request.HttpMethod == "POST") { var ms = new MemoryStream(); ctx.Request.InputStream.CopyTo(ms); data = ms.ToArray(); }
                    else if (File.Exists(path)) data = File.ReadAllBytes(path);
                    if (data == null) ctx.Response.StatusCode = 404;
                    else { ctx.Response.ContentLength64 = data.Length; ctx.Response.OutputStream.Write(data, 0, data.Length); }
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { m_listener.Stop(); m_listener.Close(); }
    }
}
