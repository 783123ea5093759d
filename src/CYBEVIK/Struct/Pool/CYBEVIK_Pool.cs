/*
 * Uses CYBEVIK_Array as the in-use list of a pool and keeps reusable items in m_idleList.
 * takeElement moves the front idle item to the end of the in-use list. revertElement and
 * revertElementAt move one in-use item back to the idle list, and revertAllElements moves all of
 * them. The pool never creates items, so items reach the idle list only through a subclass or by
 * being added with addElement and then reverted.
 */
using UnityEngine;
using CYBEVIK.Util.Debuger;
using CYBEVIK.Struct.Base;
namespace CYBEVIK.Struct.Pool
{
    public class CYBEVIK_Pool<T> : CYBEVIK_Array<T>
    {
        /// <summary>
        /// 空闲元素列表
        /// </summary>
        protected CYBEVIK_Array<T> m_idleList;

        public CYBEVIK_Pool()
        {
            this.m_idleList = new CYBEVIK_Array<T>();
        }

        /// <summary>
        /// 取得第一个空闲的数据
        /// </summary>
        /// <returns></returns>
        public virtual T takeElement()
        {
            if (m_idleList.size() > 0)
            {
                // Idle items are handed out front first, in the order they were returned.
                T temp = m_idleList.elementAt(0);
                m_idleList.removeElementAt(0);
                addElement(temp);
                return temp;
            }
            else
            {
                T temp = default(T);
                // With no idle item the pool creates nothing and records nothing: it returns
                // default(T), which is null for reference types.
                return temp;
            }
        }

        /// <summary>
        /// 回收数据
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public virtual bool revertElement(T obj)
        {
            // Matching uses object.Equals, so the first equal in-use item is the one moved.
            int index = indexOf(obj);
            if (index < 0)
            {
                return false;
            }
            return revertElementAt(index);
        }

        /// <summary>
        /// 回收数据
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual bool revertElementAt(int index)
        {
            if (index < 0 || index >= m_length)
            {
                return false;
            }
            // Same shift as removeElementAt, but the item goes to the idle list. Example: in-use
            // a,b,c with index 0 adds a to idle and leaves b,c in use.
            m_idleList.addElement(m_datas[index]);
            for (int i = index; i <= m_length - 2; i++)
            {
                this.m_datas[i] = m_datas[i + 1];
            }
            m_datas[m_length - 1] = default(T);
            m_length -= 1;
            return true;
        }

        public virtual void revertAllElements()
        {
            // Idle items keep the in-use order, so the next take returns the item that was first
            // in use.
            for (int i = 0; i < m_length; i++)
            {
                m_idleList.addElement(m_datas[i]);
                m_datas[i] = default(T);
            }
            this.m_length = 0;
        }

        /// <summary>
        /// 返回空闲数据的数量
        /// </summary>
        /// <returns></returns>
        public virtual int getIdleNum()
        {
            return m_idleList.size();
        }

        /// <summary>
        /// Empties both lists; in-use items are dropped, not moved to idle.
        /// </summary>
        public override void clear()
        {
            base.clear();
            if (m_idleList != null)
            {
                m_idleList.clear();
            }
        }

        public override void destroy()
        {
            base.destroy();
            if (m_idleList != null)
            {
                m_idleList.destroy();
                m_idleList = null;
            }
        }

    }
}
