using System;
using UnityEngine;

namespace CYBEVIK.Data
{
    /// <summary>
    /// 数值加值量
    /// </summary>
    [Serializable]
    public abstract class CYBEVIK_UpgradeOptBase
    {
        /// <summary>
        /// 运算方法
        /// </summary>
        [Tooltip("运算方法"), SerializeField]
        public CYBEVIK_UpgradeType m_operator = CYBEVIK_UpgradeType.AddValue;

        /// <summary>
        /// 计算数值
        /// </summary>
        /// <param name="valueOrg"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public abstract float compute(float valueOrg, int level);
    }
}
