/*
 * Parameter types that AbilityOperator passes to passive checks: a base class plus float, int and
 * weapon-event variants.
 */
using UnityEngine;
namespace Pro.Prop
{
    public class ConditionParam
    {
        public ConditionParam()
        {

        }

        /// <summary>
        /// Lets a bare float, such as the frame's delta time, be passed where a ConditionParam is
        /// expected, wrapped in a new CP_Float.
        /// </summary>
        public static implicit operator ConditionParam(float value)
        {
            return new CP_Float().setValue(value);
        }
    }

    public class CP_Float : ConditionParam
    {
        public float m_value;

        public CP_Float()
        {

        }

        /// <summary>
        /// Returns itself so creating and setting chain in one expression, as with new
        /// CP_Int().setValue(rankTo).
        /// </summary>
        public CP_Float setValue(float value)
        {
            m_value = value;
            return this;
        }
    }

    public class CP_Int : ConditionParam
    {
        public int m_value;

        public CP_Int()
        {

        }

        public CP_Int setValue(int value)
        {
            m_value = value;
            return this;
        }
    }

    public class CP_Weapon : ConditionParam
    {
        public WeaponType m_weaponType;
        public ConditionState m_inOutState;
        public WeaponSource m_weaponSource;

        public CP_Weapon()
        {

        }

        /// <summary>
        /// Unlike the numeric variants this returns nothing, so it cannot be chained.
        /// </summary>
        public void setValue(WeaponType weaponType, WeaponSource weaponSource, ConditionState inOutState)
        {
            m_weaponType = weaponType;
            m_inOutState = inOutState;
            m_weaponSource = weaponSource;
        }
    }
}
