/*
 * Configures a passive ability that grants a weapon of a chosen type at once, along with its
 * holder type. InitData refreshes the weapon's working time before the base initialisation, and
 * upgradeValue upgrades that time for a level.
 */
using System;
using UnityEngine;
using CYBEVIK.Data;
using Pro.Prop;

namespace Pro.Datas
    {
    /// <summary>
    /// An empty holder that binds the generic data holder to GotWeaponData.
    /// </summary>
    public class DataHolder_GotWeapon : CYBEVIK_DataHolderExtern<GotWeaponData>
        {
        }
    /// <summary>
    /// 武器；一次性；获得武器，切换到武器UI；进入被动技能的优先度最高，在玩家加载武器之前可直接加强
    /// </summary>
    [System.Serializable]
    public class GotWeaponData : Data_PassiveAbility
        {
        /// <summary>
        /// 获得的武器类型,0无
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("  说明:立刻获得武器，有无持续状态的条件都会响应，条件完毕也无需恢复")]
        [UnityEngine.Tooltip("获取的武器类型")]
        public WeaponType m_weaponType;
        /// <summary>
        /// 获得的武器的持续时间
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【V】该武器的发挥有效作用的持续时间基础值")]
        public CYBEVIK_DataValue m_workTime = new CYBEVIK_DataValue(1f);
        /// <summary>
        /// 获得的武器的持续时间的升级值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【S】该武器的发挥有效作用的持续时间升级值")]
        public CYBEVIK_UpgradeOpt m_workTimeUpgrade = new CYBEVIK_UpgradeOpt();
        //================================================================================
        //业务函数
        //================================================================================
        public override AbilityType getAbilityType()
            {
            return AbilityType.GotWeapon;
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
            // Only the working time is upgraded. m_weaponType stays as configured, and the base
            // upgradeValue is not called.
            m_workTime.upgrade(level, m_workTimeUpgrade);
            }
        }
    }
