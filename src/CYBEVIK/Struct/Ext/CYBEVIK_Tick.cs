/*
 * An integer counter that steps up and down by one and is compared against numbers through
 * operators that take a float.
 */
using UnityEngine;

namespace CYBEVIK.Struct.Ext
{
    public class CYBEVIK_Tick
    {
        /// <summary>
        /// NonSerialized keeps the count out of Unity serialization, so every new instance starts
        /// at zero.
        /// </summary>
        [System.NonSerialized]
        [Tooltip("当前数值")]
        private int m_value;

        public CYBEVIK_Tick()
        {
        }

        public void Increase()
        {
            ++m_value;
        }
        public void Decrease()
        {
            --m_value;
        }

        public int Value{ get{ return m_value;} }

        /// <summary>
        /// Each operator converts the int count to float before comparing, so a count of 1
        /// satisfies &gt;= 1 and also != 0.5f.
        /// </summary>
        public static bool operator !=(CYBEVIK_Tick p1, float value)
        {
            return p1.m_value != value;
        }
        public static bool operator ==(CYBEVIK_Tick p1, float value)
        {
            return p1.m_value == value;
        }

        public static bool operator >(CYBEVIK_Tick p1, float value)
        {
            return p1.m_value > value;
        }
        public static bool operator <(CYBEVIK_Tick p1, float value)
        {
            return p1.m_value < value;
        }

        public static bool operator >=(CYBEVIK_Tick p1, float value)
        {
            return p1.m_value >= value;
        }
        public static bool operator <=(CYBEVIK_Tick p1, float value)
        {
            return p1.m_value <= value;
        }


    }
}
