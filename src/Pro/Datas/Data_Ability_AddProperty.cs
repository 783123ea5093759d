/*
 * Configures a passive ability that adds a list of property bonuses to VehicleData. Each
 * AddProertyGroup pairs a Property with an upgradable value. AddProertyData passes initialisation,
 * level upgrades and contributions on to every group in array order. Calling contributeTo with
 * negative set sends the same values with the sign flipped, so a caller can apply a bonus and
 * later take it back.
 */
using System;
using UnityEngine;
using CYBEVIK.Data;
using Pro.Prop;

namespace Pro.Datas
    {
    /// <summary>
    /// An empty holder that binds the generic data holder to AddProertyData.
    /// </summary>
    public class DataHolder_AddProerty : CYBEVIK_DataHolderExtern<AddProertyData>
        {
        }
    [System.Serializable]
    public class AddProertyGroup
        {
        /// <summary>
        /// 属性类型
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【V】增加的属性类型")]
        public Property m_proptyType;
        /// <summary>
        /// 增加的属性数值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【V】增加的属性数值基础值")]
        public CYBEVIK_DataValue m_addedValue = new CYBEVIK_DataValue(1f);
        /// <summary>
        /// 增加的属性数值的升级值
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("【S】增加的属性数值升级值")]
        public CYBEVIK_UpgradeOpt m_addedValueUpgrade = new CYBEVIK_UpgradeOpt();

        //================================================================================
        //业务函数
        //================================================================================
        /// <summary>
        /// 更新
        /// </summary>
        public void update()
            {
            m_addedValue.update();
            }
        /// <summary>
        /// 升级
        /// </summary>
        /// <param name="level"></param>
        public virtual void upgradeValue(int level)
            {
            m_addedValue.upgrade(level, m_addedValueUpgrade);
            }
        /// <summary>
        /// 累计效果
        /// </summary>
        /// <param name="data"></param>
        /// <param name="negative"></param>
        public void contributeTo(VehicleData data, bool negative = false)
            {
            if (data != null)
                {
                // Example: a value of 3 is sent as 3, or as -3 when negative is true. A null data
                // argument sends nothing.
                float value = m_addedValue.Value;
                if (negative)
                    {
                    value = -value;
                    }
                data.addProperty(m_proptyType, value);
                }
            }
        }
    /// <summary>
    /// 加载器属性；将数据包加载到VehicleData内
    /// </summary>
    [System.Serializable]
    public class AddProertyData : Data_PassiveAbility
        {
        /// <summary>
        /// The serialised bonus entries; being protected, they are reached from outside only
        /// through this class's methods.
        /// </summary>
        [UnityEngine.SerializeField]
        [Header("  说明:增加属性数据，只响应无持续状态的条件，响应后只升不降")]
        [UnityEngine.Tooltip("增加属性条目")]
        protected AddProertyGroup[] m_addPropertyGroup;
        //================================================================================
        //业务函数
        //================================================================================
        public override AbilityType getAbilityType()
            {
            return AbilityType.AddProperty;
            }
        /// <summary>
        /// 初始化玩法数据
        /// </summary>
        public override void InitData()
            {
            // Every group is refreshed before base.InitData. The array is walked directly, so it
            // must be assigned.
            foreach (AddProertyGroup group in m_addPropertyGroup)
                {
                group.update();
                }
            base.InitData();
            }
        public override void upgradeValue(int level)
            {
            // Each group is upgraded to the same level; the base upgradeValue is not called.
            foreach (AddProertyGroup group in m_addPropertyGroup)
                {
                group.upgradeValue(level);
                }
            }
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="data"></param>
        public void contributeTo(VehicleData data, bool negative = false)
            {
            foreach (AddProertyGroup group in m_addPropertyGroup)
                {
                // Groups contribute in array order, each with the same sign.
                group.contributeTo(data, negative);
                }
            }
        }
    }
