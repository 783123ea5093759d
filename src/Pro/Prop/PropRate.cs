/*
 * Inspector-editable pair of a prop type and its weight for random picks.
 */
using UnityEngine;

namespace Pro.Prop
{
    /// <summary>
    /// 道具在随机时的概率
    /// </summary>
    [System.Serializable]
    public struct PropRate
    {
        [SerializeField, Tooltip("道具的类型")]
        public WeaponType m_prop;
        [SerializeField,Tooltip("道具取随机时的优先权重")]
        [Range(0f,10f)]
        public float m_priority;
    }
}
