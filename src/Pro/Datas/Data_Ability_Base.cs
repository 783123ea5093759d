/*
 * Defines the data shared by all ability configurations. Data_AbilityBase adds an icon name and
 * makes each subclass state whether it is passive and which AbilityType it is. Data_ActiveAbility
 * adds an upgradable cool-down. Data_PassiveAbility adds a trigger condition, a parameter for it
 * and a trigger limit. Concrete abilities override InitData and upgradeValue and continue the
 * chain through base calls.
 */
using UnityEngine;
using CYBEVIK.Data;
using Pro.Prop;

namespace Pro.Datas
	{
    /// <summary>
    /// 所有类型技能的公共数据
    /// </summary>
    public abstract class Data_AbilityBase : CYBEVIK_UpgradeData
        {
        /// <summary>
        /// 技能图标
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("技能图标")]
        public string m_abilityIcon;
        //================================================================================
        //业务函数
        //================================================================================
        public abstract bool isPassive();
        public abstract AbilityType getAbilityType();
        }
    /// <summary>
    /// 主动技能才会用到的数据
    /// </summary>
    public abstract class Data_ActiveAbility : Data_AbilityBase
        {
        /// <summary>
        /// 冷却时间
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("冷却时间基础值")]
        public CYBEVIK_DataValue m_coolDownTime = new CYBEVIK_DataValue(20f);
        /// <summary>
        /// The level upgrade option for m_coolDownTime, applied in upgradeValue.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("冷却时间升级值")]
        public CYBEVIK_UpgradeOpt m_coolDownTimeUpgrade = new CYBEVIK_UpgradeOpt();
        //================================================================================
        //业务函数
        //================================================================================
        public override bool isPassive()
            {
            return false;
            }
        /// <summary>
        /// 初始化玩法数据
        /// </summary>
        public override void InitData()
            {
            // The cool-down is refreshed before base.InitData, the same order the concrete
            // abilities use.
            m_coolDownTime.update();
            base.InitData();
            }
        public override void upgradeValue(int level)
            {
            // Subclasses that call base.upgradeValue, such as ShieldData and TeleportData, get the
            // cool-down upgraded before their own values. The inherited upgradeValue is not called
            // here.
            m_coolDownTime.upgrade(level, m_coolDownTimeUpgrade);
            }
        }
    /// <summary>
    /// 被动技能才会用到的数据
    /// </summary>
    public abstract class Data_PassiveAbility : Data_AbilityBase
        {
        /// <summary>
        /// 技能发动条件
        /// </summary>
        [UnityEngine.Tooltip("技能触发条件1-进入或者退出某种状态")]
        [UnityEngine.SerializeField]
        public AbilityWorkCondition m_condition;
        /// <summary>
        /// A parameter stored alongside m_condition; nothing in these classes reads it.
        /// </summary>
        [UnityEngine.Tooltip("技能触发条件附加参数")]
        [UnityEngine.SerializeField]
        public float m_conditionParams;
        /// <summary>
        /// 执行最大次数
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("技能允许执行的最多次数，-1表示无限循环")]
        public int m_maxTriggerTime = -1;
        //================================================================================
        //业务函数
        //================================================================================
        public override bool isPassive()
            {
            // Data_PassiveAbility overrides neither InitData nor upgradeValue, so base calls from
            // its subclasses go on to CYBEVIK_UpgradeData.
            return true;
            }
        }
    }
