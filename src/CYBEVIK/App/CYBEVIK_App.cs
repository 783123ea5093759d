/*
 * Application root component, reached through a lazily cached singleton on the node given by
 * CYBEVIK_NodeUtil.TopRoot. Each update it publishes frame timing in static fields: scaled delta
 * time, real time since startup, real delta time and scaled game time. Pausing sets Time.timeScale
 * to 0 and zeroes the scaled deltas; while paused, OnUpdate and OnFixedUpdate leave them at zero,
 * and resuming lets them refill on the next callbacks. fixedDeltaTime is the engine value captured
 * in OnInitContacts, so that method must run before fixed updates. The class also applies TV
 * settings, restarts the scene, quits, and hands loaded asset bundles to other objects. Handoff
 * goes through SendMessage to an OnReceiveLoadedBundle handler, which registers the bundle with
 * CYBEVIK_AssetManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CYBEVIK;
using CYBEVIK.Struct.Base;
using CYBEVIK.CrossPlatformInput;
using CYBEVIK.Asset;
using CYBEVIK.Util;
using CYBEVIK.Util.Debuger;

namespace CYBEVIK.App
{
	/// <summary>
	/// 应用程序入口
	/// </summary>
	public class CYBEVIK_App : CYBEVIK_Behaviour
    {
        /// <summary>
        /// 是否是TV版
        /// </summary>
        public static bool IS_TV_Version { get; set; }

        /// <summary>
        /// 
        /// 优化等级(不同平台优化等级不同，优化太深会导致流程错乱)
        /// 
        /// </summary>
        public static OptimizeLevel Optimize_Level { get; set; }

        /// <summary>
        /// 
        /// 游戏是否处于暂停状态
        /// 
        /// </summary>
        [TooltipAttribute("游戏是否处于暂停状态"), System.NonSerialized]
        public bool m_GamePaused = false;
        /// <summary>
        /// 
        /// 引擎初始化fixeTime值
        /// 
        /// </summary>
        private static float initialFixedTime;
        /// <summary>
        /// [当前速度系数]变化时间
        /// </summary>
        public static float fixedDeltaTime;
        /// <summary>
        /// [当前速度系数]变化时间
        /// </summary>
        public static float deltaTime;
        /// <summary>
        /// [正常速度系数]变化时间
        /// </summary>
        public static float realDeltaTime;
        /// <summary>
        /// [正常速度系数]现实实时时间
        /// </summary>
        public static float realtimeSinceStartup;
        /// <summary>
        /// [当前速度系数]游戏启动时间
        /// </summary>
        public static float timeSinceStartup;

        /// <summary>
        /// CYBEVIK_App 单例
        /// </summary>
        private static CYBEVIK_App M_Inst = null;
        /// <summary>
        /// CYBEVIK_App 单例（内部维护，不对外提供set接口）
        /// </summary>
        public static CYBEVIK_App Inst
        {
            get
            {
                if (M_Inst == null)
                {
                    // Looked up only while the cache is empty; if TopRoot carries no CYBEVIK_App,
                    // the result stays null and every access searches again.
                    M_Inst = CYBEVIK_NodeUtil.TopRoot.GetComponent<CYBEVIK_App>();
                }
                return M_Inst;
            }
            protected set { M_Inst = value; }
        }

        /// <summary>
        /// 
        /// 当自身被销毁是否删除[_Coroutines_]节点
        /// 
        /// </summary>
        [System.NonSerialized, TooltipAttribute("当自身被销毁是否删除[_Coroutines_]节点")]
        public bool m_destroyCoroutinesWhenExit = true;

        #region public method
        /// <summary>
        /// 初始化(记录引擎初始fixedDeltaTime值)
        /// </summary>
        protected override System.Collections.IEnumerator OnInitContacts()
        {
            // MoveNext runs the base coroutine only up to its first yield; anything after that
            // point in the base is not executed.
            base.OnInitContacts().MoveNext();

            // Captured once, so later changes to Time.fixedDeltaTime do not reach the static
            // fixedDeltaTime.
            initialFixedTime = Time.fixedDeltaTime;

            yield return null;
        }

        /// <summary>
        /// 处理逻辑逻辑处理
        /// </summary>
        protected override void OnUpdate()
        {
            if (!m_GamePaused)
            {
                // While paused, deltaTime keeps the zero written by setAppPaused.
                deltaTime = Time.deltaTime;
            }
            // Keeps the previous startup time, so realDeltaTime is the real time since the last
            // update: at 10.0 after 9.98 it becomes 0.02.
            float tRealDeltaTime = realtimeSinceStartup;
            realtimeSinceStartup = Time.realtimeSinceStartup;
            // Time.time follows timeScale, so it stops advancing while the game is paused.
            timeSinceStartup = Time.time;
            realDeltaTime = realtimeSinceStartup - tRealDeltaTime;
        }

        /// <summary>
        /// 处理针对物理引擎的FixedUpdate模式回调
        /// </summary>
        protected override void OnFixedUpdate()
        {
            if (!m_GamePaused)
            {
                // When not paused, the value is always the captured initial step.
                fixedDeltaTime = initialFixedTime;
            }
        }

        /// <summary>
        /// 根据当前发布平台处理应用程序初始化工作
        /// </summary>
        public static void DoPlatformConfig()
        {
            if (IS_TV_Version)
            {
                // TV builds use the deep optimization level and leave full-screen mode.
                Optimize_Level = OptimizeLevel.Deep;//深度优化
                Screen.fullScreen = false;//TV版，退出全屏模式
            }
        }

        /// <summary>
        /// 
        /// 应用程序事件监听
        /// 
        /// </summary>
        public static void StartEventsListeners()
        {
            CYBEVIK.CrossPlatformInput.CrossPlatformInputManager.StartKeyboardListener();
        }

        /// <summary>
        /// 
        /// 处理应用程序暂停
        /// 
        /// </summary>
        /// <param name="paused">是否暂停</param>
        public void setAppPaused(bool paused)
        {
            // After this block, m_GamePaused always equals paused; the comparison only skips a
            // redundant write.
            if (m_GamePaused != paused)
            {
                m_GamePaused = paused;
            }
            if (m_GamePaused)
            {
                // The statics are zeroed immediately, because OnUpdate and OnFixedUpdate skip
                // refreshing them while paused.
                Time.timeScale = 0;
                deltaTime = 0;
                fixedDeltaTime = 0;
            }
            else
            {
                // Resuming always restores a time scale of 1, whatever value it had before the
                // pause; deltaTime and fixedDeltaTime refill on the next callbacks.
                Time.timeScale = 1;
            }
        }

        /// <summary>
        /// 
        /// 重启当前场景
        /// 
        /// </summary>
        public void restartCurrentScene()
        {

            UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
            string name = scene.name;
            // Reloads the scene by name in the default single mode, which replaces the loaded
            // scenes.
            UnityEngine.SceneManagement.SceneManager.LoadScene(name);
        }

        /// <summary>
        /// 
        /// 退出程序
        /// 
        /// </summary>
        public void closeApp()
        {
            // Application.Quit has no effect in the Editor, which is what the following log line
            // reports.
            Application.Quit();
            CYBEVIK_Debug.Log("Quit is ignored in Editor!");
        }

        /// <summary>
        /// 销毁
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (m_destroyCoroutinesWhenExit)
            {
                // Removes the shared coroutine host node when this component is destroyed, unless
                // the flag was cleared.
                CYBEVIK_GlobalSingleton.Destroy("_Coroutines_");
            }
        }

        #region ABC（Asset bundle conversion）

        /// <summary>
        /// 
        /// 接收已加载的资源
        /// 
        /// </summary>
        /// <param name="value">资源包值</param>
        public void OnReceiveLoadedBundle(object value)
        {
            // Accepts only the two-element array built by SendLoadedBundle: the bundle at index 0
            // and its name at index 1; any other shape is ignored silently.
            if (value is System.Array)
            {
                System.Array bundle_objs = value as System.Array;
                if (bundle_objs.Length >= 2)
                {
                    AssetBundle bundle = bundle_objs.GetValue(0) as AssetBundle;
                    string bundleName = bundle_objs.GetValue(1) as string;
                    if (bundle != null && bundleName != null)
                    {
                        CYBEVIK_AssetManager.Inst.addLocalLoadedAssetBundle(bundle, bundleName);
                    }
                }
            }
        }


        /// <summary>
        /// 
        /// 发送已经加载好的资源包
        /// 
        /// </summary>
        public void SendLoadedBundle(GameObject targetGameObject, AssetBundle bundle, string bundleName)
        {
            if (targetGameObject == null || bundle == null || bundleName == null)
            {
                return;
            }
            // The element order must match what OnReceiveLoadedBundle reads: bundle first, then
            // name.
            System.Array bundle_objs = System.Array.CreateInstance(typeof(object), 2);
            bundle_objs.SetValue(bundle, 0);
            bundle_objs.SetValue(bundleName, 1);
            // Every script on the target that has OnReceiveLoadedBundle receives the array; with
            // DontRequireReceiver, a target with no handler raises no error.
            targetGameObject.SendMessage("OnReceiveLoadedBundle", bundle_objs, SendMessageOptions.DontRequireReceiver);
        }
        #endregion //ABC（Asset bundle conversion）
        #endregion //public method
    }
}
