/*
 * Caches Unity assets of type T by name. The dictionary is static, so every instance of the same
 * closed type shares one cache, and Clear on any of them empties it for all. Add replaces an
 * existing entry with the same name, and Get returns null for an unknown name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CYBEVIK.Util;
using CYBEVIK.Struct.Base;

namespace CYBEVIK.Struct.Pool
{
    public class CYBEVIK_UnityPool<T> where T : UnityEngine.Object
    {
        private static Dictionary<string, T> AssetsCache = new Dictionary<string, T>();

        public void Clear()
        {
            AssetsCache.Clear();
        }

        public void Add(string name, T asset)
        {
            if (AssetsCache.ContainsKey(name))
            {
                AssetsCache[name] = asset;
            }
            else
            {
                AssetsCache.Add(name, asset);
            }
        }

        public T Get(string name)
        {
            T asset = null;
            if (AssetsCache.ContainsKey(name))
            {
                asset = AssetsCache[name] as T;
            }
            return asset;
        }

    }
}
