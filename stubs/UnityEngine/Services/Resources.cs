// Stand-in for UnityEngine.Resources (Unity engine): assets from the host's Resources folder, or registered in memory
// (registered paths match regardless of case, as Unity's Resources paths do).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] TextExt = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        static readonly string[] ImageExt = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".tif", ".tiff", ".exr", ".gif" };
        static readonly string[] AudioExt = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };
        internal static readonly List<KeyValuePair<string, Object>> registered = new List<KeyValuePair<string, Object>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string Root => EngineHost.ResourcesPath ?? Path.Combine(Application.dataPath, "Resources");
        static string Norm(string path) => (path ?? "").Replace('\\', '/').Trim('/');

        public static T Load<T>(string path) where T : Object => Load(Norm(path), typeof(T)) as T;

        public static T[] LoadAll<T>(string path) where T : Object
        {
            path = Norm(path);
            var names = registered.Where(r => r.Key == path || path == "" || r.Key.StartsWith(path + "/")).Select(r => r.Key).ToList();
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
                names.AddRange(Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta"))
                    .Select(f => Norm(Path.Combine(Path.GetRelativePath(Root, Path.GetDirectoryName(f)), Path.GetFileNameWithoutExtension(f))).TrimStart('.', '/')));
            else names.Add(path);
            return names.Distinct().Select(n => Load(n, typeof(T)) as T).Where(a => a != null).Distinct().ToArray();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var key in loaded.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToList()) loaded.Remove(key);
        }

        // Nothing here knows which assets are still referenced, so loaded assets stay (as Unity keeps referenced ones).
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        static Object Load(string path, Type type)
        {
            foreach (var r in registered)
                if (string.Equals(r.Key, path, StringComparison.OrdinalIgnoreCase) && type.IsInstanceOfType(r.Value) && r.Value != null) return r.Value;
            if (typeof(Component).IsAssignableFrom(type))
            {
                var go = Load(path, typeof(GameObject)) as GameObject;
                return go == null ? null : go.GetComponent(type);
            }
            string key = Root + "|" + type.FullName + "|" + path;
            if (loaded.TryGetValue(key, out var cached) && cached != null) return cached;
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? ""), stem = Path.GetFileName(path);
            if (stem == "" || !Directory.Exists(dir)) return null;
            foreach (var file in Directory.GetFiles(dir, stem + ".*").OrderBy(f => f, StringComparer.Ordinal))
                if (Path.GetFileNameWithoutExtension(file) == stem && Make(file, stem, type) is Object asset)
                    return loaded[key] = asset;
            return null;
        }

        // Text files become TextAssets, .prefab a new inactive template GameObject, any other file a blank asset of the kind asked for.
        static Object Make(string file, string name, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            Type natural = ext == ".prefab" ? typeof(GameObject) : TextExt.Contains(ext) ? typeof(TextAsset) : ImageExt.Contains(ext) ? typeof(Texture2D)
                : AudioExt.Contains(ext) ? typeof(AudioClip) : ext == ".mat" ? typeof(Material) : null;
            Type kind = natural != null && type.IsAssignableFrom(natural) ? natural
                : natural == typeof(GameObject) || natural == typeof(TextAsset) || type.IsAbstract || type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset) ? null : type;
            // A prefab becomes an empty, inactive GameObject named after the file, while Unity
            // gives the prefab with its children and components.
            if (kind == typeof(GameObject)) { var go = new GameObject(name); go.SetActive(false); return go; }
            if (kind == typeof(TextAsset)) return new TextAsset(File.ReadAllBytes(file)) { name = name };
            // Image and audio files yield blank assets with none of the file's pixels or samples,
            // unlike Unity, which loads the file's content.
            return kind == null ? null : Blank(kind, name);
        }

        // A blank asset: made with its simplest constructor, default arguments.
        internal static Object Blank(Type type, string name)
        {
            try
            {
                var ctor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(c => c.GetParameters().Length).First();
                var asset = (Object)ctor.Invoke(ctor.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
                asset.name = name;
                return asset;
            }
            catch (Exception) { return null; }
        }
    }
}
