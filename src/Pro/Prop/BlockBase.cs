/*
 * Common base for pickups and obstacles run by a BlocksManager. OnInit copies the manager's fly
 * and hide durations before the Flyer setup runs and shows the block, and each subclass decides
 * what a contact does.
 */
namespace Pro.Prop
{
    using CYBEVIK;
    using Drive;
    using Masters;
    using UnityEngine;
    using CYBEVIK.Math;
    using CYBEVIK.App;

    public abstract class BlockBase : Flyer
    {
        public virtual void OnInit(Transform _transform, BlocksManager manager)
        {
            this.m_flyTimeMax = manager.m_flyTime;
            this.m_hideTimeMax = manager.m_hideTime;
            base.OnInit(_transform);
            this.setShown(true);
        }

        public abstract void OnCollided(Collider collider);
    }
}
