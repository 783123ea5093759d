using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.Support
{
    /// <summary>
    /// Base of every test: a fresh engine (no objects, time at zero) and fresh player folders.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string Root;

        protected EngineTest()
        {
            EngineHost.Reset();
            Root = Path.Combine(Path.GetTempPath(), "racing-tests", Guid.NewGuid().ToString("N"));
            EngineHost.DataPath = Dir("Data");
            EngineHost.PersistentDataPath = Dir("persistent");
            EngineHost.StreamingAssetsPath = Dir("StreamingAssets");
            EngineHost.ResourcesPath = Dir("Resources");
            EngineHost.TemporaryCachePath = Dir("cache");
        }

        protected string Dir(string name)
        {
            string path = Path.Combine(Root, name);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Writes a file under the test's root folder and returns its full path.</summary>
        protected string WriteFile(string relPath, string text)
        {
            string path = Path.Combine(Root, relPath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public virtual void Dispose()
        {
            EngineHost.Reset();
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Field access as a prefab or the engine would write it: private, inherited or static fields;
    /// the target may be a Type for a static field.
    /// </summary>
    public static class Fields
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static FieldInfo Find(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, name);
        }

        public static void Set(object target, string name, object value) => Find(target, name).SetValue(target is Type ? null : target, value);
        public static T Get<T>(object target, string name) => (T)Find(target, name).GetValue(target is Type ? null : target);
    }
}
