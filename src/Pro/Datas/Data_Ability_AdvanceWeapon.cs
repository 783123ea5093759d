/*
 * Configures a passive ability that strengthens one weapon type, either its working time or its
 * power, along with its holder type. InitData refreshes the strength value before the base
 * initialisation, and upgradeValue upgrades it for a level.
 */
using System;
using UnityEngine;
using CYBEVIK.Data;
using Pro.Prop;

namespace Pro.Datas
	{
    /// <summary>
    /// An empty holder that binds the generic data holder to AdvanceWeaponData.
    /// </summary>
    public class DataHolder_AdvanceWeapon : CYBEVIK_DataHolderExtern<AdvanceWeaponData>
        {
        }
    /// <summary>
    /// 对武器的各参数加强；
    /// </summary>
    [System.Serializable]
    public class AdvanceWeaponData : Data_PassiveAbility
        {
        [Header("  说明:武器加强，用于加强武器的作用时间或者威力，同时响应有无持续状态的条件，有持续状态则持续状态完毕后恢复")]
        /// <summary>
        /// 提高的类型
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【S】需要提升的武器类型")]
        public WeaponType m_weaponType;
        /// <summary>
        /// 武器加强值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【V】武器加强基础值，表示加强的时间或者威力")]
        public CYBEVIK_DataValue m_weaponAdvance = new CYBEVIK_DataValue(1f);
        /// <summary>
        /// 武器加强值的升级值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【S】武器加强升级值")]
        public CYBEVIK_UpgradeOpt m_rushTimePlusUpgrade = new CYBEVIK_UpgradeOpt();
        //================================================================================
        //业务函数
        //================================================================================
        public override AbilityType getAbilityType()
            {
            return AbilityType.AdvanceWeapon;
            }
        /// <summary>
        /// 初始化玩法数据
        /// </summary>
        public override void InitData()
            {
            // Refreshed before base.InitData, so the base step already sees the updated value.
            m_weaponAdvance.update();
            base.InitData();
            }
        public override void upgradeValue(int level)
            {
            // The weapon advance value is upgraded through m_rushTimePlusUpgrade. m_weaponType is
            // left alone by both init and upgrade, and the base upgradeValue is not called.
            m_weaponAdvance.upgrade(level, m_rushTimePlusUpgrade);
            }
        }
    }
