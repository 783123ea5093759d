/*
 * Configures a passive ability that raises the level's coin rate, along with a holder type for it.
 * InitData refreshes the rate value before the base initialisation runs, and upgradeValue applies
 * a level to the rate through its upgrade option.
 */
using System;
using UnityEngine;
using CYBEVIK.Data;
using Pro.Prop;

namespace Pro.Datas
	{
    /// <summary>
    /// An empty holder that binds the generic data holder to AddCoinRateData.
    /// </summary>
    public class DataHolder_AddCoinRate : CYBEVIK_DataHolderExtern<AddCoinRateData>
		{
		}
    /// <summary>
    /// 金币倍率提高;只触发一次
    /// </summary>
    [System.Serializable]
    public class AddCoinRateData : Data_PassiveAbility
        {
        /// <summary>
        /// 金币倍率提高值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【V】增加的金币倍率")]
        [Header("  说明:增加关卡金币倍率，只响应无持续状态的条件，响应后只升不降")]
        public CYBEVIK_DataValue m_coinRate = new CYBEVIK_DataValue(1f);
        /// <summary>
        /// 金币倍率提高值升级值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【S】增加的金币倍率升级值")]
        public CYBEVIK_UpgradeOpt m_coinRateUpgrade = new CYBEVIK_UpgradeOpt();
        //================================================================================
        //业务函数
        //================================================================================
        public override AbilityType getAbilityType()
            {
            return AbilityType.AddCoinRate;
            }
        /// <summary>
        /// 初始化玩法数据
        /// </summary>
        public override void InitData()
            {
            // Refreshed before base.InitData, so the base step already sees the updated value.
            m_coinRate.update();
            base.InitData();
            }
        public override void upgradeValue(int level)
            {
            // Only the coin rate is upgraded; the base upgradeValue is not called.
            m_coinRate.upgrade(level, m_coinRateUpgrade);
            }
        }
	}
