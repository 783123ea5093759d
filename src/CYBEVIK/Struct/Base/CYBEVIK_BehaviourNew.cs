/*
 * Base behaviour with a single synchronous init. Awake calls DoInit, which runs OnInit once and
 * sets m_isInited, and Update forwards to OnUpdate only after that. DoInit is public and guarded,
 * so an earlier explicit call makes the later Awake call do nothing.
 */
using CYBEVIK.Util.Debuger;
using UnityEngine;

namespace CYBEVIK.Struct.Base
{
    /// <summary>
    /// 新的版本 逻辑都写在OnUpdate 里面
    /// </summary>
    public abstract class CYBEVIK_BehaviourNew : MonoBehaviour
    {

        [System.NonSerialized, Tooltip("自身变换对象")]
        public Transform m_transform;

        [System.NonSerialized, Tooltip("是否初始化完成")]
        protected bool m_isInited;

        protected CYBEVIK_BehaviourNew() { }

        public bool IsInited
        {
            get
            {
                return m_isInited;
            }
        }

        protected virtual void Awake()
        {
            DoInit();
        }

        protected virtual void Update()
        {
            if (!IsInited)
            {
                return;
            }
            OnUpdate();
        }

        public void DoInit()
        {
            if (m_isInited)
            {
                return;
            }
            OnInit();
            m_isInited = true;
        }


        protected virtual void OnUpdate() { }

        protected virtual void OnInit()
        {
            // m_transform is set only here, so an override of OnInit that does not call this base
            // leaves it null.
            m_transform = transform;
        }

    }
}
