/*
 * Base MonoBehaviour that runs a staged initialisation and holds back per-frame logic until it
 * finishes. Awake calls OnPreInit for reference setup, and Start launches DoInit as a coroutine on
 * the shared runner from CYBEVIK_GlobalSingleton. DoInit runs OnInitSelf to its end and sets
 * m_isSelfInited. It then waits each frame until every item registered through AddWaitingInit
 * reports its required stage, runs OnInitContacts, and sets m_isAllInited with InitProcess at 1.
 * Dependencies must be registered by the end of OnInitSelf, because the wait list is checked only
 * after it. Update forwards to OnUpdate only after full initialisation.
 */
using CYBEVIK.Util.Debuger;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CYBEVIK.Struct.Base
{
    /// <summary>
    /// A3D基类 初始化未完成 不执行OnUpdate
    /// </summary>
    public abstract class CYBEVIK_BehaviourBase : MonoBehaviour
    {

        /// <summary>
        /// Filled in OnPreInit only while still null, so a Transform assigned before Awake is kept.
        /// </summary>
        [System.NonSerialized, Tooltip("自身变换对象")]
        public Transform m_transform;

        /// <summary>
        /// 全部初始化进度
        /// </summary>
        [System.NonSerialized, Tooltip("全部初始化进度[0,1]")]
        protected float m_initProcess;

        /// <summary>
        /// 自己是否已经初始化了
        /// </summary>
        [System.NonSerialized, Tooltip("是否自身初始化完成，自身初始化是指不依赖外部引用的初始化部分")]
        protected bool m_isSelfInited;

        /// <summary>
        /// 全部的初始化是否已经完成
        /// </summary>
        [System.NonSerialized, Tooltip("是否全部初始化完成。包括自身初始化(内部引用)和外部引用初始化")]
        protected bool m_isAllInited;

        /// <summary>
        /// 所有需要等待初始化项目集合 
        /// </summary>
        protected List<CYBEVIK_WaitInitItem> m_waitInitItems;


        protected CYBEVIK_BehaviourBase() { }

        public bool IsSelfInited
        {
            get
            {
                return m_isSelfInited;
            }
        }

        public bool IsAllInited
        {
            get
            {
                return m_isAllInited;
            }
        }

        /// <summary>
        /// 初始化进度值
        /// </summary>
        public float InitProcess
        {
            get
            {
                return m_initProcess;
            }

            protected set
            {
                m_initProcess = value;
            }

        }

        /// <summary>
        /// 是否准备好,准备好对象可以开始执行new 对象
        /// awake中调用 添加需要主要引用赋值，不需要协成
        /// </summary>
        protected virtual void OnPreInit()
        {   
            if (m_transform == null)
            {
                m_transform = transform;
            }
        }

        /// <summary>
        /// 初始化自身 不涉及等待项目 协成方式
        /// </summary>
        protected virtual IEnumerator OnInitSelf()
        {
            yield return null;
        }

        /// <summary>
        /// 加入有要等待初始化的项目
        /// </summary>
        /// <param name="initer"></param>
        /// <param name="waitProcess"></param>
        protected void AddWaitingInit(CYBEVIK_BehaviourBase initer, CYBEVIK_InitState waitProcess = CYBEVIK_InitState.AllInited)
        {
            // The list is created lazily on the first registration; IsWaitingInitsFinished treats
            // a null list as nothing to wait for.
            if (m_waitInitItems == null)
            {
                m_waitInitItems = new List<CYBEVIK_WaitInitItem>();
            }

            // A null initer is logged and not added, so it is never waited on.
            if (initer != null)
            {
                m_waitInitItems.Add(new CYBEVIK_WaitInitItem(initer, waitProcess));
            }
            else
            {
                CYBEVIK_Debug.LogWarning("Waiting Item is Null");
            }
        }

        /// <summary>
        /// 加入有要等待初始化的项目 只等待自身初始化完毕
        /// </summary>
        /// <param name="initer"></param>
        protected void AddWaitingInit_Self(CYBEVIK_BehaviourBase initer)
        {
            AddWaitingInit(initer, CYBEVIK_InitState.SelfInited);
        }

        /// <summary>
        /// 等待的项目是否初始化完毕
        /// 只能isAllInited update 置为true
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsWaitingInitsFinished()
        {
            // Checks the list front to back and drops each entry that is null or already at its
            // required stage, so finished items are not checked again on later frames. Returns
            // false at the first pending item and true once the list is empty or null.
            if (m_waitInitItems != null)
            {
                while (m_waitInitItems.Count > 0)
                {
                    if (m_waitInitItems[0] != null && (!m_waitInitItems[0].isInited()))
                    {
                        return false;
                    }
                    else
                    {
                        m_waitInitItems.RemoveAt(0);
                    }
                }
            }
            return true;
        }

        protected virtual void Awake()
        {
            OnPreInit();
        }

        protected virtual void Start()
        {
            if (Application.isPlaying)
            {
                // The coroutine is started on the shared runner's object, not on this component.
                // Outside play mode nothing starts, both flags stay false, and OnUpdate is never
                // called.
                CYBEVIK_GlobalSingleton.Get("_Coroutines_").StartCoroutine(DoInit());
            }
        }

        protected virtual void Update()
        {
            if (!IsAllInited)
            {
                return;
            }
            OnUpdate();
        }

        protected abstract void OnUpdate();

        /// <summary>
        /// 自身初始化 包括等待初始化的部分
        /// </summary>
        private IEnumerator DoInit()
        {
            // The subclass enumerator is stepped by hand and each step yields null, so whatever
            // OnInitSelf yields is not handed to Unity and every yield costs exactly one frame.
            // The default OnInitSelf yields once, giving one frame.
            IEnumerator initSelf = OnInitSelf();
            while (initSelf.MoveNext())
            {
                yield return null;
            }

            m_isSelfInited = true;

            // Polled once per frame; a dependency that never reaches its stage keeps this object
            // from ever reaching OnUpdate.
            while (!IsWaitingInitsFinished())
            {
                yield return null;
            }
            IEnumerator initContacts = OnInitContacts();
            while (initContacts.MoveNext())
            {
                yield return null;

            }
            // Set only here, after all three stages. This class does not change InitProcess before
            // this point.
            m_isAllInited = true;
            InitProcess = 1.0f;
            yield return null;
        }

        /// <summary>
        /// 初始化关联部分 协成方式
        /// </summary>
        protected virtual IEnumerator OnInitContacts()
        {
            yield return null;
        }

        /// <summary>
        /// 检查 是否准备好
        /// </summary>
        /// <param name="initState">准备好的状态 默认是准备好完全 </param>
        /// <returns></returns>
        public bool checkInited(CYBEVIK_BehaviourBase initer, CYBEVIK_InitState initState = CYBEVIK_InitState.AllInited)
        {
            if (initer == null)
            {
                return false;
            }

            // SelfInited checks only the first stage, and any other value checks full
            // initialisation. A null initer always counts as not ready.
            return (initState == CYBEVIK_InitState.SelfInited) ? initer.IsSelfInited : initer.IsAllInited;
        }
    }
}
