/*
 * Computes an upgraded stat from an original value and a level, using the operator inherited from
 * the base class. Level 1 or lower returns the value unchanged, and each level above 1 applies one
 * step.
 */
using System;
using UnityEngine;

namespace CYBEVIK.Data
{
    /// <summary>
    /// 数值加值量
    /// </summary>
    [Serializable]
    public class CYBEVIK_UpgradeOpt : CYBEVIK_UpgradeOptBase
    {
        /// <summary>
        /// 计算数值
        /// </summary>
        [Tooltip("计算数值"), SerializeField]
        public float m_value;
        public override float compute(float valueOrg, int level)
        {
            float retval = valueOrg;

            if (level >= 1)
            {
                // Converts the level into a step count. Level 3 gives 2 steps.
                level--;

                switch (m_operator)
                {
                    case CYBEVIK_UpgradeType.AddBasePercent:
                        // This is linear in the original value. With 100, 0.1 and level 3: 100 + 2
                        // × 10 = 120.
                        retval += level * (m_value * retval);
                        break;
                    case CYBEVIK_UpgradeType.AddPrePercent:
                        for (int i = 0; i < level; i++)
                        {
                            // This compounds on the running value. With 100, 0.1 and level 3: 110,
                            // then 121.
                            retval += m_value * retval;
                        }
                        break;
                    // Any operator not listed here leaves the value unchanged.
                    case CYBEVIK_UpgradeType.AddValue:
                        retval += level * m_value;
                        break;
                }
            }

            return retval;
        }
    }
}
