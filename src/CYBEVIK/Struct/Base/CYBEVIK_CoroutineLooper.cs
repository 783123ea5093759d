/*
 * Plain-object helper that runs a subclass's LoopUpdate enumerator on the shared coroutine runner.
 * StartLoop creates and starts the enumerator only when none is held, so repeated calls do not
 * start a second loop. StopLoop stops it on that runner and clears the reference, so a later
 * StartLoop begins a fresh LoopUpdate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CYBEVIK.Struct.Base
{
    /// <summary>
    /// 协成循环控制
    /// </summary>
    public abstract class CYBEVIK_CoroutineLooper
    {

        protected IEnumerator m_coroutine;
        protected bool m_isLooping = true;

        #region 虚函数 begin
        /// <summary>
        /// 时间片执行体
        /// </summary>
        protected abstract IEnumerator LoopUpdate();
        #endregion 虚函数 end

        protected CYBEVIK_CoroutineLooper() { }

        #region 虚辅助类 begin

        /// <summary>
        /// 开始循环执行
        /// </summary>
        public void StartLoop()
        {
            if (m_coroutine == null)
            {
                m_coroutine = LoopUpdate();
                CYBEVIK_GlobalSingleton.Get("_Coroutines_").StartCoroutine(m_coroutine);
            }
        }

        public void StopLoop()
        {
            if (m_coroutine != null)
            {
                // Stops the loop on the runner it was started on.
                CYBEVIK_GlobalSingleton.Get("_Coroutines_").StopCoroutine(m_coroutine);
                m_coroutine = null;
            }
        }

        #endregion 虚辅助类 end

    }
}
