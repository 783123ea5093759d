/*
 * Configures a passive ability that raises the burst's burn rate, along with its holder type.
 * InitData refreshes the rate value ahead of the base initialisation, and upgradeValue upgrades it
 * for a given level through its upgrade option.
 */
using System;
using UnityEngine;
using CYBEVIK.Data;
using Pro.Prop;

namespace Pro.Datas
	{
    /// <summary>
    /// An empty holder that binds the generic data holder to AdvanceBurstBurnRateData.
    /// </summary>
    public class DataHolder_AdvanceBurstBurnRate : CYBEVIK_DataHolderExtern<AdvanceBurstBurnRateData>
        {
        }
    /// <summary>
    /// 此加强必须在小喷启动前有效，因此要触发一次
    /// </summary>
    [System.Serializable]
    public class AdvanceBurstBurnRateData : Data_PassiveAbility
        {
        /// <summary>
        /// 小喷的燃烧效率提高
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【V】小喷燃烧效率提高基础值")]
        [Header("  说明:提升小喷的燃烧效率，只响应无持续状态的条件，响应后只升不降")]
        public CYBEVIK_DataValue m_burnRateAdvance = new CYBEVIK_DataValue(1f);
        /// <summary>
        /// 小喷的燃烧效率提高升级值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【S】小喷燃烧效率提高升级值")]
        public CYBEVIK_UpgradeOpt m_burnRateAdvanceUpgrade = new CYBEVIK_UpgradeOpt();
        //================================================================================
        //业务函数
        //================================================================================
        public override AbilityType getAbilityType()
            {
            return AbilityType.AdvanceBurstBurnRate;
            }
        /// <summary>
        /// 初始化玩法数据
        /// </summary>
        public override void InitData()
            {
            // Refreshed before base.InitData, so the base step already sees the updated value.
            m_burnRateAdvance.update();
            base.InitData();
            }
        public override void upgradeValue(int level)
            {
            // Only m_burnRateAdvance changes on upgrade; the base upgradeValue is not called.
            m_burnRateAdvance.upgrade(level, m_burnRateAdvanceUpgrade);
            }
        }
	}
