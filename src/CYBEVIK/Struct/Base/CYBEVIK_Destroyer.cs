/*
 * Component that moves its object under a shared root and destroys it after a delay. startDestroy
 * reparents the transform under DestroyerRoot, stores the delay and starts DestroyProcess.
 * DestroyProcess counts the delay down each frame and calls DestroyImmediate on the cached
 * GameObject once it runs out. Start must have run first, because both paths use the transform and
 * GameObject cached there.
 */
using CYBEVIK.App;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CYBEVIK.Struct.Base
{
    /// <summary>
    /// 将类挂在根据类名挂在延时的根节点下
    /// </summary>
    public class CYBEVIK_Destroyer : MonoBehaviour
    {
        private static Transform M_DestroyerRoot;

        private Transform m_transform;
        private GameObject m_gameObject;
        private float m_PersistTime;

        /// <summary>
        /// 销毁状态
        /// </summary>
        public enum DestroyState
        {
            None,//未开始销毁
            Ready,//准备销毁
            Destroyed,//已经销毁
        }
        private DestroyState m_destroyState;

        public static Transform DestroyerRoot
        {
            get
            {
                // Created lazily, and created again if the earlier root was destroyed, since
                // Unity's null check is true for destroyed objects.
                if (M_DestroyerRoot == null)
                {
                    M_DestroyerRoot = new GameObject("DestroyerRoot").transform;
                }
                return M_DestroyerRoot;
            }
        }

        public virtual void Start()
        {
            m_transform = transform;
            m_gameObject = gameObject;
        }

        public void startDestroy(float time)
        {
            // Only the first call takes effect; later calls, whatever their time, are ignored once
            // the state has left None.
            if (m_destroyState == DestroyState.None)
            {

                m_transform.parent = DestroyerRoot;
                m_PersistTime = time;
                m_destroyState = DestroyState.Ready;
                StartCoroutine(DestroyProcess());
            }

        }

        public IEnumerator DestroyProcess()
        {
            while (m_destroyState == DestroyState.Ready)
            {
                // Counts down with CYBEVIK_App.deltaTime once per frame. With time 0 it is
                // destroyed on the first step.
                m_PersistTime -= CYBEVIK_App.deltaTime;
                // Example: time 0.05 with a deltaTime of 0.02 leaves 0.03, then 0.01, then -0.01
                // on the third step, which ends the wait and destroys the object.
                if (m_PersistTime > 0)
                {
                    yield return null;
                    continue;
                }
                m_destroyState = DestroyState.Destroyed;

                if (m_gameObject != null)
                {
                    GameObject gOb = m_gameObject;
                    m_gameObject = null;//fixed:ndk发送sigsegv 信号异常终止
                    DestroyImmediate(gOb);
                }
            }
            yield return null;
        }


    }
}
