/*
 * Wraps one Unity AssetBundle together with its name and version record. The bundle can be
 * supplied when the wrapper is created. Otherwise it is read lazily as bytes through
 * CYBEVIK_IOUtil.ReadFromABC using the bundle name, then built in memory, the first time loadAsset
 * or loadAllAsset needs it. loadAsset accepts "asset&sub" names to pick one sub-asset by name.
 * destroy unloads the bundle and clears the reference, so a later load reads and builds it again.
 */
using UnityEngine;
using CYBEVIK.IO;
using CYBEVIK.Util.Debuger;
using CYBEVIK.Asset.Version;

namespace CYBEVIK.Asset
{
    /// <summary>
    /// CYBEVIK 资源打包
    /// </summary>
    public class CYBEVIK_AssetBundle
    {
        /// <summary>
        /// 
        /// 资源包
        /// 
        /// </summary>
        private AssetBundle m_bundle;


        /// <summary>
        /// 存储版本信息
        /// </summary>
        protected CYBEVIK_VersionItem m_versionInfo;

        /// <summary>
        /// 资源包
        /// </summary>
        private string m_bundleName = "unknownName";

        /// <summary>
        /// 构造方法
        /// </summary>
        public CYBEVIK_AssetBundle(string name, AssetBundle bundle, CYBEVIK_VersionItem versionInfor)
        {
            // A null name keeps the default "unknownName", which is also the name a lazy load
            // would read from.
            if (name != null)
            {
                m_bundleName = name;
            }
            m_bundle = bundle;
            m_versionInfo = versionInfor;

        }

        /// <summary>
        /// 
        /// 获取Bundle名称
        /// 
        /// </summary>
        public string BundleName { get { return m_bundleName; } }

        /// <summary>
        /// 
        /// 获取Bundle
        /// 
        /// </summary>
        public AssetBundle Bundle { get { return m_bundle; } }

        #region methods

        /// <summary>
        /// 
        /// 是否已经加载
        /// 
        /// </summary>
        public bool isBundleLoaded()
        {
            // Counts as loaded only when a bundle object exists and its name is set.
            return m_bundle != null && m_bundle.name != null;
        }

        /// <summary>
        /// 
        /// 创建一个Bundle
        /// 
        /// </summary>
        public static AssetBundle CreateBundle(byte[] data)
        {
            if (data == null)
            {
                return null;
            }
            // LoadFromMemory builds the bundle synchronously from the whole byte array.
            AssetBundle bundle = AssetBundle.LoadFromMemory(data);
            return bundle;
        }

        /// <summary>
        /// 
        /// 获取内存中指定Bindle
        /// 
        /// </summary>
        protected AssetBundle getBundle()
        {
            if (m_bundle == null)
            {
                // Read only while no bundle is held; the built bundle is then reused by every
                // later call.
                byte[] data = CYBEVIK_IOUtil.ReadFromABC(m_bundleName);
                if (data != null)
                {
                    m_bundle = CreateBundle(data);
                }

            }
            return m_bundle;
        }

        /// <summary>
        /// 
        /// 在Bundle里Load指定资源
        /// 
        /// </summary>
        public T loadAsset<T>(string assetName) where T : UnityEngine.Object
        {
            // Ensures the bundle is loaded before any lookup; m_bundle below refers to the same
            // object once this succeeds.
            AssetBundle bundle = getBundle();
            string subAssetName = null;

            if (bundle == null || assetName == null)
            {
                return null;
            }


            // Only the first '&' splits the name: "hero&body" gives asset "hero" and sub-asset
            // "body", and "a&b&c" gives asset "a" and sub-asset "b&c".
            if (assetName.Contains("&"))//带子资源名称筛选
            {
                int idx = assetName.IndexOf("&");
                subAssetName = assetName.Substring(idx + 1);
                assetName = assetName.Substring(0, idx);
            }

            // The main asset name, without any sub-asset part, must exist in the bundle; otherwise
            // null is returned without loading.
            if (!m_bundle.Contains(assetName))//当前bundle是否包含指定资源
            {
                return null;
            }

            T retAsset = null;


            try
            {
                if (subAssetName != null)//是否筛选出子资源
                {
                    // Loads the main asset with all its sub-assets of type T and keeps the first
                    // whose name matches exactly; with no match the result stays null.
                    T[] datas = m_bundle.LoadAssetWithSubAssets<T>(assetName);
                    foreach (T data in datas)
                    {
                        if (data.name.Equals(subAssetName))
                        {
                            retAsset = data;
                            break;
                        }
                    }

                }
                else
                {
                    retAsset = m_bundle.LoadAsset<T>(assetName);
                }
            }
            catch (System.Exception ex)
            {
                // Load failures are logged and turned into a null result instead of being passed
                // on.
                CYBEVIK_Debug.LogError("message:" + ex.Message);
            }
            return retAsset;
        }

        /// <summary>
        /// 
        /// 在Bundle里Load所有资源
        /// 
        /// </summary>
        public Object[] loadAllAsset()
        {
            if (m_bundle == null)
            {
                // As in getBundle, a failed read leaves the bundle null and nothing is loaded.
                byte[] data = CYBEVIK_IOUtil.ReadFromABC(m_bundleName);
                // CreateBundle returns null for null data, which the check below turns into an
                // empty result.
                m_bundle = CreateBundle(data);
            }
            if (m_bundle == null)
            {
                return new Object[0];
            }
            string[] names = m_bundle.GetAllAssetNames();
            // Entries follow the order of GetAllAssetNames, one loaded object per name.
            Object[] assets = new Object[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i];
                Object asset = m_bundle.LoadAsset(name);
                assets[i] = asset;
            }
            return assets;
        }

        /// <summary>
        /// 
        /// 销毁Bundle，注意：本方法将默认unloadAssetsWhenDestroy = false
        /// 
        /// </summary>
        public void destroy()
        {
            destroy(false);
        }

        /// <summary>
        /// 
        /// 销毁Bundle
        /// 
        /// </summary>
        /// <param name="unloadAsset">销毁包的时候是否连他包含的资源也一起卸掉</param>
        public void destroy(bool unloadAsset)
        {
            if (m_bundle != null)
            {
                // With false, objects already loaded from the bundle stay alive; with true they
                // are unloaded as well.
                m_bundle.Unload(unloadAsset);
                // Clearing the reference lets getBundle and loadAllAsset read and build the bundle
                // again on their next use.
                m_bundle = null;
            }
        }


        /// <summary>
        /// 
        /// 展示Bundle包含的资源名
        /// 
        /// </summary>
        public void showAssetList()
        {
            if (m_bundle != null)
            {
                string[] names = m_bundle.GetAllAssetNames();

                CYBEVIK_Debug.Log("----------- all asset of " + m_bundleName + "-----------");
                for (int i = 0; i < names.Length; i++)
                {
                    string name = names[i];
                    if (name != null)
                    {
                        CYBEVIK_Debug.Log("asset:" + name);
                    }
                }//for
                CYBEVIK_Debug.Log("----------------------------------------------");
            }
        }

        #endregion

    }//class
}
