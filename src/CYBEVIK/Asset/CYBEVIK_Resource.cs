/*
 * Loads Unity assets and clones prefabs, from Resources or through the asset manager, and keeps
 * two static pools: loaded assets keyed by name, and template GameObjects kept under a hidden
 * inactive root. LoadComponent and LoadGameObject all lead into LoadGameObject_Internal. It takes
 * a pooled template or loads the prefab through loadAsset, which checks the asset pool first. It
 * then clones the result, runs and disposes CYBEVIK_FirstIniter components, and restores the
 * original active state. Path helpers normalize separators and derive Resources paths, bundle
 * names and detail-file names, while type checks split project scripts from engine and third-party
 * ones so they can be collected or stripped. ClearCachedResources empties both pools, and LogError
 * keeps a static message, throwing as it does, until ClearError.
 */
#define T_C_USE_IO

using CYBEVIK.IO;
using CYBEVIK.Struct.Base;
using CYBEVIK.Struct.Pool;
using CYBEVIK.Util.Debuger;

using UnityEngine;

using System;
using System.Collections.Generic;
using System.IO;
using CYBEVIK.Asset.reflactor;

namespace CYBEVIK.Asset
{
    using Object = UnityEngine.Object;

    /// <summary>
    /// Chooses the loading backend in loadAsset and loadBinaryData: Auto and Res both go through
    /// Unity's Resources folder, and ABP goes through CYBEVIK_AssetManager for assets and
    /// CYBEVIK_IOUtil.ReadFromABC for raw bytes.
    /// </summary>
    public enum ResourceMode
    {
        Auto,
        Res,
        ABP,
    }
    public class CYBEVIK_Resource
    {
        #region 版本控制

        public const int ReourceFormatVersion_1000 = 1000;
        public const int ReourceFormatVersion = ReourceFormatVersion_1000;
        #endregion

        /// <summary>
        /// Keyed by asset name alone. loadAsset uses it whatever CacheOn says and adds every
        /// successful load, so an asset stays referenced until ClearCachedResources.
        /// </summary>
        private static CYBEVIK_UnityPool<Object> AssetsCache = new CYBEVIK_UnityPool<Object>();
        /// <summary>
        /// Templates keyed by asset name, used only while CacheOn is true. Each template is a
        /// private copy parented under GameObjectCacheRoot and is itself cloned for every request,
        /// so callers never receive the template object.
        /// </summary>
        private static CYBEVIK_UnityPool<GameObject> GameObjectCache = new CYBEVIK_UnityPool<GameObject>();
        /// <summary>
        /// Created lazily by GameObjectCacheRoot and reset to null by ClearCachedResources.
        /// </summary>
        private static Transform M_GameObjectCacheRoot = null;

        private static bool M_CacheOn = true;

        /// <summary>
        /// Clones the prefab through LoadGameObject and returns the first T on the clone or its
        /// active children. Unity's GetComponentInChildren skips inactive ones. Returns null when
        /// the load fails or no T is found.
        /// </summary>
        public static T LoadComponent<T>(string assetName, Transform parent, ResourceMode mode, string newName, Vector3 pos, Quaternion qut) where T : MonoBehaviour
        {
            GameObject asset = LoadGameObject(assetName, parent, mode, newName, pos, qut);
            T coponent = null;
            if (asset != null)
            {
                coponent = asset.GetComponentInChildren<T>();
            }
            return coponent;
        }


        public static T LoadComponent<T>(string assetName) where T : MonoBehaviour
        {
            return LoadComponent<T>(assetName, null, ResourceMode.Auto, null, Vector3.zero, default(Quaternion));
        }

        public static T LoadComponent<T>(string assetName, Transform parent) where T : MonoBehaviour
        {
            return LoadComponent<T>(assetName, parent, ResourceMode.Auto, null, Vector3.zero, default(Quaternion));
        }

        private static GameObject LoadGameObject_Internal(string assetName, Transform parent, ResourceMode mode, string newName, Vector3 pos, Quaternion qut)
        {
            GameObject asset = null;
            GameObject cloned = null;
            bool isActive = false;
            // With caching on, a template from an earlier load of the same name is reused and no
            // asset load happens.
            if (CacheOn)
            {
                asset = GameObjectCache.Get(assetName);
            }
            if (asset == null)
            {
                if (assetName != null)
                {
                    // Goes through loadAsset with its default Auto mode, so on repeat loads the
                    // source prefab comes from the asset pool.
                    GameObject sourec = loadAsset<GameObject>(assetName);
                    if (sourec != null)
                    {
                        // The source's own active flag is remembered and restored after cloning.
                        // The shared prefab ends as it started, while the clone is made from an
                        // inactive original.
                        isActive = sourec.activeSelf;
                        sourec.SetActive(false);

                        cloned = CYBEVIK_NodeUtil.CloneGameObject(sourec, pos, qut, newName);

                        if (isActive)
                        {
                            sourec.SetActive(true);
                        }
                        if (CacheOn)
                        {
                            // The clone is deactivated before the template copy is made. Once
                            // parented under the cache root, the template's flag is set back to
                            // the prefab's, but it stays inactive in the hierarchy because the
                            // root is inactive.
                            cloned.SetActive(false);
                            asset = CYBEVIK_NodeUtil.CloneGameObject(cloned, pos, qut, newName);
                            asset.transform.SetParent(GameObjectCacheRoot);
                            GameObjectCache.Add(assetName, asset);
                            if (isActive)
                            {
                                asset.SetActive(true);
                            }
                        }
                    }
                }
            }
            else
            {
                // Same pattern on the template: deactivate, clone, restore its previous flag.
                // isActive then carries the template's flag to the activation at the end.
                isActive = asset.activeSelf;
                asset.SetActive(false);
                cloned = CYBEVIK_NodeUtil.CloneGameObject(asset, pos, qut, newName);
                asset.SetActive(isActive);
            }

            if (cloned != null)
            {
                
                if (parent != null)
                {
                    cloned.transform.SetParent(parent);
                }

                // Only the root's initers are found: the root is always searched, its children are inactive here and skipped.
                CYBEVIK_FirstIniter[] initers = cloned.GetComponentsInChildren<CYBEVIK_FirstIniter>();

                // Each initer runs doFistInit and then dispose, in the order
                // GetComponentsInChildren returns them, before the clone is activated.
                for (int i = 0; i < initers.Length; i++)
                {
                    CYBEVIK_FirstIniter initer = initers[i];
                    initer.doFistInit();
                    initer.dispose();
                }
                // Activation comes after initialisation. An asset whose source or template was
                // inactive is returned still inactive.
                if (isActive)
                {
                    cloned.SetActive(true);
                }
            }
            else
            {
                // Reached when nothing could be loaded for the name; the caller gets null.
                CYBEVIK_Debug.LogError("can't Load Asset: " + assetName);
            }
            return cloned;
        }


        public static GameObject LoadGameObject(string assetName, Transform parent, ResourceMode mode, string newName, Vector3 pos, Quaternion qut)
        {
            GameObject asset = LoadGameObject_Internal(assetName, parent, mode, newName, pos, qut);
            return asset;
        }


        public static GameObject LoadGameObject(string assetName)
        {
            return LoadGameObject(assetName, null, ResourceMode.Auto, null, Vector3.zero, default(Quaternion));
        }

        public static GameObject LoadGameObject(string assetName, Transform parent)
        {
            return LoadGameObject(assetName, parent, ResourceMode.Auto, null, Vector3.zero, default(Quaternion));
        }


        /// <summary>
        /// Because the pool key ignores T, an entry of another type makes the cast yield null. The
        /// asset is then loaded again as T and added under the same name.
        /// </summary>
        public static T loadAsset<T>(string assetName, ResourceMode mode) where T : Object
        {
            T asset = AssetsCache.Get(assetName) as T;

            if (asset != null)
            {
                return asset;
            }

            // Null or empty names skip loading.
            if (assetName != null && assetName.Length > 0)
            {
                // Auto takes the same Resources path as Res.
                if (mode == ResourceMode.Auto)
                {
                    asset = CYBEVIK_Resource.LoadAsset_Res<T>(assetName);
                }
                else if (mode == ResourceMode.Res)
                {
                    asset = CYBEVIK_Resource.LoadAsset_Res<T>(assetName);
                }
                else if (mode == ResourceMode.ABP)
                {
                    asset = CYBEVIK_Resource.LoadAsset_ABP<T>(assetName);
                }
            }
            // Only successful loads are pooled, so a missing asset is looked up again on every
            // call.
            if (asset != null)
            {
                AssetsCache.Add(assetName, asset);
            }
            return asset;
        }
        public static T loadAsset<T>(string assetName) where T : Object
        {
            return loadAsset<T>(assetName, ResourceMode.Auto);
        }

        /// <summary>
        /// Reads raw bytes without touching either pool. Auto and Res load a TextAsset through
        /// Resources and return its bytes, and ABP reads through CYBEVIK_IOUtil.ReadFromABC. Null
        /// or empty paths and missing assets give null.
        /// </summary>
        public static byte[] loadBinaryData(string assetPath, ResourceMode mode)
        {
            TextAsset asset = null;
            byte[] data = null;
            if (assetPath != null && assetPath.Length > 0)
            {
                if (mode == ResourceMode.Auto)
                {
                    asset = CYBEVIK_Resource.LoadAsset_Res<TextAsset>(assetPath);

                    if (asset != null)
                    {
                        data = asset.bytes;
                    }
                }
                else if (mode == ResourceMode.Res)
                {
                    asset = CYBEVIK_Resource.LoadAsset_Res<TextAsset>(assetPath);
                    if (asset != null)
                    {
                        data = asset.bytes;
                    }
                }
                else if (mode == ResourceMode.ABP)
                {
                    data = CYBEVIK_IOUtil.ReadFromABC(assetPath);
                }


            }
            return data;
        }

        public static byte[] loadBinaryData(string assetPath)
        {
            return loadBinaryData(assetPath, ResourceMode.Auto);
        }



        /// <summary>
        /// Hands the path to the asset manager singleton, with true as the second argument.
        /// </summary>
        private static T LoadAsset_ABP<T>(string assetPath) where T : Object
        {
            T asset = default(T);

            asset = CYBEVIK_AssetManager.Inst.loadAsset<T>(assetPath, true);
            return asset;
        }

        /// <summary>
        /// Accepts two path forms. "dir/file&amp;sub" loads every T under "dir/file" with
        /// Resources.LoadAll and returns the first whose name equals "sub" exactly, or null. For
        /// example, "UI/Atlas&amp;icon" finds the sub-asset "icon" in "UI/Atlas". A path without
        /// "&amp;" is reduced to its Resources-relative form and loaded with Resources.Load.
        /// </summary>
        private static T LoadAsset_Res<T>(string assetPath) where T : UnityEngine.Object
        {
            assetPath = getStdAssetPath(assetPath);

            string assetName = null;

            // Splits at the first "&". The part before it only has its separators normalized, so
            // it must already be relative to a Resources folder and carry no extension.
            if (assetPath.Contains("&"))
            {
                int split = assetPath.IndexOf("&");
                assetName = assetPath.Substring(split + 1);
                assetPath = assetPath.Substring(0, split);
            }

            T asset = default(T);

            if (assetName != null)
            {
                T[] assets = Resources.LoadAll<T>(assetPath);

                foreach (T obj in assets)
                {
                    if (obj.name.Equals(assetName))
                    {
                        asset = obj;
                        break;
                    }
                }
            }
            else
            {
                // For example, "Assets/Resources/UI/Panel.prefab" becomes "UI/Panel".
                assetPath = getStdResourcesPath(assetPath);
                asset = Resources.Load<T>(assetPath);
            }

            return asset;
        }

        /// <summary>
        /// Normalizes the path and reads through CYBEVIK_IOUtil.ReadFromStreamingAssets; neither
        /// pool is used.
        /// </summary>
        public static T LoadAsset_SA<T>(string assetPath) where T : UnityEngine.Object
        {
            assetPath = getStdAssetPath(assetPath);
            T asset = CYBEVIK_IOUtil.ReadFromStreamingAssets<T>(assetPath);
            return asset;
        }

        /// <summary>
        /// Clones source only when it is a scene root with no parent. The copy goes under _parent
        /// at local zero position and identity rotation, and the T on the copy is returned. A
        /// parented or null source is returned as is.
        /// </summary>
        public static T Instantiate<T>(Transform _parent, T source) where T : MonoBehaviour
        {
            if (source != null && source.transform.parent == null)
            {
                GameObject cloned = Object.Instantiate(source.gameObject);
                Transform _clonedParent = cloned.transform;
                _clonedParent.SetParent(_parent);
                _clonedParent.localPosition = Vector3.zero;
                _clonedParent.localRotation = Quaternion.identity;

                source = _clonedParent.GetComponent<T>();

            }
            return source;
        }
        /// <summary>
        /// Turns the template pool on or off; the asset pool in loadAsset is used either way.
        /// Turning it off leaves already pooled templates in place.
        /// </summary>
        public static bool CacheOn
        {
            get
            {
                return M_CacheOn;
            }
            set
            {
                M_CacheOn = value;
            }
        }

        /// <summary>
        /// Created inactive, so templates parented here stay inactive in the hierarchy whatever
        /// their own flag. It is rebuilt on the next access after ClearCachedResources destroys it.
        /// </summary>
        public static Transform GameObjectCacheRoot
        {
            get
            {
                if (M_GameObjectCacheRoot == null)
                {
                    GameObject go = new GameObject("_GameObjectCacheRoot_");
                    go.SetActive(false);

                    M_GameObjectCacheRoot = go.transform;

                }
                return M_GameObjectCacheRoot;
            }
        }

        /// <summary>
        /// Both pools are emptied and the root is destroyed, taking every pooled template with it,
        /// before Resources.UnloadUnusedAssets runs. That way the pools no longer reference the
        /// assets it may unload.
        /// </summary>
        public static void ClearCachedResources()
        {
            AssetsCache.Clear();
            GameObjectCache.Clear();
            if (M_GameObjectCacheRoot != null)
            {
                GameObject.DestroyImmediate(M_GameObjectCacheRoot.gameObject);
                M_GameObjectCacheRoot = null;
            }
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Rebuilds the path with forward slashes in its directory part. For example, on Windows
        /// "UI\Icons\a.png" becomes "UI/Icons/a.png". A bare file name comes back unchanged.
        /// </summary>
        public static string getStdAssetPath(string assetPath)
        {
            string directoryName = Path.GetDirectoryName(assetPath);
            if (directoryName != string.Empty)
            {
                directoryName = directoryName.Replace(@"\", "/");
                assetPath = directoryName + "/" + Path.GetFileName(assetPath);
            }
            return assetPath;
        }


        public static string getStdResourcesPath(string assetPath)
        {
            assetPath = getStdAssetPath(assetPath);
            // The last "Resources/" marker wins, and 10 is its length, so everything up to and
            // including it is dropped.
            int pos = assetPath.LastIndexOf("Resources/");

            if (pos >= 0)
            {
                assetPath = assetPath.Substring(pos + 10);
            }
            // Cuts at the first dot, not the last, so "UI/icon.big.png" yields "UI/icon". A dot in
            // a directory name also truncates there.
            pos = assetPath.IndexOf(".");
            if (pos >= 0)
            {
                assetPath = assetPath.Substring(0, pos);
            }
            return assetPath;
        }

        /// <summary>
        /// Null gives null. .dll, .zip and .7z files and names already ending in ".abp" (any case)
        /// are kept, and a bare name with no separator or dot gets ".abp" appended. Any other path
        /// is named after its directory, lowercased with separators turned into "_":
        /// "UI/Icons/a.png" becomes "ui_icons.abp", while "a.png" has no directory and gets just
        /// ".abp".
        /// </summary>
        public static string getBundleName(string assetPath)
        {
            if (assetPath == null)
            {

                return null;
            }

            string bundleName;

            if (isCommonFile(assetPath))
            {
                bundleName = assetPath;
            }
            else if (assetPath.ToLower().EndsWith(CYBEVIK_Resource.STR_ABP))
            {
                bundleName = assetPath;
            }
            else if (!assetPath.Contains("/") && !assetPath.Contains("\\") && !assetPath.Contains("."))
            {
                bundleName = assetPath + CYBEVIK_Resource.STR_ABP;
            }
            else
            {
                bundleName = Path.GetDirectoryName(assetPath);
                bundleName = bundleName.Replace("\\", "_");
                bundleName = bundleName.Replace(@"/", "_");
                bundleName = bundleName.ToLower();
                bundleName = bundleName + CYBEVIK_Resource.STR_ABP;
            }

            return bundleName;
        }

        /// <summary>
        /// Inserts "_res" before a trailing ".abp" (any case), or appends "_res.abp". For example,
        /// "ui_icons.abp" gives "ui_icons_res.abp" and "ui" gives "ui_res.abp". The input must not
        /// be null.
        /// </summary>
        public static string getResBundleName(string bundleName)
        {
            string resBundleName = bundleName;

            if (resBundleName.ToLower().EndsWith(STR_ABP))
            {
                resBundleName = resBundleName.Substring(0, resBundleName.Length - STR_ABP.Length);
            }
            resBundleName = resBundleName + "_res" + STR_ABP;
            return resBundleName;
        }

        /// <summary>
        /// Replaces the extension with "_detail.bytes" and keeps the directory, so
        /// "maps/level1.prefab" becomes "maps/level1_detail.bytes". The directory text is whatever
        /// Path.GetDirectoryName returns; its separators are not normalized here.
        /// </summary>
        public static string getDetailPath(string assetPath)
        {
            string directoryName = Path.GetDirectoryName(assetPath);

            string fileName = Path.GetFileNameWithoutExtension(assetPath);

            assetPath = fileName + STR_Detail;
            if (directoryName.Length > 0)
            {
                assetPath = directoryName + "/" + assetPath;
            }
            return assetPath;
        }


        /// <summary>
        /// Case-sensitive suffix test matching what getDetailPath produces; null gives false.
        /// </summary>
        public static bool isDetailAsset(string assetPath)
        {
            if (assetPath != null && assetPath.EndsWith(STR_Detail))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// These suffix and extension fields are static and writable, so changing one changes every
        /// helper that reads it.
        /// </summary>
        public static string STR_Detail = "_detail.bytes";

        public static string STR_ABP = ".abp";

        /// <summary>
        /// The empty entry makes any path without an extension count as an asset bundle, alongside
        /// ".abp".
        /// </summary>
        public static string[] STR_AssetBundleExtesions = new string[] { string.Empty, STR_ABP };

        /// <summary>
        /// Files with these extensions keep their own name as bundle name in getBundleName.
        /// </summary>
        public static string[] STR_VersionFileExtesions = new string[] { ".dll", ".zip", ".7z" };

        public static string[] STR_ZippedFileExtesions = new string[] { ".zip", ".7z" };

        public static bool isAssetBundle(string targetPath)
        {
            if (targetPath == null)
                return false;

            // The extension is lowercased before comparing, so "A.ABP" matches.
            string ext = Path.GetExtension(targetPath).ToLower();

            foreach (string bundleExt in STR_AssetBundleExtesions)
            {
                if (bundleExt.Equals(ext))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool isCommonFile(string targetPath)
        {
            if (targetPath == null)
            {
                return false;

            }
            string ext = Path.GetExtension(targetPath).ToLower();
            foreach (string bundleExt in STR_VersionFileExtesions)
            {
                if (bundleExt.Equals(ext))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool isVersionedFile(string targetPath)
        {
            return isAssetBundle(targetPath) || isCommonFile(targetPath);
        }

        /// <summary>
        /// Compares the lowercased extension, so "pack.7Z" counts as zipped. The path must not be
        /// null.
        /// </summary>
        public static bool isZippedFile(string targetPath)
        {
            string ext = Path.GetExtension(targetPath).ToLower();
            bool result = false;
            foreach (string zipExt in STR_ZippedFileExtesions)
            {
                if (ext.EndsWith(zipExt))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the object's ToString text plus "-&gt;" plus, for GameObjects and Components, the
        /// FullHieraychyPath of its transform. Other objects get nothing after the arrow.
        /// </summary>
        public static string GetAssetFullPath(UnityEngine.Object pbject)
        {
            string path = string.Empty;

            Transform t = null;
            if (pbject is GameObject)
            {
                t = ((GameObject)pbject).transform;
            }
            else if (pbject is Component)
            {
                t = ((Component)pbject).gameObject.transform;
            }
            if (t != null)
            {
                path = t.FullHieraychyPath();
            }

            path = pbject + "->" + path;

            return path;
        }

        /// <summary>
        /// Matches any namespace starting with "UnityEngine", sub-namespaces such as UnityEngine.UI
        /// included. Types in the global namespace return false and are therefore treated as
        /// project scripts.
        /// </summary>
        public static bool isUnityLibType(Type type)
        {
            string name = type.Namespace;

            if (name == null)
            {
                return false;
            }

            if (name.StartsWith("UnityEngine"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same prefix test against one fixed third-party namespace.
        /// </summary>
        public static bool isThirdPartyLibType(Type type)
        {
            string name = type.Namespace;
            if (name == null)
            {
                return false;
            }

            if (name.StartsWith("FluffyUnderware"))
            {
                return true;
            }

            return false;
        }

        public static bool isUnityOrThirdPartyLibType(Type type)
        {
            if (isUnityLibType(type))
            {
                return true;
            }
            if (isThirdPartyLibType(type))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks at this object only, not its children. Missing-script slots are logged with the
        /// object's hierarchy path and skipped, and a null object yields an empty array.
        /// </summary>
        public static MonoBehaviour[] GetNeedRefactorComps(GameObject gameObject)
        {
            if (gameObject == null)
            {
                return new MonoBehaviour[0];
            }
            MonoBehaviour[] comps = gameObject.GetComponents<MonoBehaviour>();

            List<MonoBehaviour> needRefactorComps = new List<MonoBehaviour>();
            foreach (MonoBehaviour item in comps)
            {
                if (item == null) { 
                    CYBEVIK_Debug.LogWarning("存在空脚本，位于：" + gameObject.transform.FullHieraychyPath());
                    continue; 
                }
                if (!isUnityOrThirdPartyLibType(item.GetType()))
                {
                    needRefactorComps.Add(item);
                }
            }
            return needRefactorComps.ToArray();
        }

        /// <summary>
        /// Strips project scripts from the object and then, recursively, from every descendant. A
        /// missing-script slot throws before anything on that object is destroyed, and
        /// DestroyImmediate's true argument lets it work on prefab assets. A re-query throws if any
        /// project script survived. Parents are processed before children, so an exception partway
        /// leaves earlier objects already stripped.
        /// </summary>
        public static void ClearMonobehaviors(GameObject gameObject)
        {

            try
            {
                MonoBehaviour[] comps = gameObject.GetComponents<MonoBehaviour>();

                foreach (MonoBehaviour comp in comps)
                {
                    if (comp == null)
                    {
                        string path = CYBEVIK_Resource.GetAssetFullPath(gameObject);
                        throw new UnityException("Empty Componenet can not exsit:" + path);
                    }
                }

                foreach (MonoBehaviour comp in comps)
                {
                    if (!CYBEVIK_Resource.isUnityOrThirdPartyLibType(comp.GetType()))
                    {

                        UnityEngine.Object.DestroyImmediate(comp, true);
                    }
                }

                comps = gameObject.GetComponents<MonoBehaviour>();

                if (comps.Length > 0)
                {
                    foreach (MonoBehaviour comp in comps)
                    {
                        if (!CYBEVIK_Resource.isUnityOrThirdPartyLibType(comp.GetType()))
                        {
                            string path = CYBEVIK_Resource.GetAssetFullPath(comp);
                            throw new UnityException("Can't Destroy Componenent Of:" + path);
                        }
                    }
                }

                //遍历孩子节点
                Transform trans = gameObject.transform;
                int count = gameObject.transform.childCount;
                for (int i = 0; i < count; i++)
                {
                    Transform child = trans.GetChild(i);
                    CYBEVIK_Resource.ClearMonobehaviors(child.gameObject);
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// True from a LogError call with a non-null message until ClearError.
        /// </summary>
        public static bool Error { get { return M_ErrorMsg != null; } }
        private static string M_ErrorMsg = null;

        /// <summary>
        /// Records the message before throwing it as a UnityException, so a caller that catches it
        /// can still read Error. Passing null clears the message without throwing.
        /// </summary>
        public static void LogError(string error)
        {
            M_ErrorMsg = error;
            if (M_ErrorMsg != null)
            {
                throw new UnityException(M_ErrorMsg);
            }
        }



        public static void ClearError()
        {
            M_ErrorMsg = null;
        }

   

        
    }
}
