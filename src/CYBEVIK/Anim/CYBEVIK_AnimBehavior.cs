/*
 * Base component for objects driven by an Animator. Start caches the transform. The first
 * setAnimation call then looks up the Animator on that transform, so Start must run before any
 * animation call. setAnimation plays a state by its integer id and at once advances the Animator
 * by a small step, so the new state is already current. waitAnimation relies on that step to read
 * the state's length into m_waitTime.
 */
using UnityEngine;
using CYBEVIK;

namespace CYBEVIK.Anim
{
    /// <summary>
    /// 动画控制器
    /// </summary>
    public class CYBEVIK_AnimBehavior : MonoBehaviour
    {
        protected Transform m_transform;
        protected Animator m_animator;
        /// <summary>
        /// Length in seconds of the state last started through waitAnimation; it keeps its old
        /// value when no Animator was found.
        /// </summary>
        protected float m_waitTime;
        /// <summary>
        /// Target of resetPosition; it stays at the local origin unless a derived class assigns
        /// another value.
        /// </summary>
        protected Vector3 m_defaultPos = Vector3.zero;

        protected virtual void Start()
        {
            m_transform = transform;
        }

        /// <summary>
        /// 回归初始位置
        /// </summary>
        protected virtual void resetPosition()
        {
            if (m_transform != null)
            {
                m_transform.localPosition = m_defaultPos;
            }
        }

        /// <summary>
        /// 开始动画
        /// </summary>
        protected virtual void setAnimation(int animationState)
        {
            setAnimation(animationState, 0.01f);
        }

        /// <summary>
        /// 开始动画
        /// </summary>
        protected virtual void setAnimation(int animationState, float deltaTime)
        {
            if (m_animator == null)
            {
                // Lazy lookup on the cached transform; it is retried on each call until an
                // Animator is found.
                m_animator = m_transform.GetComponent<Animator>();
            }
            if (m_animator != null)
            {
                m_animator.Play(animationState);
                // Advancing by deltaTime (0.01 s by default) makes the played state current on
                // layer 0 without waiting for the next frame.
                m_animator.Update(deltaTime);
            }
        }

        /// <summary>
        /// 停止动画
        /// </summary>
        protected virtual void stopAnimation()
        {
            if (m_animator != null)
            {
                m_animator.Stop();
            }
        }

        /// <summary>
        /// 等待动画播放
        /// </summary>
        protected virtual void waitAnimation(int animationState)
        {
            setAnimation(animationState);
            if (m_animator != null)
            {
                AnimatorStateInfo info = m_animator.GetCurrentAnimatorStateInfo(0);
                // Length in seconds of the state now current on layer 0, which after the forced
                // update in setAnimation is normally the one just played.
                m_waitTime = info.length;
            }
        }
    }
}
