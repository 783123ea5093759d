/*
 * Connects scene objects to the data tree. Each holder component exposes one CYBEVIK_Data, and
 * SetupData walks the transform hierarchy so that each node's data gets its children from the
 * holders on its child transforms. The generic holder stores a serialized data instance of a
 * chosen type, and the empty variant fixes that type to the base node. Setup runs top-down: a
 * parent fills its own data before recursing into each child holder.
 */
using CYBEVIK.Struct.Base;
using UnityEngine;

namespace CYBEVIK.Data
{
    public class CYBEVIK_DataHolderEmpty : CYBEVIK_DataHolderExtern<CYBEVIK_Data>
    {

    }

    public class CYBEVIK_DataHolderExtern<T> : CYBEVIK_DataHolder where T : CYBEVIK_Data
    {
        /// <summary>
        /// 数据
        /// </summary>
        [Tooltip("数据"), SerializeField]
        public T m_data;

        /// <summary>
        /// 获得数据
        /// </summary>
        /// <returns></returns>
        public override CYBEVIK_Data getData()
        {
            return m_data;
        }
    }

    public abstract class CYBEVIK_DataHolder : CYBEVIK_BehaviourBase
    {
        /// <summary>
        /// 获得数据
        /// </summary>
        /// <returns></returns>
        public abstract CYBEVIK_Data getData();

        /// <summary>
        /// 更新
        /// </summary>
        protected override void OnUpdate() { }
        /// <summary>
        /// 初始化我的父节点信息
        /// </summary>
        public virtual void SetupData()
        {
            Transform myNode = this.transform;

            Transform[] sonNodes = CYBEVIK.Struct.Base.CYBEVIK_NodeUtil.ListChildren(myNode, false).ToArray();

            CYBEVIK_DataHolder[] sonHolders = new CYBEVIK_DataHolder[sonNodes.Length];

            for (int i = 0; i < sonNodes.Length; i++)
            {
                // Children without a holder leave null slots, which CYBEVIK_Data.SetupData
                // dereferences, so every child node must carry a holder.
                sonHolders[i] = sonNodes[i].GetComponent<CYBEVIK_DataHolder>();
            }

            CYBEVIK_Data selfData = this.getData();

            if (selfData != null)
            {
                // The component's object name becomes the data node's name.
                selfData.SetupData(name, sonHolders);
            }

            // Recursion comes after the parent's data is filled, so children are named only on the
            // pass through their own holder.
            foreach (Transform sonNode in sonNodes)
            {
                CYBEVIK_DataHolder dataHolder = sonNode.GetComponent<CYBEVIK_DataHolder>();
                if (dataHolder != null)
                    dataHolder.SetupData();
            }
        }
    }
}
