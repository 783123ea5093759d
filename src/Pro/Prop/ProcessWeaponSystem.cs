/*
 * Weapons whose effect lasts for a span of time after firing. At ready, the span comes from
 * m_timeSpan unless setWorkTime or addWorkTime already made it positive. A tick counts up while
 * the weapon is fired, and the base update recycles it once the tick reaches the span. Recycling
 * sets the span back to -1, so the next ready uses the configured default again.
 */
namespace Pro.Prop
{
    using UnityEngine;
    using CYBEVIK;
    using CYBEVIK.App;

    /// <summary>
    /// 具有运行过程的武器系统
    /// </summary>
    public abstract class ProcessWeaponSystem : WeaponSystem, ProcessWorker
    {
        /// <summary>
        /// 预定的武器能力持续时长
        /// </summary>
        [SerializeField][Tooltip("预定的武器能力持续时长")] protected float m_timeSpan = 5f;

        [SerializeField][Tooltip("预定的武器能力持续时长是否被改变")] protected bool m_workTimeRedefined;

        /// <summary>
        /// 实际使用的武器武器能力持续时长
        /// </summary>
        [System.NonSerialized][Tooltip("实际使用的武器武器能力持续时长")] protected float m_workTimeSpan = -1f;

        /// <summary>
        /// 持续作用时长计数
        /// </summary>
        [System.NonSerialized] [Tooltip("持续作用时长计数")]protected float m_workTimeTick = 0f;

        protected override bool isAttackingFinished()
        {
            // Finished once fired and the elapsed tick has reached the span; e.g. a span of 5 at
            // 60 fps finishes after about 300 frames.
            bool ret = this.m_state >= LaunchState.fired && this.m_workTimeTick >= this.m_workTimeSpan;
            if (ret)
            {
                ret = true;
            }
            return ret;
        }

        protected override void OnReady()
        {
            // A span of -1 (unset) or 0 is replaced by m_timeSpan, and a positive span set earlier
            // is kept; e.g. addWorkTime(3) before ready turns -1 into 2, and that 2 stays.
            if (this.m_workTimeSpan <= 0f)
            {
                this.m_workTimeSpan = this.m_timeSpan;
            }
            base.OnReady();
        }

        protected override void OnFired()
        {
            base.OnFired();
            // The tick restarts at fire, after the base class has handled firing.
            this.m_workTimeTick = 0;
        }


        /// <summary>
        /// 一直更新
        /// </summary>
        protected override void OnUpdate()
        {
            // The base update runs first, so its finish check sees the tick from the previous
            // frame.
            base.OnUpdate();
            if (this.m_state >= LaunchState.fired)
            {
                this.m_workTimeTick += CYBEVIK_App.deltaTime;
            }
        }

        #region 实现ProcessWorker接口相关方法

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="workTime"></param>
        public virtual void setWorkTime(float workTime)
        {
            // Negative values are ignored. A zero is stored but is replaced by m_timeSpan if ready
            // comes after it.
            if (workTime >= 0)
            {
                this.m_workTimeSpan = workTime;
                this.m_workTimeRedefined = true;
            }
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="workTimeAdded"></param>
        public virtual void addWorkTime(float workTimeAdded)
        {
            if (workTimeAdded >= 0)
            {
                // Adds to the current span, including the -1 unset marker.
                this.m_workTimeSpan += workTimeAdded;
                this.m_workTimeRedefined = true;
            }
        }

        protected override void OnRecycle()
        {
            base.OnRecycle();
            this.m_workTimeSpan = -1f;
            this.m_workTimeRedefined = false;
        }

        #endregion
    }
}
