/*
 * Keeps one scene-wide asset manager component that holds loaded bundles by name, fills a local
 * bundle cache from the web, and resolves assets from those bundles. Inst finds or creates the
 * component on a shared node. loadAllWeb and loadWeb queue bundle names into m_loadingList, and a
 * single downloadProcess coroutine drains that queue: it downloads only what the version manager
 * flags, writes the bytes to the cache and reports to listeners. Bundles become live objects
 * lazily: getBundle reads cached bytes, creates the bundle and registers it through addBundle,
 * which then opens the dependencies listed in the local version item. loadAsset builds on
 * getBundle, and the destroy methods remove entries and unload Unity assets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CYBEVIK.Asset;
using System;
using CYBEVIK.IO;
using CYBEVIK.Asset.Version;
using CYBEVIK.Util.Debuger;

namespace CYBEVIK.Asset
{
    /// <summary>
    /// The counters m_totalNum, m_loadedNum and m_newNum are shared between loadWeb and
    /// downloadProcess, and they are reset together only when a download run ends.
    /// </summary>
    public class CYBEVIK_AssetManager : MonoBehaviour
    {
        /// <summary>
        /// Joined to a bundle name by plain string concatenation in downloadProcess, so it has to
        /// carry its own trailing separator for the joined path to be well formed.
        /// </summary>
        private string m_AssetUrl = "unknownUrl";
        /// <summary>
        /// Keyed by bundle name. An entry counts as loaded only while its Bundle is non-null, as
        /// getLoadedBundle checks.
        /// </summary>
        private Dictionary<string, CYBEVIK_AssetBundle> m_bundles;
        /// <summary>
        /// Consumed from index 0. loadWeb only skips names that are already loaded, so a name
        /// queued twice before it loads appears twice.
        /// </summary>
        private List<string> m_loadingList;//正等待下载的loadingList

        private CYBEVIK_VersionManager m_versionMgr;

        /// <summary>
        /// Collects listeners from every loadWeb call during one run. All of them get onProcess for
        /// each bundle, and the list is replaced when onFinished is sent.
        /// </summary>
        private List<CYBEVIK_AssetListener> m_listeners;
        private bool m_inLoading;
        /// <summary>
        /// Non-null while a downloadProcess run is active. loadWeb checks it to add to the running
        /// queue instead of starting a second coroutine.
        /// </summary>
        private Coroutine m_loadProcess;//用来加载的协同程序

        /// <summary>
        /// Grows in loadWeb and by the dependency count added in downloadProcess, so loadWeb calls
        /// made mid-run raise the total that listeners see.
        /// </summary>
        private int m_totalNum;//全部应处理数目 =包括已加载的
        private int m_newNum;//新加载的数目
        private int m_loadedNum;//全部已处理数目
        private string m_loadingBundle;

        /// <summary>
        /// Both statics are filled lazily by AM_Node and Inst and cached for later calls.
        /// </summary>
        private static GameObject M_Node;
        private static CYBEVIK_AssetManager M_Inst;

        /// <summary>
        /// Unity runs this constructor when AddComponent creates the component, so the collections
        /// and the version manager exist before any method is called.
        /// </summary>
        public CYBEVIK_AssetManager()
        {
            m_bundles = new Dictionary<string, CYBEVIK_AssetBundle>();
            m_loadingList = new List<string>();
            m_totalNum = 0; m_loadedNum = 0; m_newNum = 0;
            m_inLoading = false;
            m_versionMgr = new CYBEVIK_VersionManager();
            m_listeners = new List<CYBEVIK_AssetListener>();
        }

        protected static GameObject AM_Node
        {
            get
            {
                // Reuses a scene object that already has the fixed name, so a node placed by hand
                // is found instead of duplicated.
                if (M_Node != null) return M_Node;
                const string nodeName = "_AssetManager_";
                M_Node = GameObject.Find(nodeName);
                if (M_Node == null)
                {
                    M_Node = new GameObject(nodeName);
                }
                return M_Node;
            }
        }

        public static CYBEVIK_AssetManager Inst
        {
            get
            {
                // Only the call that fills M_Inst reaches InitPaths. Later calls return the cached
                // instance without running it again.
                if (M_Inst != null) return M_Inst;
                M_Inst = AM_Node.GetComponent<CYBEVIK_AssetManager>() as CYBEVIK_AssetManager;
                if (M_Inst == null)
                {
                    M_Inst = AM_Node.AddComponent<CYBEVIK_AssetManager>();
                }
                CYBEVIK_IOUtil.InitPaths();
                return M_Inst;
            }
        }

        public string AssetUrl
        {
            get
            {
                return m_AssetUrl;
            }
            set
            {
                // Writes are dropped while a load is running, so the prefix stays the same for
                // every download in one run.
                if (!m_inLoading)
                {
                    m_AssetUrl = value;
                }
            }
        }

        public bool InLoading { get { return m_inLoading; } }
        public int TotalNum { get { return m_totalNum; } set { m_totalNum = value; } }
        public int LoadedNum { get { return m_loadedNum; } }
        public string LoadingBundle { get { return m_loadingBundle; } }

        /*===========功能方法===================*/

        //获取一个已加载的bundle
        public CYBEVIK_AssetBundle getLoadedBundle(string bundleName)
        {
            // Returns null both for unknown names and for entries whose Bundle is null, so callers
            // such as getBundle treat the two cases alike.
            if (!m_bundles.ContainsKey(bundleName)) return null;
            var ab = m_bundles[bundleName];
            if (ab.Bundle != null) return ab;
            return null;
        }

        //从本地加载bundle并获取，如果指定了本地读取加载的过滤器，只有满足条件的被加载
        public void loadAllLocal()
        {
            loadAllLocal(null);
        }
        /// <summary>
        /// Opens each bundle in the local version table that is not already loaded and passes the
        /// filter. Names whose bytes are missing from the cache are skipped without a message.
        /// </summary>
        public void loadAllLocal(Func<string, bool> filter)
        {
            var localList = m_versionMgr.getLocalVersionList();
            if (localList == null) return;
            for (var i = 0; i < localList.Length; i++)
            {
                var item = localList[i];
                if (getLoadedBundle(item) != null) continue;
                if (filter == null || filter(item))
                {
                    byte[] abBytes = CYBEVIK_IOUtil.ReadFromABC(item);
                    if (abBytes != null)
                    {
                        // Here an exception from CreateBundle is not caught, so it ends the loop,
                        // unlike the guarded creation in getBundle.
                        UnityEngine.AssetBundle ab = CYBEVIK_AssetBundle.CreateBundle(abBytes);
                        // Registration uses the local version item, and addBundle refuses the
                        // bundle when that item is null.
                        addLocalLoadedAssetBundle(ab, item);
                    }
                }
            }
        }

        //加载网络全部bundle使其在ab缓存有效，用最简化的方式加载所有的bundle，而不尝试反序列库对象
        public void loadAllWeb(CYBEVIK_AssetListener listener)
        {
            loadAllWeb(listener, null);
        }
        public void loadAllWeb(CYBEVIK_AssetListener listener, Func<string, bool> filter)
        {
            // Set before the coroutine first yields, so AssetUrl is locked and InLoading reads
            // true as soon as this returns.
            m_inLoading = true;
            StartCoroutine(loadWebProcess(listener, filter));
        }

        IEnumerator loadWebProcess(CYBEVIK_AssetListener listener, Func<string, bool> filter)
        {
            m_inLoading = true;
            if (!m_versionMgr.isReady())
            {
                m_versionMgr.loadTables(listener);
                while (m_versionMgr.IsLoading) { yield return null; }
            }

            // Only the web table is required here. Without it, listeners get onFinished with an
            // error message and three zero counts, and the run ends.
            if (!m_versionMgr.isReady(CYBEVIK_VersionManager.VT.Web))
            {
                if (listener != null)
                {
                    listener.onFinished("未能获取到资源版本表!", 0, 0, 0);
                }
                m_inLoading = false;
                yield break;
            }

            var fileNames = m_versionMgr.getWebVersionList();
            // Copies the names the filter accepts into a new array, keeping their order, for
            // example 5 names with 2 accepted give a 2-element array.
            if (filter != null)
            {
                var fList = new List<string>();
                for (var i = 0; i < fileNames.Length; i++)
                {
                    var item = fileNames[i];
                    if (filter(item))
                        fList.Add(item);
                }
                fileNames = new string[fList.Count];
                for (int j = 0; j < fList.Count; j++)
                {
                    fileNames[j] = fList[j];
                }
                fList.Clear(); fList = null;
            }
            // An empty list, whether it comes from the table or from the filter, ends with
            // onFinished carrying a null error and zero counts.
            if (fileNames.Length == 0)
            {
                if (listener != null)
                {
                    listener.onFinished(null, 0, 0, 0);
                }
                m_inLoading = false;
                yield break;
            }

            // Hands off to loadWeb, which queues the names and starts or joins downloadProcess.
            // m_inLoading stays true until that run finishes.
            loadWeb(fileNames, listener);
        }

        //开始加载一批bundle
        public void loadWeb(string[] names, CYBEVIK_AssetListener listener = null)
        {
            m_inLoading = true;
            if (names != null)
            {
                foreach (var name in names)
                {
                    // Each entry is converted with getBundleName, and the converted name, not the
                    // given one, is checked and queued.
                    string bundleName = CYBEVIK_Resource.getBundleName(name);
                    if (getLoadedBundle(bundleName) != null) continue;
                    m_loadingList.Add(bundleName);
                    m_totalNum++;
                }
            }
            // A listener joining a run in progress is added once. It receives progress for the
            // bundles that remain and the final onFinished.
            if (listener != null && !m_listeners.Contains(listener))
            {
                m_listeners.Add(listener);
            }
            // Only one download coroutine runs at a time. Only the listener passed when it starts
            // receives the per-bundle onError calls.
            if (m_loadProcess == null)
            {
                m_loadProcess = StartCoroutine(downloadProcess(listener));
            }
        }

        //下载处理
        IEnumerator downloadProcess(CYBEVIK_AssetListener listener)
        {
            if (!m_versionMgr.isReady())
            {
                m_versionMgr.loadTables(listener);
                while (m_versionMgr.IsLoading) { yield return null; }
            }
            string error = null; bool exitWhenError = false;
            if (!m_versionMgr.isReady())
            {
                // Waits one frame so loadWeb has stored m_loadProcess before the end below clears
                // it; the emptied queue skips the loop and the listeners are told the error.
                yield return null;
                m_loadingList.Clear();
                m_totalNum = 0;
                error = "未能获取到资源版本表!";
            }
            else
            {
                //搜索循环列表里依赖项连同依赖的依赖项，把他们也加到列表里
                m_totalNum += m_versionMgr.appendDependItems(m_loadingList);
            }

            // Each queued name is removed and counted even when it is already loaded or needs no
            // download, so LoadedNum climbs to TotalNum. For example, 3 queued names plus 2
            // dependencies give progress from 1/5 to 5/5.
            while (m_loadingList.Count > 0)
            {
                m_loadingBundle = m_loadingList[0];
                if (getLoadedBundle(m_loadingBundle) == null)//bundle还没加载
                {
                    //检查是否需要先下载
                    var needDownload = m_versionMgr.checkNeedDownload(m_loadingBundle);

                    // Bundles the version manager does not flag are assumed to be in the cache
                    // already and are only counted here.
                    if (needDownload)
                    {
                        string webPath = m_AssetUrl + m_loadingBundle;
                        var webVersionItem = m_versionMgr.getWebItem(m_loadingBundle);

                        CYBEVIK_HttpFileReader www = new CYBEVIK_HttpFileReader(webPath);
                        CYBEVIK_Debug.LogWarning("-->>loading from web:" + webPath);
                        yield return www;
                        // Keeps yielding the reader until isDone, and leaves early as soon as
                        // error is set.
                        while (!www.isDone) { if (www.error != null) break; yield return www; }
                        // A failed download stores its message in error. That message stays set
                        // for every later onProcess and for onFinished, and the queue continues
                        // unless a listener asks to stop.
                        if (www.error != null)
                        {
                            error = www.error;
                            var errorInf = "下载失败：" + webPath + "，错误：" + error;
                            if (listener != null)
                            {
                                listener.onError(errorInf);
                            }
                            CYBEVIK_Debug.LogError(errorInf);
                        }
                        else
                        {
                            // The bytes go to the cache under the bundle name, and a name ending
                            // in .7z is also extracted there.
                            if (www.bytes != null)//下载完毕后就到bundle缓存
                            {
                                CYBEVIK_IOUtil.WriteToABC(m_loadingBundle, www.bytes);
                                var fileExt = System.IO.Path.GetExtension(m_loadingBundle);
                                if (fileExt.Equals(".7z"))
                                {
                                    CYBEVIK_IOUtil.ExtractABC(m_loadingBundle, true);
                                }
                            }
                            // Counts each download that finished without error, even when it
                            // returned no bytes.
                            m_newNum++;
                            // The local version is updated only after a successful download, so a
                            // failed bundle is flagged for download next time.
                            m_versionMgr.updateVersion(m_loadingBundle, webVersionItem);
                        }
                        www.Dispose();
                    }
                }

                m_loadingList.RemoveAt(0);
                m_loadedNum++;
                // Every listener is called for this bundle before the loop checks whether any of
                // them returned true to stop the queue.
                for (var i = 0; i < m_listeners.Count; i++)
                {
                    var ls = m_listeners[i];
                    if (ls.onProcess(m_loadedNum, m_totalNum, m_loadingBundle, error))
                    {
                        exitWhenError = true;
                    }
                }
                if (exitWhenError) break;
            }


            //侦听器有可能在前面的每一次loadedFile时解除自身，所以listeners现在有可能不是原始的
            var oldListenerList = m_listeners;
            // onFinished is sent from a detached copy, so a listener that changes m_listeners
            // during the callback changes the new list, not the one being iterated.
            m_listeners = new List<CYBEVIK_AssetListener>();
            for (var i = 0; i < oldListenerList.Count; i++)
            {
                var ls = oldListenerList[i];
                ls.onFinished(error, m_loadedNum, m_newNum, m_totalNum);
            }

            // State is cleared only after onFinished, so listeners get the final totals through
            // its arguments.
            m_totalNum = 0; m_loadedNum = 0; m_newNum = 0;
            m_loadingBundle = null;
            m_inLoading = false;
            m_loadProcess = null;
        }

        /// <summary>
        /// Refuses a null bundle, a missing version item or a name already loaded. After
        /// registering, it opens each dependency through getBundle, adding STR_ABP when the name
        /// lacks it, and getBundle calls back into this method. Because the bundle is registered
        /// first, a cycle such as A to B to A stops at the already-loaded check.
        /// </summary>
        bool addBundle(string name, UnityEngine.AssetBundle bundle, CYBEVIK_VersionItem version)
        {
            if (bundle == null) return false;
            if (version == null) return false;
            if (getLoadedBundle(name) != null) return false;
            CYBEVIK_AssetBundle abundle = new CYBEVIK_AssetBundle(name, bundle, version);
            m_bundles[name] = abundle;

            if (version.m_dependList != null && version.m_dependList.Length > 0)
            {
                for (var i = 0; i < version.m_dependList.Length; i++)
                {
                    var item = version.m_dependList[i];
                    if (item == null) continue;
                    var itemBundleName = item;
                    if (!itemBundleName.EndsWith(CYBEVIK_Resource.STR_ABP))
                    {
                        itemBundleName = itemBundleName + CYBEVIK_Resource.STR_ABP;
                    }
                    getBundle(itemBundleName);
                }
            }
            return true;
        }

        public CYBEVIK_AssetBundle getBundle(string bundleName)
        {
            return getBundle(bundleName, true);
        }
        public CYBEVIK_AssetBundle getBundle(string bundleName, bool readIfNotExist)
        {
            // A null or empty name returns null without touching the cache.
            if (bundleName == null || bundleName.Length == 0) return null;
            var abundle = getLoadedBundle(bundleName);
            if (abundle != null) return abundle;

            // With readIfNotExist false, a bundle that is not loaded gives null and nothing is
            // read from disk.
            if (readIfNotExist)
            {
                byte[] abBytes = CYBEVIK_IOUtil.ReadFromABC(bundleName);
                if (abBytes != null)
                {
                    UnityEngine.AssetBundle ab = null;
                    try
                    {
                        ab = CYBEVIK_AssetBundle.CreateBundle(abBytes);
                    }
                    catch (Exception e)
                    {
                        // A creation failure is logged and leaves ab null, so the lookup below
                        // then returns null.
                        CYBEVIK_Debug.LogError("error when loading bundle:" + bundleName + ",error:" + e.Message);
                    }
                    if (ab != null)
                    {
                        addLocalLoadedAssetBundle(ab, bundleName);
                    }
                    // The name is looked up again instead of returning directly because addBundle
                    // can refuse the bundle, for example when the local table has no item for it,
                    // and then the lookup gives null.
                    return getLoadedBundle(bundleName);
                }
            }
            return null;
        }

        //从本地加载一个bundle
        public bool addLocalLoadedAssetBundle(UnityEngine.AssetBundle assetBundle, string bundleName)
        {
            // The version item always comes from the local table, so a bundle absent from that
            // table is not registered.
            return addBundle(bundleName, assetBundle, m_versionMgr.getLocalItem(bundleName));
        }

        //获取缓存自所有bundle名称
        public string[] getAllBundleNames()
        {
            // Copies the keys into a new array, so the result does not change when bundles are
            // later added or removed.
            var keys = m_bundles.Keys;
            var strs = new string[keys.Count];
            int i = 0;
            foreach (var key in keys)
            {
                strs[i] = key;
                i++;
            }
            return strs;
        }

        //摧毁一个库对象
        protected bool destroyAsset(UnityEngine.Object asset)
        {
            if (asset == null) return false;
            Resources.UnloadAsset(asset);//as method reference said: 'DestroyImmediate used for editor'
            return true;
        }

        //摧毁一个bundle
        public virtual void destroyBundles(bool unloadAsset, params string[] names)
        {
            // Names that are not loaded are skipped. UnloadUnusedAssets then runs once for the
            // whole batch, even when nothing was removed.
            for (var i = 0; i < names.Length; i++)
            {
                string name = names[i];
                CYBEVIK_AssetBundle bundle = getLoadedBundle(name);
                if (bundle != null)
                {
                    bundle.destroy(unloadAsset);
                    m_bundles.Remove(name);
                }
            }
            Resources.UnloadUnusedAssets();
        }

        public void destroyAll()
        {
            // Clears the bundles, the queue, the version manager and the listeners, setting the
            // last three to null.
            if (m_bundles != null)
            {
                foreach (var r in m_bundles.Values)
                {
                    if (r != null) r.destroy();
                }
                m_bundles.Clear();
            }

            if (m_loadingList != null)
            {
                m_loadingList.Clear();
                m_loadingList = null;
            }

            if (m_versionMgr != null)
            {
                m_versionMgr.destroy();
                m_versionMgr = null;
            }

            if (m_listeners != null)
            {
                m_listeners.Clear();
                m_listeners = null;
            }
            // The component removes itself only when it is the singleton and is not already inside
            // OnDestroy. That avoids destroying it a second time during Unity's own teardown.
            if (M_Inst != null && M_Inst.Equals(this) && !m_inDestroing)
            {
                DestroyImmediate(this);
                M_Inst = null;
            }
        }

        public void deleteCachedBundles()
        {
            var localVersionTable = m_versionMgr.getLocalVersionList();
            // Deletes the cache file of each bundle named in the local version table. Files
            // outside that table stay, whereas RebuildCacheFolder empties the whole folder.
            for (var i = 0; i < localVersionTable.Length; i++)
            {
                var bundleName = localVersionTable[i];
                CYBEVIK_IOUtil.deleteFile(CYBEVIK_IOUtil.Path_ABC + bundleName);
            }
        }

        public static void RebuildCacheFolder()
        {
            CYBEVIK_IOUtil.DeleteDirectory(CYBEVIK_IOUtil.Path_ABC);
            CYBEVIK_IOUtil.CreateDirectory(CYBEVIK_IOUtil.Path_ABC);
        }

        /// <summary>
        /// Search order: the asset's own bundle, then its resource bundle, then each direct
        /// dependency. Each dependency bundle is searched directly, so lookup stops at one level.
        /// </summary>
        public T loadAsset<T>(string assetPath, bool searchDependList = true) where T : UnityEngine.Object
        {
            var bundleName = CYBEVIK_Resource.getBundleName(assetPath);
            var assetName = System.IO.Path.GetFileName(assetPath);
            T returnAsset = null;
            // A null bundle name or file name skips every search and goes straight to the warning
            // and a null result.
            if (bundleName == null || assetName == null) { }
            else
            {
                CYBEVIK_AssetBundle abundle = null;
                abundle = getBundle(bundleName);
                if (abundle != null)
                {
                    returnAsset = abundle.loadAsset<T>(assetName);
                    if (returnAsset == null)//在资源包自身里没找到，可能在资源文件夹里，进行搜索
                    {
                        var resBundleName = CYBEVIK_Resource.getResBundleName(bundleName);
                        var pBundle = getBundle(resBundleName);
                        if (pBundle != null)
                        {
                            returnAsset = pBundle.loadAsset<T>(assetName);
                        }
                        if (returnAsset == null)//在资源文件夹里也没有找到，从依赖项里查找
                        {
                            // Dependencies are taken from the local version item of the asset's
                            // own bundle, not from the resource bundle's item.
                            var version = m_versionMgr.getLocalItem(bundleName);
                            if (version != null && version.m_dependList != null)
                            {
                                if (searchDependList)
                                {
                                    var dependList = version.m_dependList;
                                    foreach (var dBundle in dependList)
                                    {
                                        if (dBundle != null)
                                        {
                                            // Adds STR_ABP when the name lacks it, matching how
                                            // addBundle names dependency bundles.
                                            var dBundleName = dBundle.EndsWith(CYBEVIK_Resource.STR_ABP) ? dBundle : dBundle + CYBEVIK_Resource.STR_ABP;
                                            var depBundle = getBundle(dBundleName);
                                            if (depBundle != null) returnAsset = depBundle.loadAsset<T>(assetName);//依赖只用本级包，不再包含深度依赖
                                            if (returnAsset != null) break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Any failed search only logs a warning, so callers must check the result for null.
            if (returnAsset == null)
            {
                CYBEVIK_Debug.LogWarning("loadAsset " + typeof(T) + " from " + assetPath + " error.");
            }
            return returnAsset;
        }

        public void showLoadedBundles()
        {
            if (m_bundles == null) return;
            // Lists only entries whose bundle reports itself loaded. Each name is followed by a
            // comma, including the last.
            var loadedStr = "All loaded bundles:";
            foreach (var item in m_bundles)
            {
                if (item.Value != null && item.Value.isBundleLoaded())
                {
                    loadedStr += item.Key + ",";
                }
            }
            CYBEVIK_Debug.LogWarning(loadedStr);
        }

        /// <summary>
        /// Set by OnDestroy so that destroyAll, running inside Unity's destruction, does not call
        /// DestroyImmediate on the same component.
        /// </summary>
        private bool m_inDestroing = false;
        public void OnDestroy()
        {
            m_inDestroing = true;
            destroyAll();
            CYBEVIK_Resource.ClearCachedResources();//清除资源缓存
        }
    }
}
