/*
 * Forwards every trigger-enter collider on this object to whoever has set OnCollided. Nothing
 * happens when no handler is set.
 */
using System;
using UnityEngine;

namespace Pro.Prop
{
    /// <summary>
    /// 道具碰撞器
    /// </summary>
    public class PropCollider : MonoBehaviour
    {
        protected Transform m_transform;

        public Action<Collider> OnCollided;

        protected void Start()
        {
            m_transform = transform;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (OnCollided != null)
            {
                OnCollided(other);
            }
        }
    }
}
