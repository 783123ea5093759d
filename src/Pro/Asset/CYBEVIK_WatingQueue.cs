/*
 * Combines a sequence of loading steps into one overall progress value. Each element wraps either
 * a CYBEVIK_BehaviourBase whose init progress is read, or a coroutine-style function stepped once
 * per progress check. Queues come only from the CreateQueue factories, which drop null inputs and
 * return null when nothing usable remains. checkLoadPercent polls the current element, moves past
 * each one reporting 1 or more, and turns the position into a 0..1 fraction. It has to be called
 * repeatedly, since function elements advance only when polled.
 */
using CYBEVIK.Struct.Base;

using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using CYBEVIK.Util.Debuger;

namespace Pro.Asset
{
    public abstract class CYBEVIK_WaitingElement
    {
        public abstract float checkProcess();
        public abstract bool isFinished();
    }
    /// <summary>
    /// A null component counts as finished, with progress 1.
    /// </summary>
    public class CYBEVIK_WaitingElement_Componenent : CYBEVIK_WaitingElement
    {
        private CYBEVIK_BehaviourBase m_componenebt;
        public CYBEVIK_WaitingElement_Componenent(CYBEVIK_BehaviourBase comp)
        {
            m_componenebt = comp;
        }
        public override bool isFinished()
        {
            if (m_componenebt != null)
            {
                return m_componenebt.IsAllInited;
            }
            return true;
        }
        public override float checkProcess()
        {
            if (m_componenebt != null)
            {
                return m_componenebt.InitProcess;
            }
            return 1.0f;
        }
    }

    public class WaitingElement_Function : CYBEVIK_WaitingElement
    {
        private IEnumerator m_loadFucResult;

        private CYBEVIK_LoadPercent m_loadPercent = new CYBEVIK_LoadPercent();

        /// <summary>
        /// The function is invoked here, so its enumerator exists from construction; for an
        /// iterator method, the body first runs on the first checkProcess.
        /// </summary>
        public WaitingElement_Function(CYBEVIK_WatingQueue.LoadFunction func)
        {
            m_loadFucResult = func(m_loadPercent);
        }

        public override bool isFinished()
        {
            // Done when the enumerator has ended or the function set the shared percent to 1 or
            // more.
            return (m_loadFucResult == null || m_loadPercent.m_percent >= 1.0f);
        }
        /// <summary>
        /// Each call advances the enumerator one step. Once it ends, the reference is dropped and 1
        /// is returned, so it must not be polled again; checkLoadPercent moves on as soon as an
        /// element reports 1.
        /// </summary>
        public override float checkProcess()
        {
            if (m_loadFucResult.MoveNext())
            {
                return m_loadPercent.m_percent;
            }
            else
            {
                m_loadFucResult = null;
                return 1.0f;
            }
        }
    }

    public class CYBEVIK_WatingQueue
    {
        /// <summary>
        /// m_count tracks the list size after each addElement. m_loadingIndex is the element being
        /// polled and equals m_count once all are done.
        /// </summary>
        private int m_count;
        private int m_loadingIndex;
        private List<CYBEVIK_WaitingElement> m_queuedElements = new List<CYBEVIK_WaitingElement>();
        protected CYBEVIK_WatingQueue()
        {
            m_count = 0;
            m_loadingIndex = 0;
        }

        public int LoadingID { get { return m_loadingIndex; } }
        public int Count { get { return m_count; } }

        protected void addElement(CYBEVIK_WaitingElement element)
        {
            m_queuedElements.Add(element);
            m_count = m_queuedElements.Count;
        }

        /// <summary>
        /// Null components are skipped, and input that is empty or all null returns null, so
        /// callers must check the result.
        /// </summary>
        public static CYBEVIK_WatingQueue CreateQueue(params CYBEVIK_BehaviourBase[] loadComponents)
        {
            if (loadComponents == null || loadComponents.Length == 0)
            {
                return null;
            }
            CYBEVIK_WatingQueue queue = new CYBEVIK_WatingQueue();
            foreach (CYBEVIK_BehaviourBase comp in loadComponents)
            {
                if (comp != null)
                {
                    CYBEVIK_WaitingElement_Componenent component = new CYBEVIK_WaitingElement_Componenent(comp);
                    queue.addElement(component);
                }
            }
            if (queue.Count == 0)
            {
                return null;
            }
            return queue;
        }

        public delegate IEnumerator LoadFunction(CYBEVIK_LoadPercent percent);

        public static CYBEVIK_WatingQueue CreateQueue(params LoadFunction[] loadFunctions)
        {
            if (loadFunctions == null || loadFunctions.Length == 0)
            {
                return null;
            }
            CYBEVIK_WatingQueue queue = new CYBEVIK_WatingQueue();
            foreach (LoadFunction loadFunc in loadFunctions)
            {
                if (loadFunc != null)
                {
                    WaitingElement_Function wfunc = new WaitingElement_Function(loadFunc);
                    queue.addElement(wfunc);
                }
            }
            if (queue.Count == 0)
            {
                return null;
            }
            return queue;
        }

        /// <summary>
        /// With 4 elements, the first done and the second at 0.5, the index becomes 1 and the
        /// result is (1 + 0.5) / 4 = 0.375. The loop polls the next element in the same call, so
        /// several quick elements can finish in one check. Once the index reaches Count, later
        /// calls return 1 without polling.
        /// </summary>
        public float checkLoadPercent()
        {

            CYBEVIK_WaitingElement curElement = null;
            float curPercent = 0;
            if (m_loadingIndex >= 0 && m_loadingIndex < m_count)
            {
                curElement = m_queuedElements[m_loadingIndex];
                curPercent = curElement.checkProcess();

                while (curPercent >= 1f)
                {
                    m_loadingIndex++;
                    if (m_loadingIndex < m_count)
                    {
                        curElement = m_queuedElements[m_loadingIndex];
                        curPercent = curElement.checkProcess();
                    }
                    else
                    {
                        break;
                    }
                }
            }

            float totalPercent;
            if (m_loadingIndex < m_count)
            {
                totalPercent = Mathf.Clamp((m_loadingIndex + curPercent) / m_count, 0, 1);
            }
            else
            {
                totalPercent = 1f;
            }
            return totalPercent;
        }
    }
}
