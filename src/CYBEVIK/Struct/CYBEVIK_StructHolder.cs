/*
 * A generic component that keeps one serialized value of type T on a GameObject.
 */
using UnityEngine;

namespace CYBEVIK.Struct
{
    public class CYBEVIK_StructHolder<T> : MonoBehaviour
    {
        [Tooltip("数据")]
        [SerializeField]
        public T m_data;
    }

}
