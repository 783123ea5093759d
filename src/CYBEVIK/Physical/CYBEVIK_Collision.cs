/*
 * Keeps the latest collision data for each touching GameObject. update inserts or refreshes an
 * entry from a Unity Collision, delete drops it, and lookups go by GameObject or by position in
 * the dictionary. Each CYBEVIK_Collision copies the contact points into an array it reuses between
 * updates, so the stored data does not depend on the engine's Collision object afterwards. Reads
 * outside the stored count return a default contact.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace CYBEVIK.Physical
{
    public class CYBEVIK_Collisions
    {
        private Dictionary<GameObject, CYBEVIK_Collision> m_collisions = new Dictionary<GameObject, CYBEVIK_Collision>();

        public void update(Collision collision)
        {
            if (collision == null) return;

            CYBEVIK_Collision c = null;
            if (this.m_collisions.ContainsKey(collision.gameObject))
            {
                c = this.m_collisions[collision.gameObject];
            }
            else
            {
                c = new CYBEVIK_Collision();
                // Records are kept per GameObject, so repeated updates for the same object refill
                // the same record.
                this.m_collisions[collision.gameObject] = c;
            }

            c.setData(collision);
        }

        public int getNumCollidedObjs()
        {
            return this.m_collisions.Count;
        }

        public void doWithCollisions(Action<GameObject, CYBEVIK_Collision> action)
        {
            // The action must not add or remove entries, since changing a Dictionary during
            // enumeration makes MoveNext throw.
            Dictionary<GameObject, CYBEVIK_Collision>.Enumerator targetEnumerator = this.m_collisions.GetEnumerator();
            while (targetEnumerator.MoveNext())
            {
                var pair = targetEnumerator.Current;
                GameObject goKey = pair.Key;
                CYBEVIK_Collision m_Collision = pair.Value;

                action.Invoke(goKey, m_Collision);
            }
        }


        public void delete(Collision collision)
        {
            if (collision == null) return;

            if (this.m_collisions.ContainsKey(collision.gameObject))
            {
                this.m_collisions.Remove(collision.gameObject);
            }
        }

        public CYBEVIK_Collision this[GameObject gameObj]
        {
            get
            {
                if (gameObj == null || !this.m_collisions.ContainsKey(gameObj))
                    return null;

                return this.m_collisions[gameObj];
            }
        }

        public CYBEVIK_Collision this[int id]
        {
            get
            {
                // Walks the entries in the dictionary's enumeration order, which is not
                // guaranteed, so the cost grows with the index; an index at or past the count
                // returns null.
                if (id < 0 || this.m_collisions.Count <= 0)
                {
                    return null;
                }

                Dictionary<GameObject, CYBEVIK_Collision>.Enumerator targetEnumerator = this.m_collisions.GetEnumerator();
                int index = 0;
                while (targetEnumerator.MoveNext())
                {
                    if (index == id)
                    {
                        return targetEnumerator.Current.Value;
                    }

                    index++;
                }

                return null;
            }
        }


        public void clear()
        {
            this.m_collisions.Clear();
        }
    }
    

    /*
        OnCollisionEnter
        http://docs.unity3d.com/ScriptReference/MonoBehaviour.OnCollisionEnter.html
        当碰撞时，被调用，可以通过 Collision 相关函数获取碰撞信息
    */
    public class CYBEVIK_Collision
    {
        public int numContacts;
        public Collider collider;
        private ContactPoint[] contacts;      // private 防止状态乱掉

        public GameObject gameObject;
        public Rigidbody rigidbody;

        public void getData(int index, out ContactPoint c)
        {
            
            // An out-of-range index gives a default ContactPoint instead of throwing; numContacts,
            // not the array length, bounds the valid data.
            if (index<0 || index>=this.numContacts)
            {
                c = new ContactPoint();
                return;
            }

            c = this.contacts[index];
        }

        public void setData(Collision c)
        {
            // 设置碰撞信息
            this.collider = c.collider;

            // 允许碰撞点数组的预先分配内存
            this.numContacts = c.contacts.Length;
            // The array only grows: 3 contacts after 5 keep the 5-slot array and set numContacts
            // to 3, leaving stale entries past the count.
            if (this.contacts == null || this.contacts.Length < this.numContacts) {
                this.contacts = new ContactPoint[this.numContacts];
            }

            // 复制碰撞点数据
            for (int i = 0; i < this.numContacts; i++) {
                this.contacts[i] = c.contacts[i];
            }
            
            this.gameObject = c.gameObject;
            this.rigidbody = c.rigidbody;
        }
    }
    
}
