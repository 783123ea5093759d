/*
 * Shows a loading page with a progress indicator while queued loading work completes. Callers hand
 * in waiting queues, built directly or from components or load functions; the first call starts
 * one polling coroutine, and later calls share it through m_watingCoroutine. Each frame the
 * coroutine drops finished queues and merges the rest into one percentage that only moves upward.
 * When no queue remains, it shows full progress, waits briefly and hides the page. OnInitSelf
 * locates the page and its indicator from the first configured path.
 */
using System.Collections;
using System.Collections.Generic;

using CYBEVIK.Asset;
using CYBEVIK.Struct.Base;
using CYBEVIK.Util;
using Pro.UI;
using Pro.Asset;
using UnityEngine;

namespace Pro.Masters
{
    /// <summary>
    /// 加载功能类统一管理功能的类
    /// </summary>
    public class LoadMaster : CYBEVIK_AssetCreator
    {

        public static LoadMaster Inst;

        [System.NonSerialized]
        [Tooltip("默认第一个加载的GameObject节点为Loading页面")]
        protected Transform m_loadingPage = null;

        [System.NonSerialized]
        [Tooltip("加载进度指示器")]
        protected UIIndicator m_percentIndicator = null;

        /// <summary>
        /// Non-null while loadProcessQueues is running, which keeps later queues from starting a
        /// second coroutine.
        /// </summary>
        private IEnumerator m_watingCoroutine = null;

        [System.NonSerialized]
        [Tooltip("所有当前存在的等待加载队列")]
        protected List<CYBEVIK_WatingQueue> m_waitingQueues = new List<CYBEVIK_WatingQueue>();

        protected override IEnumerator OnInitSelf()
        {
            base.OnInitSelf().MoveNext();

            // The first configured path, with its leading slash trimmed, names the loading page
            // under this transform.
            if(m_paths != null && m_paths.Length > 0 && m_paths[0] != null)
            {
                string str_loading = CYBEVIK_MiscUtil.TrimLeftSlash(m_paths[0]);
                m_loadingPage = CYBEVIK_NodeUtil.Find(str_loading, m_transform);
            }

            if(null != m_loadingPage)
            {
                CYBEVIK_NodeUtil.restRectTransform(m_loadingPage as RectTransform);
                m_loadingPage.gameObject.SetActive(false);

                // Passing true also finds the indicator while the page is still inactive.
                m_percentIndicator = m_loadingPage.GetComponentInChildren<UIIndicator>(true);
            }

            yield return null;
        }

        public void waitForLoading(CYBEVIK_WatingQueue queue)
        {
            // Null queues are ignored; a queue added while the coroutine runs is picked up on its
            // next frame.
            if (null == queue) { return; }

            m_waitingQueues.Add(queue);

            if (null == m_watingCoroutine)
            {
                m_watingCoroutine = loadProcessQueues();
                StartCoroutine(m_watingCoroutine);
            }
        }

        public void waitForLoading(params CYBEVIK_BehaviourBase[] loadComponents)
        {
            CYBEVIK_WatingQueue q = CYBEVIK_WatingQueue.CreateQueue(loadComponents);
            waitForLoading(q);
        }

        public void waitForLoading(params CYBEVIK_WatingQueue.LoadFunction[] loadFunctions)
        {
            CYBEVIK_WatingQueue q = CYBEVIK_WatingQueue.CreateQueue(loadFunctions);
            waitForLoading(q);
        }

        protected IEnumerator loadProcessQueues()
        {
            toggleLoadingUI(true);

            // Starts at 5% so the bar shows movement before any queue reports progress.
            float totalPercent = 0.05f;
            showLoadingUI_Percent(totalPercent);

            int finishedCount = 0;

            while (m_waitingQueues.Count > 0)
            {
                float sumLeftPercent = 0;

                for (int i = 0; i < m_waitingQueues.Count; i++)
                {
                    CYBEVIK_WatingQueue queueI = m_waitingQueues[i];

                    float percentI = queueI.checkLoadPercent();
                    // Removing at i and stepping i back keeps the next queue from being skipped.
                    if (percentI >= 1)
                    {
                        m_waitingQueues.RemoveAt(i);
                        i--;

                        finishedCount++;
                    }
                    else
                    {
                        sumLeftPercent += percentI;
                    }
                }

                int leftCount = m_waitingQueues.Count;
                if (0 == leftCount) { break; }

                int totalCount = leftCount + finishedCount;
                // With 2 queues finished and one left adding 0.5, the value is (2 + 0.5) / 3
                // = 0.833.
                float newPercent = (finishedCount + sumLeftPercent) / ((float)totalCount);

                // The shown value never drops: one queue at 0.6 shows 0.6, and a new queue added
                // at 0 computes (0.6 + 0) / 2 = 0.3, so 0.6 stays on screen.
                if (newPercent > totalPercent)
                {
                    totalPercent = newPercent;
                    showLoadingUI_Percent(totalPercent);
                }

                yield return null;
            }

            showLoadingUI_Percent(1);
            yield return new WaitForSeconds(0.1f);

            // Cleared before hiding, so the next waitForLoading call starts a fresh coroutine.
            m_watingCoroutine = null;
            toggleLoadingUI(false);

            yield return null;
        }

        protected void toggleLoadingUI(bool show = true)
        {
            if(null != m_loadingPage)
            { m_loadingPage.gameObject.SetActive(show); }

            // The indicator is reset each time the page is shown, before percentages arrive.
            if (show && null != m_percentIndicator)
            { m_percentIndicator.init(); }
        }

        protected void showLoadingUI_Percent(float percent)
        {
            if (null != m_percentIndicator)
            { m_percentIndicator.indicatePercent(percent); }
        }

    }
}
