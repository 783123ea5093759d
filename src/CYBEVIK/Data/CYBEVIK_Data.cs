/*
 * Builds a tree of named data nodes and resolves nodes in it by slash-separated name paths or by
 * child index. SetupData fills each node's children from holder objects, and InitData then numbers
 * the children recursively. Each child is stored twice: in a name-keyed table used for path lookup
 * and printing, and in an ordered list used for index access and numbering. The public path
 * lookups share one static list, M_Path. They fill it with path segments, and the protected
 * recursive getData<T>(List<string>) consumes it segment by segment. Failed lookups are logged
 * with the full attempted path.
 */
#region Namespaces

using CYBEVIK.Util.Debuger;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

#endregion Namespaces

namespace CYBEVIK.Data
{
    /// <summary>
    /// 数据结点
    /// </summary>
    [Serializable]
    public class CYBEVIK_Data
    {
        #region Fields

        /// <summary>
        /// 当前数据名称
        /// </summary>
        [NonSerialized, Tooltip("当前数据名称")]
        public string m_name;

        /// <summary>
        /// 父数据节点名称
        /// </summary>
        [NonSerialized, Tooltip("父数据节点名称")]
        public CYBEVIK_Data m_parent;

        /// <summary>
        /// 当前节点ID
        /// </summary>
        [NonSerialized, Tooltip("当前节点ID")]
        public int m_id;

        /// <summary>
        /// 子数据列表
        /// </summary>
        [NonSerialized, Tooltip("子数据列表")]
        protected Dictionary<string, CYBEVIK_Data> m_sonTable = new Dictionary<string, CYBEVIK_Data>();

        /// <summary>
        /// 子数据列表
        /// </summary>
        [NonSerialized, Tooltip("子数据列表")]
        protected List<CYBEVIK_Data> m_sonList = new List<CYBEVIK_Data>();

        #endregion Fields

        #region Other

        /// <summary>
        /// Indentation strings for showData, chosen by nesting depth through getLvBlanks.
        /// </summary>
        private static string[] level_blanks = new string[]{
            "",
            "  ",
            "        ",
            "            ",
            "              ",
            "                    ",
            "                      ",
            "                            ",
            "                          ",
            "                                ",
            "                                  "
        };

        /// <summary>
        /// Shared scratch list of path segments. Each public getData overload clears and refills
        /// it, and the recursive lookup removes one segment per level, so it holds no lasting state
        /// between calls.
        /// </summary>
        private static List<string> M_Path = new List<string>();

        #endregion Other

        #region Constructors

        /// <summary>
        /// 构造函数
        /// </summary>
        public CYBEVIK_Data() { }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void SetupData(string name, CYBEVIK_DataHolder[] childDataList)
        {
            // The name comes from the holder, so a node's m_name is set only when its own holder
            // runs SetupData.
            m_name = name;

            if (childDataList != null)
                for (int i = 0; i < childDataList.Length; i++)
                {
                    // Holders that return null data are skipped, so they add no child.
                    CYBEVIK_Data data = childDataList[i].getData();

                    if (data != null)
                    {
                        // The child is keyed by its holder's name, which is also the name that
                        // child later gets as m_name from its own holder.
                        AddSubData(childDataList[i].name, data);
                    }
                }
        }

        /// <summary>
        /// 根据已有数据再进行一次表现差异化
        /// 编辑器内部不会进行该操作
        /// </summary>
        public virtual void InitData()
        {
            // Ids start at 0 for each parent and follow m_sonList order, so a child's m_id equals
            // its index for getData(int) and getChildData.
            int myid = 0;

            int index, count;

            for (index = 0, count = m_sonList.Count; index < count; index++)
            {
                CYBEVIK_Data data = m_sonList[index];

                data.m_id = myid++;

                // Numbering is depth-first. Each child renumbers its own children from 0.
                data.InitData();
            }
        }

        /// <summary>
        /// 添加子数据
        /// </summary>
        /// <param name="name"></param>
        /// <param name="subData"></param>
        protected void AddSubData(string name, CYBEVIK_Data subData)
        {
            if ((name == null) || (subData == null))
            {
                return;
            }

            // If the name is already used, the first entry stays in the table and m_parent is set
            // only for that node. A later node with the same name still reaches m_sonList below,
            // so it can be found by index but not by path.
            if (!m_sonTable.ContainsKey(name))
            {
                m_sonTable.Add(name, subData);

                subData.m_parent = this;
            }

            // The check compares by reference, so the same instance is never listed twice.
            if (!m_sonList.Contains(subData))
            {
                m_sonList.Add(subData);
            }
        }

        /// <summary>
        /// 获取数据节点路径
        /// </summary>
        /// <returns></returns>
        public string getDataPath()
        {
            // Builds the path by recursing up to the root. For example, root "A" with child "B"
            // gives "A/B".
            if (m_parent != null)
            {
                return m_parent.getDataPath() + "/" + this.m_name;
            }

            else
            {
                return m_name;
            }
        }

        /// <summary>
        /// 根据等级获取缩进字符串
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        private string getLvBlanks(int level)
        {
            // Depths beyond the table's last entry reuse that last entry, and negative depths use
            // entry 0.
            level = Mathf.Clamp(level, 0, level_blanks.Length - 1);

            return level_blanks[level];
        }

        protected void showData(StringBuilder sb, int level)
        {
            sb.AppendLine(getLvBlanks(level) + m_name);

            // Children are printed from the name table rather than m_sonList, so nodes with a
            // duplicate name are not shown.
            foreach (CYBEVIK_Data data in m_sonTable.Values)
            {
                data.showData(sb, level + 1);
            }
        }

        public void showData(string intro)
        {
            StringBuilder sb = new StringBuilder();

            if (intro != null) sb.AppendLine(intro);
            showData(sb, 0);

            CYBEVIK_Debug.Log(sb.ToString());
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="dataPath"></param>
        /// <returns></returns>
        public CYBEVIK_Data getData(params string[] dataPath)
        {
            return getData<CYBEVIK_Data>(dataPath);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="childID"></param>
        /// <returns></returns>
        public CYBEVIK_Data getData(int childID)
        {
            if (childID >= 0 && childID < m_sonList.Count)
            {
                return m_sonList[childID];
            }

            return null;
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="dataPath"></param>
        /// <returns></returns>
        public T getData<T>(params string[] dataPath) where T : CYBEVIK_Data
        {
            // Segments go into the shared M_Path list, which the recursive lookup then consumes.
            M_Path.Clear();
            StringBuilder strPath = new StringBuilder();

            if (dataPath != null)
            {
                for (int i = 0; i < dataPath.Length; i++)
                {
                    M_Path.Add(dataPath[i]);
                    // strPath is built only for the failure message.
                    strPath.Append("/");
                    strPath.Append(dataPath[i]);
                }
            }

            T data = getData<T>(M_Path);

            if (data == null)
            {
                // The message prefixes the requested segments with this node's own path, for
                // example "A/B" plus "/c/d".
                string message = getDataPath() + strPath.ToString();
                CYBEVIK_Debug.Log("can't find data path:" + message);
            }

            return data;
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public T getData<T>(string strPath) where T : CYBEVIK_Data
        {
            M_Path.Clear();

            // For example, "c/d" becomes the segments "c" and "d", which are looked up from this
            // node downward.
            string[] paths = strPath.Split(new char[] { '/' });

            StringBuilder dataPath = new StringBuilder();

            if (paths != null)
            {
                for (int i = 0; i < paths.Length; i++)
                {
                    M_Path.Add(paths[i]);
                    dataPath.Append("/");
                    dataPath.Append(paths[i]);
                }
            }

            T data = getData<T>(M_Path);

            if (data == null)
            {
                string message = getDataPath() + dataPath.ToString();
                CYBEVIK_Debug.Log("can't find data path:" + message);
            }

            return data;
        }

        /// <summary>
        /// 获取子数据
        /// </summary>
        /// <param name="dataPath"></param>
        /// <returns></returns>
        protected T getData<T>(List<string> dataPath) where T : CYBEVIK_Data
        {
            T retval = null;

            // An empty path means the target is this node. It is returned only if it is a T,
            // otherwise the result is null.
            if (dataPath == null || dataPath.Count == 0)
            {
                if (this is T)
                {
                    retval = this as T;
                }
            }
            else
            {
                string sonKey = dataPath[0];

                // An unknown segment ends the search with null.
                if (m_sonTable.ContainsKey(sonKey))
                {
                    // Removing the consumed segment before recursing leaves the child an empty
                    // list once the last segment is reached.
                    dataPath.RemoveAt(0);
                    CYBEVIK_Data data = m_sonTable[sonKey];
                    retval = data.getData<T>(dataPath);
                }
            }

            return retval;
        }

        /// <summary>
        /// 获取子数据列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T[] getChildDatas<T>() where T : CYBEVIK_Data
        {
            // The array has one slot per named child, filled in table order.
            T[] datas = new T[m_sonTable.Count];

            int id = 0;

            foreach (CYBEVIK_Data data in m_sonTable.Values)
            {
                if (data != null)
                {
                    // A child that is not a T leaves its slot null, so callers must check each
                    // entry.
                    datas[id] = data as T;
                }

                id++;
            }

            return datas;
        }

        /// <summary>
        /// 获取子数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T getChildData<T>(int id) where T : CYBEVIK_Data
        {
            if (m_sonList != null && id >= 0 && id < m_sonList.Count)
            {
                // A child of another type yields null rather than an exception.
                return m_sonList[id] as T;
            }

            return null;
        }

        /// <summary>
        /// 获取子数据数量
        /// </summary>
        /// <returns></returns>
        public int getChildCount()
        {
            if (m_sonList != null)
            {
                return m_sonList.Count;
            }

            return 0;
        }

        /// <summary>
        /// Performs a linear search by m_name over a given array and returns the first matching
        /// index. It returns -1 when either argument is null or no entry matches.
        /// </summary>
        public static int getDataChildID(CYBEVIK_Data[] datas, string childName)
        {
            if (datas == null || childName == null)
            {
                return -1;
            }

            for (int i = 0; i < datas.Length; i++)
            {
                CYBEVIK_Data childData = datas[i];

                if (childData != null && childName.Equals(childData.m_name))
                {
                    return i;
                }
            }

            return -1;
        }

        #endregion Methods
    }
}
