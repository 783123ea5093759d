/*
 * Keeps one page current at a time through the static M_PageCurrent. Open makes a page current and
 * can hide the page it came from, and Close hides the current page and brings that source page
 * back. DoOpen and DoClose handle activation, the cursor and the static field, while the public
 * Open and Close decide which pages they act on. OnShown is put off until the first OnUpdate in
 * which the page is current, and OnHidden fires only for a page whose OnShown already ran.
 */
using UnityEngine;
using CYBEVIK.Util;
using UnityEngine.UI;
using CYBEVIK.UI;
using CYBEVIK.Struct.Base;

namespace CYBEVIK.UserInterface
{
    public class Page_Base : CYBEVIK_BehaviourBase
    {
        /// <summary>
        /// The default button when first shown;
        /// used as default of cursor when first shown.
        /// </summary>
        [SerializeField]
        [Tooltip("本页的默认选中按钮，用于默认选中光标")]
        public Button m_buttonDefault;

        /// <summary>
        /// The back button to get back to last page.
        /// </summary>
        [Tooltip("本页的回退按钮，用于回退到上个页面")]
        [SerializeField]
        public Button m_buttonBack;

        /// <summary>
        /// The cache reference of gameobject that attach to this component.
        /// </summary>
        [System.NonSerialized]
        protected GameObject m_gameObj;

        /// <summary>
        /// Current shown page in the game.
        /// </summary>
        [System.NonSerialized]
        [Tooltip("全局当前页面")]
        public static Page_Base M_PageCurrent;

        /// <summary>
        /// The source page of this page.
        /// </summary>
        [System.NonSerialized]
        [Tooltip("本页的前一页面")]
        protected Page_Base m_fromPage;

        /// <summary>
        /// The action from last page.
        /// </summary>
        [System.NonSerialized]
        [Tooltip("前一个页面传入的动作")]
        protected System.Action m_sourceAction;

        /// <summary>
        /// If if is shown.
        /// </summary>
        [System.NonSerialized]
        [Tooltip("是否显示")]
        protected bool m_isShown;

        protected override void OnUpdate()
        {
            // Fires OnShown once per showing, on the first update after DoOpen made this page
            // current, so isShown stays false until then.
            if (!m_isShown && M_PageCurrent == this)
            {
                OnShown();
                m_isShown = true;
            }
        }

        public virtual void Open(PageOpenMode mode, System.Action sourceAction, Page_Base fromPage)
        {
            // Opening the current page again is ignored, which keeps the source page and action it
            // was first opened with.
            if (M_PageCurrent == this)
            {
                return;
            }
            m_fromPage = fromPage;
            m_sourceAction = sourceAction;
            // With no explicit source, the page that was current before this call becomes the one
            // Close returns to.
            if (m_fromPage == null)
            {
                m_fromPage = M_PageCurrent;
            }

            if (m_buttonBack != null)
            {
                // Removing first keeps repeated opens from registering Close more than once.
                m_buttonBack.onClick.RemoveListener(Close);
                m_buttonBack.onClick.AddListener(Close);
            }
            // DoClose rather than Close, so the source is hidden without reopening its own source.
            // In other modes the source stays active, and because its m_isShown is still true,
            // OnShown does not fire again when Close makes it current.
            if (mode == PageOpenMode.HideOrg && m_fromPage != null)
            {
                m_fromPage.DoClose();
            }

            DoOpen();
        }

        public void Open(PageOpenMode mode, System.Action sourceAction)
        {
            Open(mode, sourceAction, null);
        }

        public void Open(PageOpenMode mode)
        {
            Open(mode, null, null);
        }

        public void Open()
        {
            Open(PageOpenMode.HideOrg, null, null);
        }

        public virtual void Close()
        {
            // Only the current page can close. Its source is brought back with DoOpen, which
            // leaves that page's own source and listeners unchanged.
            if (M_PageCurrent != this)
            {
                return;
            }
            DoClose();
            if (m_fromPage != null)
            {
                m_fromPage.DoOpen();
            }
        }

        void DoOpen()
        {
            if (m_gameObj == null)
            {
                m_gameObj = gameObject;
            }
            M_PageCurrent = this;
            m_gameObj.SetActive(true);
            // A page with a default button shows the cursor and selects that button, and a page
            // without one hides the cursor.
            if (m_buttonDefault != null)
            {
                CYBEVIK_UICursor.ShowCurSor();
                CYBEVIK_UICursor.Select(m_buttonDefault);
            }
            else
            {
                CYBEVIK_UICursor.HideCurSor();
            }
        }

        void DoClose()
        {
            // A page that never reached its first update after opening is deactivated without OnHidden.
            if (m_isShown)
            {
                OnHidden();
                m_isShown = false;
            }
            if (m_gameObj == null)
            {
                m_gameObj = gameObject;
            }
            m_gameObj.SetActive(false);
            // Cleared only if this page is current, so when Open hides the current source page,
            // M_PageCurrent is null until the new page's DoOpen sets it.
            if (M_PageCurrent == this)
            {
                M_PageCurrent = null;
            }
            CYBEVIK_UICursor.HideCurSor();
        }

        protected virtual void OnShown()
        {
        }

        protected virtual void OnHidden()
        {
        }

        public bool isShown()
        {
            return m_isShown;
        }

        public static void ClearButtonClickEvents(Button button)
        {
            if (button != null)
            {
                button.onClick.RemoveAllListeners();
            }
        }

        protected virtual void OnDestroy()
        {
            // RemoveAllListeners drops the Close listener added by Open together with any other
            // runtime listeners on these buttons.
            ClearButtonClickEvents(m_buttonDefault);
            ClearButtonClickEvents(m_buttonBack);
        }
    }
}
