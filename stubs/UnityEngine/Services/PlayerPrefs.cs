// Stand-in for UnityEngine.PlayerPrefs (Unity engine): kept in <persistentDataPath>/playerprefs.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly object sync = new object();
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        // Read on every call so a host or test that changes PersistentDataPath sees its own file.
        static Dictionary<string, string> Read() =>
            File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        public static bool HasKey(string key) { lock (sync) return Read().ContainsKey(key); }

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) { lock (sync) return Read().TryGetValue(key, out var v) ? v : defaultValue; }

        public static void SetString(string key, string value)
        {
            lock (sync)
            {
                var prefs = Read();
                prefs[key] = value ?? "";
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
            }
        }

        // Every Set is written to the file at once, so there is nothing left to save.
        public static void Save() { }
    }
}
