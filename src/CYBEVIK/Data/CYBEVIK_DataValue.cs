/*
 * Keeps a numeric stat as a serialized base and a runtime current value. The current value is
 * reset to the base on construction, by update, and after each deserialization. upgrade always
 * computes from the base, not the current value, so repeated calls replace the previous result
 * instead of compounding it.
 */
using System;
using UnityEngine;

namespace CYBEVIK.Data
{

    /// <summary>
    /// 数值
    /// 比如device对象有血量属性
    /// rock对象有生命值属性
    /// 这些数值又需要提升
    /// </summary>
    [Serializable]
    public class CYBEVIK_DataValue : ISerializationCallbackReceiver
    {
        /// <summary>
        /// 基础数值
        /// </summary>
        [Tooltip("基础值"), SerializeField]
        float m_base;

        /// <summary>
        /// 临时数值
        /// </summary>
        float m_value;

        public CYBEVIK_DataValue()
        {
            update();
        }

        public CYBEVIK_DataValue(float baseValue)
        {
            m_base = baseValue;
            update();
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        public float Value { get { return m_value; } set { m_value = value; } }

        /// <summary>
        /// 数值提升
        /// </summary>
        /// <param name="level"></param>
        /// <param name="upgrade"></param>
        public void upgrade(int level, CYBEVIK_UpgradeOptBase upgrade)
        {
            if (upgrade == null)
            {
                return;
            }

            // Computing from m_base means that calling level 3 twice still gives the level-3
            // value.
            m_value = upgrade.compute(m_base, level);
        }

        /// <summary>
        /// 还原数值
        /// </summary>
        public void update()
        {
            m_value = m_base;
        }

        void ISerializationCallbackReceiver.OnBeforeSerialize()
        {
        }

        void ISerializationCallbackReceiver.OnAfterDeserialize()
        {
            // Resets the runtime value after loading, so a loaded value equals its base until an
            // upgrade is applied.
            update();
        }

        /// <summary>
        /// string func
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("m_base:" + m_base + ",m_value:" + m_value);
        }
    }
}
