/*
 * Configures an active shield ability, along with its holder type. It adds an upgradable duration
 * to the inherited cool-down. InitData refreshes the duration before the base refreshes the
 * cool-down, and an upgrade advances both.
 */
using System;
using UnityEngine;
using CYBEVIK.Data;
using Pro.Prop;

namespace Pro.Datas
	{
    /// <summary>
    /// An empty holder that binds the generic data holder to ShieldData.
    /// </summary>
    public class DataHolder_Shield : CYBEVIK_DataHolderExtern<ShieldData>
		{
		}
    /// <summary>
    /// 护盾数据包.将道具效果设置在PropData里
    /// </summary>
    [System.Serializable]
    public class ShieldData : Data_ActiveAbility
        {
        /// <summary>
        /// This header marks the start of the shield's own fields in the inspector, after the
        /// inherited cool-down fields.
        /// </summary>
        [Header("  护盾参数定义：")]
        /// <summary>
        /// 持续时长
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【V】持续时长，单位秒")]
        public CYBEVIK_DataValue m_duration = new CYBEVIK_DataValue(1f);
        /// <summary>
        /// 持续时长属性升级值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【S】持续时长升级值")]
        public CYBEVIK_UpgradeOpt m_durationUpgrade = new CYBEVIK_UpgradeOpt();
        //================================================================================
        //业务函数
        //================================================================================
        public override AbilityType getAbilityType()
            {
            return AbilityType.Shield;
            }
        /// <summary>
        /// 初始化玩法数据
        /// </summary>
        public override void InitData()
            {
            m_duration.update();
            base.InitData();
            }
        public override void upgradeValue(int level)
            {
            // The active base runs first, so one level upgrades the cool-down and then the
            // duration.
            base.upgradeValue(level);
            m_duration.upgrade(level, m_durationUpgrade);
            }
        }
	}
