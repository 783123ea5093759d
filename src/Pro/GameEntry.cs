/*
 * Starts the game for an outside caller: Launch creates a GameEntry object and runs LaunchProcess
 * on it. LaunchProcess stores the asset URL and loads the first node "Top/TopRoot". On success it
 * messages the shell, destroys its own object and calls AfterLaunched; otherwise it only logs an
 * error.
 */
using CYBEVIK.Asset;
using CYBEVIK.Util;
using CYBEVIK.Util.Debuger;
using CYBEVIK.App;
using UnityEngine;

namespace Pro
{
    public class GameEntry : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("入口节点")]
        private GameObject m_entryNode;
        private GameObject m_shell;
        private string m_shellCallBack;
        private string m_loadFirstNode = "Top/TopRoot";

        /// <summary>
        /// 跳板启动入口
        /// </summary>
        public static void Launch(object[] parameters)
        {
            GameEntry entry = new GameObject() { name = "GameEntry" }.AddComponent<GameEntry>();

            // A coroutine needs a MonoBehaviour to run on, hence the new GameObject.
            entry.StartCoroutine(entry.LaunchProcess(parameters));
        }

        public System.Collections.IEnumerator LaunchProcess(object[] parameters)
        {
            // Expects the asset URL string, the shell GameObject and the callback method name, in
            // that order; any extra entries are ignored.
            if (parameters == null || parameters.Length < 3)
            {
                CYBEVIK_Debug.LogError("Launch Params Error");
                yield break;
            }

            // The as casts yield null for a wrong type instead of throwing; a null shell or
            // callback only skips the SendMessage.
            string assetUrl = parameters[0] as string;
            GameObject shell = parameters[1] as GameObject;
            string shellCallBack = parameters[2] as string;

            CYBEVIK_AssetManager.Inst.AssetUrl = assetUrl;
            m_shell = shell;
            m_shellCallBack = shellCallBack;

            m_entryNode = CYBEVIK_Resource.LoadGameObject(m_loadFirstNode);

            if (m_entryNode != null)
            {
                if (m_shell != null && m_shellCallBack != null)
                {
                    m_shell.SendMessage(m_shellCallBack);
                }

                m_shell = null;
                m_shellCallBack = null;

                DestroyImmediate(gameObject);

                AfterLaunched();
            }
            else CYBEVIK_Debug.LogError("Error Occured in Game Entry");
        }

        protected void AfterLaunched()
        {
            CYBEVIK_Resource.ClearCachedResources();
            CYBEVIK_Optimize.DoOptimize();
            CYBEVIK_App.StartEventsListeners();
        }
    }
}
