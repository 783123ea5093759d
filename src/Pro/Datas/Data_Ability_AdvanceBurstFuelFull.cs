/*
 * Configures a passive ability that adds to the burst's second-stage fuel capacity, along with its
 * holder type. InitData refreshes the capacity value ahead of the base initialisation, and
 * upgradeValue upgrades it for a level through its upgrade option.
 */
using System;
using UnityEngine;
using CYBEVIK.Data;
using Pro.Prop;

namespace Pro.Datas
	{
    /// <summary>
    /// An empty holder that binds the generic data holder to AdvanceBurstFuelFullData.
    /// </summary>
    public class DataHolder_AdvanceBurstFuelFull : CYBEVIK_DataHolderExtern<AdvanceBurstFuelFullData>
        {
        }
    /// <summary>
    /// 此加强必须在小喷启动前有效，因此要触发一次
    /// </summary>
    [System.Serializable]
    public class AdvanceBurstFuelFullData : Data_PassiveAbility
        {
        /// <summary>
        /// 小喷燃料存储量
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【V】小喷二阶段燃料存储量基础值")]
        [Header("  说明:提升小喷的二阶段燃料储量，只响应无持续状态的条件，响应后只升不降")]
        public CYBEVIK_DataValue m_fuelFullPlus = new CYBEVIK_DataValue(1f);
        /// <summary>
        /// 小喷燃料燃料存储量升级值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【S】小喷二阶段燃料存储量升级值")]
        public CYBEVIK_UpgradeOpt m_fuelFullPlusUpgrade = new CYBEVIK_UpgradeOpt();
        //================================================================================
        //业务函数
        //================================================================================
        public override AbilityType getAbilityType()
            {
            return AbilityType.AdvanceBurstFuelFull;
            }
        /// <summary>
        /// 初始化玩法数据
        /// </summary>
        public override void InitData()
            {
            // Refreshed before base.InitData, so the base step already sees the updated value.
            m_fuelFullPlus.update();
            base.InitData();
            }
        public override void upgradeValue(int level)
            {
            // Only m_fuelFullPlus changes on upgrade; the base upgradeValue is not called.
            m_fuelFullPlus.upgrade(level, m_fuelFullPlusUpgrade);
            }
        }
	}
