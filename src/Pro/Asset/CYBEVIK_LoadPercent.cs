/*
 * Holds a 0..1 load progress that a queued load function updates as it runs. set stores any value,
 * while increaseTo only moves upward toward a clamped target.
 */
using UnityEngine;
using System;


using CYBEVIK.Asset;

namespace Pro.Asset
{
    public class CYBEVIK_LoadPercent
    {
        public float m_percent = 0;

        /// <summary>
        /// Equality keeps reference semantics; the operators below only compare or combine
        /// m_percent with a float.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public void set(float percent)
        {
            this.m_percent = percent;
        }

        /// <summary>
        /// Both arguments are clamped to 0..1, and the value never drops or passes the target. From
        /// 0.9, increaseTo(1) gives 0.95 and then 1.0; from 0.98 one step gives 1.0, not 1.03.
        /// </summary>
        public void increaseTo(float targetPercent, float increaseStep = 0.05f)
        {
            targetPercent = Mathf.Clamp01(targetPercent);
            increaseStep = Mathf.Clamp01(increaseStep);
            float oldPercent = m_percent;
            if (oldPercent < targetPercent && increaseStep > 0)
            {
                oldPercent += increaseStep;
                if (oldPercent > targetPercent)
                {
                    oldPercent = targetPercent;
                }
                m_percent = Mathf.Clamp01(oldPercent);
            }
        }


        /// <summary>
        /// The operators read p1.m_percent, so the left operand must not be null.
        /// </summary>
        public static bool operator !=(CYBEVIK_LoadPercent p1, float percent)
        {
            return (p1.m_percent != percent);
        }

        public static bool operator ==(CYBEVIK_LoadPercent p1, float percent)
        {
            return (p1.m_percent == percent);
        }

        public static float operator +(CYBEVIK_LoadPercent p1, float percent)
        {
            return p1.m_percent + percent;
        }

        public static float operator -(CYBEVIK_LoadPercent p1, float percent)
        {
            return p1.m_percent - percent;
        }
    }

}
