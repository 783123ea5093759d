/*
 * Keeps named CYBEVIK_Pool instances and remembers which pool each taken item came from. buildPool
 * creates or returns the pool for a key. takeElement takes from that pool and records the item
 * with its key in m_takenObjTypes. revertElement uses that record to find the pool, returns the
 * item there and forgets the record. Items are dictionary keys, so T's Equals and GetHashCode
 * decide identity. Call destroy last, because it sets both dictionaries to null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CYBEVIK.Util.Debuger;
using CYBEVIK.Struct.Base;
namespace CYBEVIK.Struct.Pool
{
    /// <summary>
    /// 可以保存不同类型的池对象集合
    /// </summary>
    public class CYBEVIK_PoolGroup<T>
    {
        private Dictionary<string, CYBEVIK_Pool<T>> m_groups;

        private Dictionary<T, string> m_takenObjTypes;

        public CYBEVIK_PoolGroup()
        {
            m_groups = new Dictionary<string, CYBEVIK_Pool<T>>();
            m_takenObjTypes = new Dictionary<T, string>();
        }

        public CYBEVIK_Pool<T> getPool(string poolKey)
        {
            // A null key returns null here instead of reaching the dictionary, which does not
            // accept null keys.
            if (poolKey == null)
                return null;

            CYBEVIK_Pool<T> pool = null;
            if (m_groups.ContainsKey(poolKey))
            {
                pool = m_groups[poolKey];
            }
            return pool;
        }

        public virtual CYBEVIK_Pool<T> getPool(T element)
        {
            // An item that was never taken through this group, or was already reverted, has no
            // record, so null is returned.
            if (!m_takenObjTypes.ContainsKey(element))
                return null;

            string poolKey = m_takenObjTypes[element];

            CYBEVIK_Pool<T> ret = getPool(poolKey);

            return ret;
        }

        /// <summary>
        /// 以指定键名创建对象池
        /// </summary>
        /// <param name="poolKey">针对对象池的键</param>
        /// <returns>返回对象池</returns>
        public virtual CYBEVIK_Pool<T> buildPool(string poolKey)
        {
            if (poolKey == null)
                return null;

            CYBEVIK_Pool<T> ret = getPool(poolKey);
            if (ret != null)
            {
                return ret;
            }
            ret = new CYBEVIK_Pool<T>();

            // getPool has just shown the key is absent, so this adds a new entry.
            m_groups[poolKey] = ret;

            return ret;
        }

        /// <summary>
        /// 销毁指定池
        /// </summary>
        /// <param name="storeName"></param>
        /// <returns></returns>
        public virtual bool destroyPool(string storeName)
        {
            CYBEVIK_Pool<T> pool = getPool(storeName);
            if (pool == null)
            {
                return false;
            }
            if (m_groups.Remove(storeName))
            {
                pool.destroy();

                return true;
            }
            return false;
        }

        /// <summary>
        /// 取得一个元素 
        /// </summary>
        /// <param name="protoKey"></param>
        /// <returns></returns>
        public virtual T takeElement(string protoKey)
        {
            CYBEVIK_Pool<T> pool = getPool(protoKey);
            if (pool != null)
            {
                T ret = pool.takeElement();
                // A default(T) from an empty pool is not recorded.
                if (ret != null)
                {
                    if (m_takenObjTypes == null)
                    {
                        m_takenObjTypes = new Dictionary<T, string>();
                    }
                    // The indexer overwrites, so an item taken again maps to the key of its latest
                    // take.
                    m_takenObjTypes[ret] = protoKey;
                    return ret;
                }
            }
            return default(T);
        }

        /// <summary>
        /// 释放一个对象元素
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public virtual bool revertElement(T element)
        {
            CYBEVIK_Pool<T> pool = getPool(element);
            if (pool == null)
            {
                return false;
            }
            // The record is removed only when the pool accepts the item. Otherwise the record
            // stays and false is returned.
            if (pool.revertElement(element))
            {
                m_takenObjTypes.Remove(element);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 释放所有池中已取出的元素
        /// </summary>
        public virtual void revertAllElements()
        {
            // Values is iterated as a non-generic ICollection and each entry is cast back.
            // Afterwards every record is cleared, since every taken item is now idle.
            ICollection names = m_groups.Values;
            foreach (object key in names)
            {
                CYBEVIK_Pool<T> pool = key as CYBEVIK_Pool<T>;
                if (pool != null)
                {
                    pool.revertAllElements();
                }
            }
            m_takenObjTypes.Clear();
        }

        /// <summary>
        /// 获得元素池的内含的数量
        /// </summary>
        /// <returns></returns>
        public virtual int getSize()
        {
            // Counts pools, not items.
            return m_groups.Count;
        }

        /// <summary>
        /// Forgets the records of the items currently in use in the pool before the pool is
        /// cleared; idle items are not looked up.
        /// </summary>
        private void clearNames(CYBEVIK_Pool<T> pool)
        {
            if (pool == null)
            {
                return;
            }
            T[] datas = pool.getAllData();
            int length = pool.size();
            for (int i = 0; i < length; i++)
            {
                T temp = datas[i];
                // The null check keeps a null item out of ContainsKey, which does not accept null
                // keys.
                if (temp != null && (m_takenObjTypes.ContainsKey(temp)))
                {
                    m_takenObjTypes.Remove(temp);
                }
            }
        }

        public virtual void clear(string protoKey)
        {
            CYBEVIK_Pool<T> pool = getPool(protoKey);
            if (pool != null)
            {
                clearNames(pool);
                pool.clear();
            }
        }

        /// <summary>
        /// Clears every pool and its records, but the pools stay registered under their keys.
        /// </summary>
        public virtual void clear()
        {
            ICollection names = m_groups.Values;
            foreach (object key in names)
            {
                CYBEVIK_Pool<T> pool = key as CYBEVIK_Pool<T>;
                if (pool != null)
                {
                    clearNames(pool);
                    pool.clear();
                }
            }
        }

        public virtual void destroy()
        {
            if (m_groups != null)
            {
                ICollection names = m_groups.Values;
                foreach (object key in names)
                {
                    CYBEVIK_Pool<T> pool = key as CYBEVIK_Pool<T>;
                    if (pool != null)
                    {
                        pool.destroy();
                    }
                }
                m_groups.Clear();
                m_groups = null;
            }
            if (m_takenObjTypes != null)
            {
                m_takenObjTypes.Clear();
                m_takenObjTypes = null;
            }
        }
    }
}
