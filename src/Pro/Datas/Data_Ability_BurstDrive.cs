/*
 * Configures a passive ability that starts the burst at once, along with its holder type. InitData
 * refreshes the burst time before the base initialisation, and upgradeValue upgrades it for a
 * level through m_burstTimeUpgrade.
 */
using System;
using UnityEngine;
using CYBEVIK.Data;
using Pro.Prop;

namespace Pro.Datas
	{
    /// <summary>
    /// An empty holder that binds the generic data holder to BurstDriveData.
    /// </summary>
    public class DataHolder_BurstDrive : CYBEVIK_DataHolderExtern<BurstDriveData>
        {
        }
    /// <summary>
    /// 小喷启动器;立刻启动小喷；只触发一次
    /// </summary>
    [System.Serializable]
    public class BurstDriveData : Data_PassiveAbility
        {
        /// <summary>
        /// These attributes stand before the doc comment but still apply to m_burstTime, so that
        /// field is serialised and shows the header.
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("  说明:立刻开启小喷，有无持续状态的条件都会响应，条件完毕也无需恢复")]
        /// <summary>
        /// 持续时间基础值
        /// </summary>
        [UnityEngine.Tooltip("【V】启动小喷时长基础值")]
        public CYBEVIK_DataValue m_burstTime = new CYBEVIK_DataValue(1f);
        /// <summary>
        /// 持续时间可升级值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【S】启动小喷时长升级值")]
        public CYBEVIK_UpgradeOpt m_burstTimeUpgrade = new CYBEVIK_UpgradeOpt();
        //================================================================================
        //业务函数
        //================================================================================
        public override AbilityType getAbilityType()
            {
            return AbilityType.BurstDrive;
            }
        /// <summary>
        /// 初始化玩法数据
        /// </summary>
        public override void InitData()
            {
            // Refreshed before base.InitData, so the base step already sees the updated value.
            m_burstTime.update();
            base.InitData();
            }
        public override void upgradeValue(int level)
            {
            // Only the burst time changes on upgrade; the base upgradeValue is not called.
            m_burstTime.upgrade(level, m_burstTimeUpgrade);
            }
        }
	}
