/*
 * Runs bound callbacks when a named virtual button is released. A lazily created singleton loops
 * once per frame: it asks every per-key CYBEVIK_HandleEventGroup to collect the handlers due to
 * fire, then executes them. A group contributes only when CrossPlatformInputManager.OnButtonUp
 * reports its key, and each of its handlers contributes only if its target GameObject is active in
 * the hierarchy. Handlers whose target was destroyed are dropped each frame. Collecting first and
 * executing afterwards means a callback that binds a new key does not change M_Events while it is
 * being enumerated.
 */
using CYBEVIK.Struct.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CYBEVIK.CrossPlatformInput
{
    public class CYBEVIK_InputEventsManager : CYBEVIK_CoroutineLooper
    {
        public static CYBEVIK_InputEventsManager M_Inst;
        public static string KEY_Enter = "Submit";
        public static string KEY_Back = "Cancel";
        private CYBEVIK_InputEventsManager()
        {

        }

        /// <summary>
        /// The constructor is private, so the only instance comes from here. The first access
        /// creates it and starts its loop.
        /// </summary>
        public static CYBEVIK_InputEventsManager Inst
        {
            get
            {
                if (M_Inst==null)
                {
                    M_Inst = new CYBEVIK_InputEventsManager();
                    M_Inst.StartLoop();
                }
                return M_Inst;
            }
        }
        Dictionary<string, CYBEVIK_HandleEventGroup> M_Events = new Dictionary<string, CYBEVIK_HandleEventGroup>();
        protected override IEnumerator LoopUpdate()
        {
            while (m_isLooping)
            {
                // Cleared every frame, so each handler object is queued at most once per frame.
                m_eventsCalls.Clear();
                foreach (string virtualKey in M_Events.Keys)
                {
                    CYBEVIK_HandleEventGroup handler = M_Events[virtualKey];
                    handler.checkEventCalls(m_eventsCalls);
                    
                }
                foreach (CYBEVIK_HandleEvent handler in m_eventsCalls)
                {
                    handler.excute();

                }
                yield return null;
            }
            yield return null;
        }

        List<CYBEVIK_HandleEvent> m_eventsCalls = new List<CYBEVIK_HandleEvent>();

        /// <summary>
        /// A null key or target is ignored. Binding the same Action to the same target twice adds
        /// it once.
        /// </summary>
        public void bindEvent(string virtualKey, GameObject target, Action _event)
        {
            if (virtualKey==null||target==null)
            {
                return;
            }
            CYBEVIK_HandleEventGroup handler = this.getHandler(virtualKey);
            handler.bindEvent(target,_event);
            
        }

        /// <summary>
        /// Creates the group on first use, so merely asking for a key makes the loop start checking
        /// it.
        /// </summary>
        public CYBEVIK_HandleEventGroup getHandler(string virtualKey)
        {
            if (virtualKey == null)
            {
                return null;
            }
            CYBEVIK_HandleEventGroup handleEvents = null;
            M_Events.TryGetValue(virtualKey, out handleEvents);
            if (handleEvents == null)
            {
                handleEvents = new CYBEVIK_HandleEventGroup(virtualKey);
                M_Events.Add(virtualKey, handleEvents);
            }
            return handleEvents;
        }
    }
    public class CYBEVIK_HandleEvent
    {
        public GameObject m_target;
        public List<Action> m_events = new List<Action>();
        public CYBEVIK_HandleEvent(GameObject target)
        {
            m_target = target;
        }
        public void bindEvent(Action _event)
        {
            // Delegate equality compares the method and its target, so the same method on the same
            // instance is stored only once.
            if (!m_events.Contains(_event))
            {
                m_events.Add(_event);
            }
        }
        public void excute()
        {
            // Iterating a snapshot lets a callback bind more actions without breaking this loop.
            // New actions run from the next release on.
            foreach (Action _event in m_events.ToArray())
            {
                _event();
            }
        }

        public void checkEventCalls(List<CYBEVIK_HandleEvent> m_eventsCalls)
        {
            // Inactive targets stay bound and fire again once they are reactivated.
            if (this.m_target.activeInHierarchy)
            {
                m_eventsCalls.Add(this);
            }
        }

        public bool isDestroyed()
        {
            // Unity's overloaded == makes a destroyed GameObject compare equal to null, which is
            // what marks a handler for removal.
            if (m_target==null)
            {
                return true;
            }
            return false;
        }
    }

    public class CYBEVIK_HandleEventGroup
    {
        string m_virtualKey;
        /// <summary>
        /// Keyed by the target's GetHashCode, so one handler collects every action bound to the
        /// same GameObject.
        /// </summary>
        public Dictionary<int, CYBEVIK_HandleEvent> m_eventHandlers = new Dictionary<int, CYBEVIK_HandleEvent>();
        List<int> m_removeList = new List<int>();
        public CYBEVIK_HandleEventGroup(string virtualKey)
        {
            m_virtualKey = virtualKey;
        }

        public void bindEvent(GameObject target, Action _event)
        {
            if (target == null)
            {
                return;
            }
           
            CYBEVIK_HandleEvent handler = this.getHandler(target);
            handler.bindEvent(_event);

        }

        public CYBEVIK_HandleEvent getHandler(GameObject target)
        {
            if (target == null)
            {
                return null;
            }

            int hash_code = target.GetHashCode();
            CYBEVIK_HandleEvent handleEvent = null;
            m_eventHandlers.TryGetValue(hash_code, out handleEvent);
            if (handleEvent == null)
            {
                handleEvent = new CYBEVIK_HandleEvent(target);
                m_eventHandlers.Add(hash_code, handleEvent);
            }
            return handleEvent;
        }

        public void checkEventCalls(List<CYBEVIK_HandleEvent> m_eventsCalls)
        {
            // Cleanup runs every frame, whether or not the key was released.
            checkClean();
            if (!CrossPlatformInputManager.OnButtonUp(m_virtualKey))
                return;

            foreach (CYBEVIK_HandleEvent handler in m_eventHandlers.Values)
            {
                handler.checkEventCalls(m_eventsCalls);
            }
        }
        /// <summary>
        /// Two passes are needed because removing entries from a Dictionary while enumerating it
        /// throws.
        /// </summary>
        protected void checkClean()
        {
            m_removeList.Clear();
            foreach (KeyValuePair<int, CYBEVIK_HandleEvent> kv in m_eventHandlers)
            {
                int hashCode = kv.Key;
                CYBEVIK_HandleEvent handler = kv.Value;
                if (handler.isDestroyed())
                {
                    m_removeList.Add(hashCode);
                }
            }
            foreach (int hash_code in m_removeList)
            {
                m_eventHandlers.Remove(hash_code);
            }
        }
    }

}
