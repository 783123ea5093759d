/*
 * Configures a passive ability that grants coins at once, along with its holder type. InitData
 * refreshes the coin count before the base initialisation, and upgradeValue upgrades it for a
 * level through m_coinCountUpgrade.
 */
using System;
using UnityEngine;
using CYBEVIK.Data;
using Pro.Prop;

namespace Pro.Datas
	{
    /// <summary>
    /// An empty holder that binds the generic data holder to GotCoinData.
    /// </summary>
    public class DataHolder_GotCoin : CYBEVIK_DataHolderExtern<GotCoinData>
		{
		}
    /// <summary>
    /// 金币；一次性；玩家金币数量增加
    /// </summary>
    [System.Serializable]
    public class GotCoinData : Data_PassiveAbility
        {
        /// <summary>
        /// 获得的金币数量
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【V】获取的金币数目")]
        [Header("  说明:立刻获得金币，有无持续状态的条件都会响应，条件完毕也无需恢复")]
        public CYBEVIK_DataValue m_coinCount = new CYBEVIK_DataValue(1f);
        /// <summary>
        /// 获得的金币数量的升级值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【S】获取的金币数目升级值")]
        public CYBEVIK_UpgradeOpt m_coinCountUpgrade = new CYBEVIK_UpgradeOpt();
        //================================================================================
        //业务函数
        //================================================================================
        public override AbilityType getAbilityType()
            {
            return AbilityType.GotCoin;
            }
        /// <summary>
        /// 初始化玩法数据
        /// </summary>
        public override void InitData()
            {
            // Refreshed before base.InitData, so the base step already sees the updated value.
            m_coinCount.update();
            base.InitData();
            }
        public override void upgradeValue(int level)
            {
            // Only the coin count changes on upgrade; the base upgradeValue is not called.
            m_coinCount.upgrade(level, m_coinCountUpgrade);
            }
        }
	}
