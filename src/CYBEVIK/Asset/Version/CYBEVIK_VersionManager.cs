using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CYBEVIK.Util.Debuger;
using CYBEVIK.IO;

namespace CYBEVIK.Asset.Version
{


    public class CYBEVIK_VersionManager
    {
        public enum VT
        {
            Web,
            Local,
            Both,
        }
        CYBEVIK_VersionTable m_localVersion;
        CYBEVIK_VersionTable m_webVersion;

        public static string M_AssetVersionName = "asset_version.txt";

        bool m_inLoading;

        public  CYBEVIK_VersionManager()
        {
            loadTables();
        }

     

       void loadTables()
        {
            m_localVersion = new CYBEVIK_VersionTable(M_AssetVersionName,"Local Table");
            m_webVersion = new CYBEVIK_VersionTable(M_AssetVersionName, "Web Table");
        }
        internal void loadTables( CYBEVIK_AssetListener listener)
        {
            if (m_inLoading)
            {
#if UNITY_EDITOR
                CYBEVIK_Debug.LogWarning("assets description files is loading");
#endif
                return;
            }
            m_inLoading = true;
            CYBEVIK_AssetManager.Inst.StartCoroutine(loadProcess(listener));
        }



        internal  string[] checkNeedLoadList( )
        {
            string[] itemList = m_webVersion.getItemList();
            List<string> resultList = new List<string>();
            for (int i = 0; i < itemList.Length; i++)
            {
                string item = itemList[i];
                if (checkNeedDownload(item))
                {
                    resultList.Add(item);
                }
            }
            string[] result = new string[resultList.Count];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = resultList[i];
            }
            resultList.Clear();
            return result;
        }

        public bool checkNeedDownload(string name)
        {
            CYBEVIK_VersionItem localItem = m_localVersion.getItem(name);
            CYBEVIK_VersionItem webItem = m_webVersion.getItem(name);
            //not exist in server,weired!
            if (webItem == null)
            {
                return false;
            }
            //local is empty
            if (localItem == null)
            {
                return true;
            }
            //new version
            if (!webItem.Equals(localItem))
            {
                return true;
            }
            //check local file exist
            //check zip package
            if (CYBEVIK_Resource.isZippedFile(name))
            {
                string zipFileName = CYBEVIK_IOUtil.getZipFolder(name);
                string zipFileLocalPath = CYBEVIK_IOUtil.Path_ABC + zipFileName + "/";
                if (CYBEVIK_IOUtil.CheckDirectoryExist(zipFileLocalPath))
                {
                    return false;
                }
            }
             string localPath = CYBEVIK_IOUtil.Path_ABC + name;

            if (!CYBEVIK_IOUtil.CheckFileExist(localPath))
            {
                return true;
            }
            return false;
        }

        public int appendDependItems(List<string> toLoadList)
        {
            if(toLoadList==null) return 0;
            List<string> newItems = new List<string>();

            foreach (string item in toLoadList)
            {
                CYBEVIK_VersionItem vi = m_webVersion.getItem(item);
                if (vi == null ||vi.m_dependList==null)
                    continue;
                foreach (string loadedItem in vi.m_dependList)
                {
                    string bundleName = CYBEVIK_Resource.getBundleName(loadedItem);
                    if (!newItems.Contains(bundleName))
                    {
                        newItems.Add(bundleName);
                    }
                }
            }

            foreach (string newItem in newItems)
            {
                toLoadList.Insert(0, newItem);
            }

            return newItems.Count;

        }

        internal string[] getWebVersionList()
        {
            string[] items = m_webVersion.getItemList();
            return items;
        }

        internal string[] getLocalVersionList()
        {
            if(!m_localVersion.IsReady)
            {
                m_localVersion.loadFromLocal();
            }

 
            return m_localVersion.getItemList();
        }

        internal bool checkExistLocal(string bundleName)
        {
            return CYBEVIK_IOUtil.CheckFileExist( CYBEVIK_IOUtil.Path_ABC +bundleName);
        }

        public CYBEVIK_VersionItem getWebItem(string name)
        {
            return m_webVersion.getItem(name);
        }

        public CYBEVIK_VersionItem getLocalItem(string name)
        {
            if (!m_localVersion.IsReady)
            {
                m_localVersion.loadFromLocal();
            }
            return m_localVersion.getItem(name);
        }

        public void updateVersion(string name,CYBEVIK_VersionItem versionItem)
        {
            if(m_localVersion.updateVersion(name,versionItem,true))
            {
                m_localVersion.saveToLocal();
            }
        }

        public bool isReady()
        {
            return isReady(VT.Both);
        }  

        public bool isReady(VT v)
        {
            if (v == VT.Web)
            {
                return m_webVersion.IsReady;
            }
            else if(v==VT.Local)
            {
                return m_localVersion.IsReady;
            }
            return m_webVersion.IsReady && m_localVersion.IsReady;
        }

        public bool IsLoading
        {
            get { return m_inLoading; }
        }

        private IEnumerator loadProcess(CYBEVIK_AssetListener listener)
        {
 
#if UNITY_EDITOR
            CYBEVIK_Debug.Log("start to load version descriptions" );
#endif
          
            if (!m_webVersion.IsReady)
            {
                yield return CYBEVIK_AssetManager.Inst.StartCoroutine(m_webVersion.loadFromWeb(CYBEVIK_AssetManager.Inst.AssetUrl,listener));
            }

            if (!m_localVersion.IsReady)
            {
                m_localVersion.loadFromLocal();

            }
            m_inLoading = false;
        }

        public void destroy()
        {
            if (m_localVersion != null)
            {
                m_localVersion.destroy();
                m_localVersion = null;
            }
            if (m_webVersion != null)
            {
                m_webVersion.destroy();
                m_webVersion = null;
            }
        }

    }
}
