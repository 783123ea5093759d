/*
 * Configures a passive ability that adds to the maximum speed, along with its holder type. The
 * added value is refreshed in InitData ahead of the base initialisation and upgraded per level
 * through m_addedValueUpgrade.
 */
using System;
using UnityEngine;
using CYBEVIK.Data;
using Pro.Prop;

namespace Pro.Datas
	{
    /// <summary>
    /// An empty holder that binds the generic data holder to AddMaxSpeedData.
    /// </summary>
    public class DataHolder_AddMaxSpeed : CYBEVIK_DataHolderExtern<AddMaxSpeedData>
		{
		}
    /// <summary>
    /// 速度提高；影响到headData.他处申请到的值只是缓存此处的变量-以支持还原原始数值
    /// </summary>
    [System.Serializable]
    public class AddMaxSpeedData : Data_PassiveAbility
        {
        /// <summary>
        /// 最大速度增量
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("  说明:增加最大速度，同时响应有无持续状态的条件，有持续状态则退出状态后恢复")]
        [UnityEngine.Tooltip("【V】增加的属性数值基础值")]
        public CYBEVIK_DataValue m_addedValue = new CYBEVIK_DataValue(1f);
        /// <summary>
        /// 最大速度增量的升级值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【S】增加的属性数值升级值")]
        public CYBEVIK_UpgradeOpt m_addedValueUpgrade = new CYBEVIK_UpgradeOpt();
        //================================================================================
        //业务函数
        //================================================================================
        public override AbilityType getAbilityType()
            {
            return AbilityType.AddMaxSpeed;
            }
        /// <summary>
        /// 初始化玩法数据
        /// </summary>
        public override void InitData()
            {
            // Refreshed before base.InitData, so the base step already sees the updated value.
            m_addedValue.update();
            base.InitData();
            }
        public override void upgradeValue(int level)
            {
            // Only the added value is upgraded; the base upgradeValue is not called.
            m_addedValue.upgrade(level, m_addedValueUpgrade);
            }
        }
	}
