/*
 * Extends Unity's EventTrigger to send UI pointer, drag, move, scroll and selection callbacks out
 * as C# events that carry the owning GameObject. EventsOf gets or adds the component, so many
 * callers share one trigger per object. Each override raises its event only when it has
 * subscribers, the owner reference is set, and the owner is active in the hierarchy. The overrides
 * do not call the base methods, so entries in the inherited triggers list never fire for these
 * callbacks. clearAll removes every subscriber at once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using CYBEVIK.IO;
using System;

namespace CYBEVIK.Events
{
    /// <summary>
    /// 扩展EventTrigger功能，避免重复挂载EventTrigger监听列表，同时增加可以自动清除功能
    /// </summary>
    public class CYBEVIK_EventTrigger : EventTrigger
    {
        /// <summary>
        /// Assigned only when EventsOf creates the component; a trigger added any other way keeps
        /// it null and never raises events.
        /// </summary>
        private GameObject m_gameObject;
        public event Action<GameObject, PointerEventData> Evt_OnPointerEnter;
        public event Action<GameObject, PointerEventData> Evt_OnPointerDown;
        public event Action<GameObject, PointerEventData> Evt_OnPointerUp;
        public event Action<GameObject, PointerEventData> Evt_OnPointerExit;
        public event Action<GameObject, PointerEventData> Evt_OnPointerClick;
        public event Action<GameObject, PointerEventData> Evt_OnInitDrag;
        public event Action<GameObject, PointerEventData> Evt_OnBeginDrag;
        public event Action<GameObject, PointerEventData> Evt_OnDrag;
        public event Action<GameObject, AxisEventData> Evt_OnMove;
        public event Action<GameObject, PointerEventData> Evt_OnDrop;
        public event Action<GameObject, PointerEventData> Evt_OnEndDrag;
        public event Action<GameObject, PointerEventData> Evt_OnScroll;
        public event Action<GameObject, BaseEventData> Evt_OnSelect;
        public event Action<GameObject, BaseEventData> Evt_OnDeselect;

        /// <summary>
        /// 获取指定对象上的事件触发器组件，如果没有将自动创建该组件
        /// </summary>
        public static CYBEVIK_EventTrigger EventsOf(GameObject gameObject)
        {
            // Unity's == also treats a destroyed object as null.
            if (gameObject == null)
                return null;
            // An existing trigger is reused, so subscribers from different callers collect on the
            // same events.
            CYBEVIK_EventTrigger ev = gameObject.GetComponent<CYBEVIK_EventTrigger>();
            if (ev == null)
            {
                ev = gameObject.AddComponent<CYBEVIK_EventTrigger>();
                // Must be set here because every override checks this field before raising its
                // event.
                ev.m_gameObject = gameObject;
            }
            return ev;
        }
        /// <summary>
        /// 清除所有事件监听列表
        /// </summary>
        public void clearAll()
        {
            // Setting the events to null is allowed inside the class; outside code can only add or
            // remove handlers.
            Evt_OnPointerEnter = null;
            Evt_OnPointerDown = null;
            Evt_OnPointerUp = null;
            Evt_OnPointerExit = null;
            Evt_OnPointerClick = null;
            Evt_OnInitDrag = null;
            Evt_OnBeginDrag = null;
            Evt_OnDrag = null;
            Evt_OnMove = null;
            Evt_OnDrop = null;
            Evt_OnEndDrag = null;
            Evt_OnScroll = null;
            Evt_OnSelect = null;
            Evt_OnDeselect = null;
        }
        public override void OnPointerEnter(PointerEventData eventData)
        {
            // activeInHierarchy is false when any parent is inactive, so events are suppressed
            // then too.
            if (Evt_OnPointerEnter != null && m_gameObject != null && m_gameObject.activeInHierarchy)
            {
                Evt_OnPointerEnter(m_gameObject, eventData);
            }
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (Evt_OnPointerDown != null && m_gameObject != null && m_gameObject.activeInHierarchy)
            {
                Evt_OnPointerDown(m_gameObject, eventData);
            }
        }
        public override void OnPointerUp(PointerEventData eventData)
        {
            if (Evt_OnPointerUp != null && m_gameObject != null && m_gameObject.activeInHierarchy)
            {
                Evt_OnPointerUp(m_gameObject, eventData);
            }
        }
        public override void OnPointerExit(PointerEventData eventData)
        {
            if (Evt_OnPointerExit != null && m_gameObject != null && m_gameObject.activeInHierarchy)
            {
                Evt_OnPointerExit(m_gameObject, eventData);
            }
        }
        public override void OnPointerClick(PointerEventData eventData)
        {
            if (Evt_OnPointerClick != null && m_gameObject != null && m_gameObject.activeInHierarchy)
            {
                Evt_OnPointerClick(m_gameObject, eventData);
            }
        }
        /// <summary>
        /// Unity's potential-drag callback is raised as Evt_OnInitDrag.
        /// </summary>
        public override void OnInitializePotentialDrag(PointerEventData eventData)
        {
            if (Evt_OnInitDrag != null && m_gameObject != null && m_gameObject.activeInHierarchy)
            {
                Evt_OnInitDrag(m_gameObject, eventData);
            }
        }
        public override void OnBeginDrag(PointerEventData eventData)
        {
            if (Evt_OnBeginDrag != null && m_gameObject != null && m_gameObject.activeInHierarchy)
            {
                Evt_OnBeginDrag(m_gameObject, eventData);
            }
        }
        public override void OnDrag(PointerEventData eventData)
        {
            if (Evt_OnDrag != null && m_gameObject != null && m_gameObject.activeInHierarchy)
            {
                Evt_OnDrag(m_gameObject, eventData);
            }
        }
        /// <summary>
        /// Move navigation sends AxisEventData instead of PointerEventData.
        /// </summary>
        public override void OnMove(AxisEventData eventData)
        {
            if (Evt_OnMove != null && m_gameObject != null && m_gameObject.activeInHierarchy)
            {
                Evt_OnMove(m_gameObject, eventData);
            }
        }
        public override void OnDrop(PointerEventData eventData)
        {
            if (Evt_OnDrop != null && m_gameObject != null && m_gameObject.activeInHierarchy)
            {
                Evt_OnDrop(m_gameObject, eventData);
            }
        }
        public override void OnEndDrag(PointerEventData eventData)
        {
            if (Evt_OnEndDrag != null && m_gameObject != null && m_gameObject.activeInHierarchy)
            {
                Evt_OnEndDrag(m_gameObject, eventData);
            }
        }
        public override void OnScroll(PointerEventData eventData)
        {
            if (Evt_OnScroll != null && m_gameObject != null && m_gameObject.activeInHierarchy)
            {
                Evt_OnScroll(m_gameObject, eventData);
            }
        }
        /// <summary>
        /// Selection callbacks carry only BaseEventData.
        /// </summary>
        public override void OnSelect(BaseEventData eventData)
        {
            if (Evt_OnSelect != null && m_gameObject != null && m_gameObject.activeInHierarchy)
            {
                Evt_OnSelect(m_gameObject, eventData);
            }
        }
        /// <summary>
        /// Like the other overrides, this raises nothing while the owner is inactive.
        /// </summary>
        public override void OnDeselect(BaseEventData eventData)
        {
            if (Evt_OnDeselect != null && m_gameObject != null && m_gameObject.activeInHierarchy)
            {
                Evt_OnDeselect(m_gameObject, eventData);
            }
        }
    }
}
