/*
 * Base for trigger zones that act on vehicles over time. Entry of a vehicle's rear collider
 * creates a pooled GovernUnit and stores it per vehicle. Each FixedUpdate, the subclass's
 * OnUnitUpdate runs for every stored unit. Units queued in toRemoveList are then removed and
 * passed to OnRecycleUnit. Exit only marks the unit as outside and calls OnUnitExit; the subclass
 * decides when to remove it.
 */
using Pro.Drive;
using Pro.Masters;
using System.Collections.Generic;
using UnityEngine;

namespace Pro.Prop
{
    /// <summary>
    /// 赛车调节者
    /// </summary>
    public abstract class Governor : MonoBehaviour
    {
        protected Transform m_transform;
        /// <summary>
        /// At most one unit per vehicle.
        /// </summary>
        protected Dictionary<Vehicle, GovernUnit> m_optList = new Dictionary<Vehicle, GovernUnit>();
        /// <summary>
        /// Removal is deferred because changing m_optList while it is being enumerated would break
        /// the enumerator.
        /// </summary>
        protected List<GovernUnit> toRemoveList = new List<GovernUnit>();
        protected virtual void Start()
        {
            m_transform = transform;
        }
        protected virtual void FixedUpdate()
        {
            var itor = m_optList.GetEnumerator();
            while (itor.MoveNext())
            {
                var unit = itor.Current.Value;
                OnUnitUpdate(unit);
            }
            if (toRemoveList.Count>0)
            {
                foreach (var unit in toRemoveList)
                {
                    m_optList.Remove(unit.m_vehicle);
                    // The entry is removed before recycling, so OnRecycleUnit sees a unit that is
                    // no longer tracked.
                    OnRecycleUnit(unit);
                }
                toRemoveList.Clear();
            }
        }

        protected abstract void OnUnitUpdate(GovernUnit governUnit);
        protected abstract void OnUnitEnter(GovernUnit governUnit);
        protected abstract void OnUnitExit(GovernUnit governUnit);
        protected abstract void OnRecycleUnit(GovernUnit governUnit);

        public void OnTriggerEnter(Collider collider)
        {
            if (collider != null)
            {
                var v = VehicleMaster.M_Inst.getVehicle(collider);
                // The ContainsKey check means a vehicle still tracked after leaving (for example,
                // mid-spin) does not get a second unit if it comes back in.
                if (v != null && collider == v.m_rearCollider && !m_optList.ContainsKey(v))
                {
                    var unit = GovernUnit.createUnit(v);
                    m_optList.Add(v, unit);
                    OnUnitEnter(unit);
                }
            }
        }

        public void OnTriggerExit(Collider collider)
        {
            var v = VehicleMaster.M_Inst.getVehicle(collider);
            if (v!=null && collider==v.m_rearCollider)
            {
                var unit = getGovernUnit(v);
                if (unit != null)
                {
                    // The m_inTrigger guard makes OnUnitExit fire once per unit, even if exit
                    // events repeat.
                    if (unit.m_inTrigger)
                    {
                        unit.m_inTrigger = false;
                        OnUnitExit(unit);
                    }
                }
            }
        }

        protected GovernUnit getGovernUnit(Vehicle vehilce)
        {
            GovernUnit unit = null;
            // Returns null when the vehicle is not tracked.
            m_optList.TryGetValue(vehilce, out unit);
            return unit;
        }

    }
}
