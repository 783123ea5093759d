/*
 * Configures an active teleport ability, along with its holder type. It adds a distance, a speed
 * and a height above the ground to the inherited cool-down. InitData refreshes distance and speed
 * before the base refreshes the cool-down. An upgrade advances the cool-down and the distance.
 */
using System;
using UnityEngine;
using CYBEVIK.Data;
using Pro.Prop;

namespace Pro.Datas
	{
    /// <summary>
    /// An empty holder that binds the generic data holder to TeleportData.
    /// </summary>
    public class DataHolder_Teleport : CYBEVIK_DataHolderExtern<TeleportData>
        {
        }
    /// <summary>
    /// 瞬移数据包.将道具效果设置在PropData里
    /// </summary>
    [System.Serializable]
    public class TeleportData : Data_ActiveAbility
        {
        /// <summary>
        /// This header marks the start of the teleport's own fields in the inspector, after the
        /// inherited cool-down fields.
        /// </summary>
        [Header("  瞬移参数定义：")]
        /// <summary>
        /// 每次瞬移的距离
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【V】瞬移的距离，单位米")]
        public CYBEVIK_DataValue m_teleportDis = new CYBEVIK_DataValue(100f);
        /// <summary>
        /// 每次瞬移的距离的升级值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【S】瞬移的距离升级值")]
        public CYBEVIK_UpgradeOpt m_teleportDisUpgrade = new CYBEVIK_UpgradeOpt();
        /// <summary>
        /// 每次瞬移的速度
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【S】瞬移的速度，米/秒")]
        public CYBEVIK_DataValue m_teleportSpeed = new CYBEVIK_DataValue(50f);
        /// <summary>
        /// 一键到达距离地面的高度
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【S】距离地面高度")]
        public float m_flyH = 1f;
        //================================================================================
        //业务函数
        //================================================================================
        public override AbilityType getAbilityType()
            {
            return AbilityType.Teleport;
            }
        /// <summary>
        /// 初始化玩法数据
        /// </summary>
        public override void InitData()
            {
            m_teleportDis.update();
            // Speed is refreshed here but has no upgrade option, so upgradeValue leaves it
            // unchanged. m_flyH is a plain float and needs no refresh.
            m_teleportSpeed.update();
            base.InitData();
            }
        public override void upgradeValue(int level)
            {
            // The active base runs first, so one level upgrades the cool-down and then the
            // teleport distance.
            base.upgradeValue(level);
            m_teleportDis.upgrade(level, m_teleportDisUpgrade);
            }
        }
	}
