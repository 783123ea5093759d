using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CYBEVIK.App;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests.Support
{
    /// <summary>Base of the UI, audio and effects tests (t-ui): prefab-like nodes, blank assets, the app's frame time.</summary>
    public abstract class TUiTest : EngineTest
    {
        protected static GameObject Node(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name, components);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>A node holding T whose fields (and child nodes) setup fills in before Awake, as a prefab's are.</summary>
        protected static T Make<T>(string name, Transform parent = null, Action<T> setup = null, bool rect = false) where T : Component
        {
            var go = rect ? Node(name, parent, typeof(RectTransform)) : Node(name, parent);
            go.SetActive(false);
            T c = go.AddComponent<T>();
            setup?.Invoke(c);
            go.SetActive(true);
            return c;
        }

        /// <summary>Sets a (private, inherited or static) field; o may be a Type for a static one.</summary>
        protected static void Set(object o, string field, object value) => Fields.Set(o, field, value);

        /// <summary>A blank file under Resources loaded as T (a clip, sprite or animation clip named after the file).</summary>
        protected T Asset<T>(string path, string ext = ".asset") where T : UnityEngine.Object
        {
            WriteFile("Resources/" + path + ext, "");
            return Resources.Load<T>(path);
        }

        /// <summary>The app node (TopRoot) that keeps CYBEVIK_App's frame times, started up.</summary>
        protected static CYBEVIK_App App()
        {
            CYBEVIK_App.deltaTime = CYBEVIK_App.realDeltaTime = CYBEVIK_App.fixedDeltaTime = CYBEVIK_App.realtimeSinceStartup = 0;
            var app = Node("TopRoot", null).AddComponent<CYBEVIK_App>();
            Assert.True(EngineHost.RunUntil(() => app.IsAllInited, 10));
            return app;
        }

        protected static Image[] Images(Transform parent, int n, bool enabled) =>
            Enumerable.Range(0, n).Select(i => { var img = Node("img" + i, parent, typeof(RectTransform), typeof(Image)).GetComponent<Image>(); img.enabled = enabled; return img; }).ToArray();

        /// <summary>Index of the one enabled image among parent's children, -1 if none.</summary>
        protected static int Lit(Transform parent) => Array.FindIndex(parent.GetComponentsInChildren<Image>(true), i => i.enabled);

        /// <summary>A click as the event system sends it.</summary>
        protected static void Click(Button b) => b.OnPointerClick(new PointerEventData(EventSystem.current));

        /// <summary>A material's texture scale (xy) and offset (zw) for a property, as the renderer would read them.</summary>
        protected static Vector4 TexST(Material m, string property)
        {
            var table = (Dictionary<int, Vector4>)typeof(Material).GetField("m_texST", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m);
            return table.TryGetValue(Shader.PropertyToID(property), out var st) ? st : new Vector4(1, 1, 0, 0);
        }
    }
}
