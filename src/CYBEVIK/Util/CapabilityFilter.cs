// 自动过滤低配置机器上不需要的效果


using System;

using UnityEngine;

namespace CYBEVIK.Util
{
    /// <summary>
    /// Holds a set of filter entries and passes the current optimisation level to each of them
    /// through doOptimize; Start and Update are empty.
    /// </summary>
    public class CYBEVIK_CapabilityFilter : MonoBehaviour
    {
        [Tooltip("过滤条目,用于过滤掉一些GameObject的显示")]
        [SerializeField]
        protected CYBEVIK_FilterItem[] m_filterItems;

        private void Start()
        {
        }

        private void Update()
        {
        }

        public void doOptimize(OptimizeLevel currentOptLevel)
        {
            foreach (var item in m_filterItems)
            {
                item.doOptimize(currentOptLevel);
            }
        }
    } // end of ->public class CYBEVIK_CapabilityFilter : MonoBehaviour
    /// <summary>
    /// Serializable so its entries can be edited in the inspector as the m_filterItems array.
    /// </summary>
    [Serializable]
    public class CYBEVIK_FilterItem
    {
        [SerializeField]
        [Tooltip("需要过滤的GameObject")]
        public GameObject m_gameObject;

        [SerializeField]
        [Tooltip("执行过滤的优化条件")]
        public OptimizeLevel m_optimizeLevel;

        public void doOptimize(OptimizeLevel currentOptLevel)
        {
            if (m_gameObject != null)
            {
                // Compares the enum by its numeric order: the object is destroyed once the current
                // level is at or above this entry's threshold. The field is then cleared so later
                // calls skip it.
                if (currentOptLevel >= m_optimizeLevel)
                {
                    GameObject.DestroyImmediate(m_gameObject);
                    m_gameObject = null;
                }
            }
        }
    }
}
