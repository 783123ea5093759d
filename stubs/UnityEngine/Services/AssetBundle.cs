// Stand-in for UnityEngine.AssetBundle (Unity engine): a plain bundle with no contents.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromMemory(byte[] binary) =>
            binary == null || binary.Length == 0 ? null : new AssetBundle();

        /// <summary>
        /// Always empty here; Unity reads assets from the bundle bytes.
        /// </summary>
        public bool Contains(string name) => false;
        public Object LoadAsset(string name) => null;
        public T LoadAsset<T>(string name) where T : Object => null;
        public T[] LoadAssetWithSubAssets<T>(string name) where T : Object => new T[0];
        public string[] GetAllAssetNames() => new string[0];
        public void Unload(bool unloadAllLoadedObjects) => DestroyImmediate(this);
    }
}
