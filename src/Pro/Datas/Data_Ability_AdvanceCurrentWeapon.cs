/*
 * Configures a passive ability that lengthens the working time of the item in use, along with its
 * holder type. InitData refreshes the time value ahead of the base initialisation, and
 * upgradeValue upgrades it for a level through m_workTimeUpgrade.
 */
using System;
using UnityEngine;
using CYBEVIK.Data;
using Pro.Prop;

namespace Pro.Datas
	{
    /// <summary>
    /// An empty holder that binds the generic data holder to AdvanceCurrentWeaponData.
    /// </summary>
    public class DataHolder_AdvanceCurrentWeapon : CYBEVIK_DataHolderExtern<AdvanceCurrentWeaponData>
		{
		}
    /// <summary>
    /// 当前道具加强；当前道具生效期间延长当前道具生效时间；只触发一次
    /// 一次使用则加强效果永久保留，直到下次使用新道具
    /// </summary>
    [System.Serializable]
    public class AdvanceCurrentWeaponData : Data_PassiveAbility
        {
        /// <summary>
        /// 持续时间的提高值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【V】增加该武器持续时间基础值")]
        [Header("  说明:增加正在使用的道具的持续时长，只响应无持续状态的条件，响应后只升不降")]
        public CYBEVIK_DataValue m_workTime = new CYBEVIK_DataValue(1f);
        /// <summary>
        /// 持续时间的的提高值的升级值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【S】增加该武器持续时间升级值")]
        public CYBEVIK_UpgradeOpt m_workTimeUpgrade = new CYBEVIK_UpgradeOpt();
        //================================================================================
        //业务函数
        //================================================================================
        public override AbilityType getAbilityType()
            {
            // This data reports AbilityType.AddPropWorkTime, not a type named after the class.
            return AbilityType.AddPropWorkTime;
            }
        /// <summary>
        /// 初始化玩法数据
        /// </summary>
        public override void InitData()
            {
            // Refreshed before base.InitData, so the base step already sees the updated value.
            m_workTime.update();
            base.InitData();
            }
        public override void upgradeValue(int level)
            {
            // Only m_workTime changes on upgrade; the base upgradeValue is not called.
            m_workTime.upgrade(level, m_workTimeUpgrade);
            }
        }
	}
