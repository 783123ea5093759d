/*
 * Forwards each OnCollisionEnter on its GameObject to the CallBack delegate. When no delegate is
 * set, collisions are ignored.
 */
using UnityEngine;
using System;

namespace Pro.Prop
{
    public class CollisionDispatcher : MonoBehaviour {

        /// <summary>
        /// 分发函数
        /// </summary>
        [Tooltip("分发函数"), NonSerialized]
        public Action<Collision> CallBack = null;

        void OnCollisionEnter(Collision collision)
        {
            if(CallBack != null)
            {
                CallBack(collision);
            }
        }
    }
}
