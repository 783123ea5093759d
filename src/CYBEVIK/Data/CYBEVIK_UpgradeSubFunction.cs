/*
 * Describes a piecewise upgrade curve. Each segment covers an inclusive range of levels and gives
 * a value that grows linearly from its own base. compute returns the result of the first segment
 * whose range contains the level, in array order. If no segment matches, or the array is empty,
 * the original value is returned unchanged.
 */
using UnityEngine;
using System;

namespace CYBEVIK.Data
{
    /// <summary>
    /// 分段函数
    /// 公式:value(level) = m_sub_base[i] + (level - StartLevel)* m_add_value[i]
    /// </summary>
    [Serializable]
    public class SubFunction
    {
        /// <summary>
        /// 分段函数基础值
        /// </summary>
        [Tooltip("分段函数基础值"), SerializeField]
        public float m_sub_base = 0;

        /// <summary>
        /// 分段函数增加值
        /// </summary>
        [Tooltip("分段函数增加值"), SerializeField]
        public float m_add_value = 0;

        /// <summary>
        /// 分段函数起始等级
        /// </summary>
        [Tooltip("分段函数起始等级"), SerializeField]
        public float m_start_level;
        /// <summary>
        /// 分段函数终止等级
        /// </summary>
        [Tooltip("分段函数终止等级"), SerializeField]
        public float m_end_level;
    }
    /// <summary>
    /// 数值加值量
    /// </summary>
    [Serializable]
    public class CYBEVIK_UpgradeSubFunction : CYBEVIK_UpgradeOptBase
    {
        /// <summary>
        /// 所有分段函数
        /// </summary>
        [Tooltip("所有分段函数"), SerializeField]
        public SubFunction[] m_sub_func;
        public CYBEVIK_UpgradeSubFunction()
        {
            // Marks this operator as Custom, so the operator field is not used by compute here.
            this.m_operator = CYBEVIK_UpgradeType.Custom;
        }
        public override float compute(float valueOrg, int level)
        {
            float value = valueOrg;
            int count = m_sub_func.Length;
            if (count == 0)
            {
                Debug.LogWarning("分段函数无数据");
                return value;
            }
            for (int i = 0; i < count; i++)
            {
                // Both ends of the range are inclusive, so with overlapping segments the earlier
                // one in the array wins.
                if (level >= m_sub_func[i].m_start_level
                    && level <= m_sub_func[i].m_end_level)
                {
                    // A matching segment ignores valueOrg. For example, start 5, base 50, add 3
                    // and level 7 give 50 + 2 × 3 = 56.
                    value = m_sub_func[i].m_sub_base;
                    value += (level - m_sub_func[i].m_start_level) * m_sub_func[i].m_add_value;
                    return value;
                }
            }
            // A level outside every segment keeps the original value.
            return value;
        }
    }
}
