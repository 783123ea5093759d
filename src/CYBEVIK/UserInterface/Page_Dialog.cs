/*
 * Dialog page with a confirm button: confirming closes the dialog the same way the back button
 * does, then runs the action passed to Open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CYBEVIK.Util;
using System;

namespace CYBEVIK.UserInterface
{
    public class Page_Dialog : Page_Base
    {
        /// <summary>
        /// The confirm button of page.
        /// </summary>
        [Tooltip("本页的确认按钮")]
        [SerializeField]
        public Button m_buttonConfirm;

        protected override System.Collections.IEnumerator OnInitContacts()
        {
            // MoveNext runs the base coroutine only up to its first yield.
            base.OnInitContacts().MoveNext();
            yield return null;
        }

        public override void Open(PageOpenMode mode, System.Action sourceAction, Page_Base fromPage)
        {
            base.Open(mode, sourceAction, fromPage);

            if (m_buttonConfirm != null)
            {
                // Removing and then adding keeps reopening from stacking Confirm listeners, and
                // this runs even when base.Open ignored the call.
                m_buttonConfirm.onClick.RemoveListener(Confirm);
                m_buttonConfirm.onClick.AddListener(Confirm);
            }
        }

        public virtual void Confirm()
        {
            // Closing first makes the source page current before the action runs, and the action
            // still runs if the dialog was not current and Close did nothing.
            Close();
            if (m_sourceAction != null)
            {
                m_sourceAction();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            ClearButtonClickEvents(m_buttonConfirm);
        }
    }
}
