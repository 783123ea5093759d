/*
 * Builds and holds the game's UI pages. Inst finds the instance once through
 * CYBEVIK_NodeUtil.MatchComponent and caches it. OnInitSelf loads eight page prefabs under this
 * object, with only the playing page active, and OnInitContacts loads the cursor and opens the
 * playing page. setCamera points the child Canvas at a given camera.
 */
using UnityEngine;

using CYBEVIK.Struct.Base;
using CYBEVIK.UserInterface;
using CYBEVIK.Asset;
using CYBEVIK.UI;

namespace Pro.UI
{
    public class UIPages : CYBEVIK_BehaviourBase
    {
        #region 对外静态属性
        // 单例
        public static UIPages M_Inst;
        public static UIPages Inst
        {
            get
            {
                // A null result is not cached, so the lookup is retried on each access until it
                // succeeds.
                if (M_Inst == null)
                {
                    M_Inst = CYBEVIK_NodeUtil.MatchComponent<UIPages>(Def.STR_UIPages);
                }
                return M_Inst;
            }
        }
        #endregion

        #region 对外成员
        [System.NonSerialized]
        [Tooltip("画布")]
        [Header("所有UI界面")]
        protected Canvas m_canvas;

        [System.NonSerialized]
        [Tooltip("游戏中界面")]
        public Page_Playing m_playingUI;

        [System.NonSerialized]
        [Tooltip("暂停界面")]
        public Page_Paused m_pausedUI;

        [System.NonSerialized]
        [Tooltip("重新开始询问对话框")]
        public Page_Dialog m_restartDialog;

        [System.NonSerialized]
        [Tooltip("退出游戏询问对话框")]
        public Page_Dialog m_exitGameDialog;

        [System.NonSerialized]
        [Tooltip("胜利界面")]
        public Page_Win m_GameWin;

        [System.NonSerialized]
        [Tooltip("胜利后的奖励界面")]
        public Page_Prize m_GamePrize;

        [System.NonSerialized]
        [Tooltip("失败界面")]
        public Page_Fail m_GameFail;

        [System.NonSerialized]
        [Tooltip("电池耗尽界面")]
        public Page_BatteryEmpty m_BatteryEmpty;
        #endregion

        #region 生命周期

        protected override System.Collections.IEnumerator OnInitSelf()
        {
            // Advances the base coroutine one step, running its code up to its first yield before
            // this method continues.
            base.OnInitSelf().MoveNext();

            m_canvas = GetComponentInChildren<Canvas>();

            m_playingUI = loadPage<Page_Playing>("Page_Playing", true);
            // Each page comes from the prefab "uis/" plus its name; a missing prefab or missing
            // component leaves the field null.
            m_pausedUI = loadPage<Page_Paused>("Page_Paused");
            m_restartDialog = loadPage<Page_Dialog>("Dialog_Restart");
            m_exitGameDialog = loadPage<Page_Dialog>("Dialog_ExitGame");
            m_GameWin = loadPage<Page_Win>("Page_Win");
            m_GamePrize = loadPage<Page_Prize>("Page_Prize");
            m_GameFail = loadPage<Page_Fail>("Page_Fail");
            m_BatteryEmpty = loadPage<Page_BatteryEmpty>("Page_BatteryEmpty");
            this.AddWaitingInit(m_playingUI, CYBEVIK_InitState.AllInited);
            yield return null;
        }

        protected override System.Collections.IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();

            // 加载鼠标
            CYBEVIK_UICursor.LoadCursor(GetComponent<Canvas>());

            // 打开指定的页面
            m_playingUI.Open();

            yield return null;
        }

        protected override void OnUpdate()
        {

        }
        #endregion

        #region 工具函数
        protected T loadPage<T>(string pageName, bool setActive) where T : Page_Base
        {
            T page = null;
            if(pageName != null)
            {
                string prefabName = "uis/" + pageName;
                GameObject obj = CYBEVIK_Resource.LoadGameObject(prefabName);
                if(obj != null)
                {
                    RectTransform tran = obj.transform as RectTransform;
                    // SetParent keeps the world transform by default, so position, offsets and
                    // scale are reset below to fit the parent.
                    tran.SetParent(m_transform);

                    tran.anchoredPosition = Vector2.zero;
                    // Zero offsets put the rect's edges on its anchors, so a stretch-anchored page
                    // fills its parent.
                    tran.offsetMax = Vector2.zero;
                    tran.offsetMin = Vector2.zero;
                    tran.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                    page = tran.GetComponent<T>();

                    obj.SetActive(setActive);
                }
            }
            return page;
        }

        protected T loadPage<T>(string pageName) where T : Page_Base
        {
            return loadPage<T>(pageName, false);
        }

        public void setCamera(Camera camera, float planeDis = 1)
        {
            // Finds the Canvas lazily, so this works even if called before OnInitSelf; without a
            // Canvas the call does nothing.
            if (m_canvas == null)
            {
                m_canvas = GetComponentInChildren<Canvas>();
            }

            if(m_canvas != null)
            {
                m_canvas.worldCamera = camera;
                // planeDistance only matters when the Canvas render mode is Screen Space - Camera.
                m_canvas.planeDistance = planeDis;
            }
        }
        #endregion
    }
}
