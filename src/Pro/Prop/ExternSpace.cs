/*
 * Counts, for each vehicle, how many of these trigger volumes its front collider is inside, and
 * can refresh that vehicle's path position on entry. Only the front collider is counted, so each
 * volume adds at most one per vehicle.
 */
using Pro.Masters;
using UnityEngine;

namespace Pro.Prop
{
    /// <summary>
    /// 外部空间
    /// 如果车辆跑到满足条件的空间以外，则将会无效化碰撞箱和一些部件
    /// 用于空气墙
    /// </summary>
    public class ExternSpace : MonoBehaviour
    {
        [SerializeField][Tooltip("当进入此外部空间，是否立刻刷新路径点")]public bool m_updatePathPos = false;

        public void OnTriggerEnter(Collider collider)
        {
            if (collider != null)
            {
                var v = VehicleMaster.M_Inst.getVehicle(collider);
                if (v != null && collider == v.m_frontCollider)
                {
                    // A counter rather than a flag, so overlapping volumes nest: the vehicle is
                    // inside while the count is above zero.
                    v.m_externalSpaceTick++;
                    if (m_updatePathPos)
                    {
                        v.RefreshPathPos();
                    }
                }
            }
        }

        public void OnTriggerExit(Collider collider)
        {
            var v = VehicleMaster.M_Inst.getVehicle(collider);
            if (v !=null && collider == v.m_frontCollider)
            {
                // Paired with the increment on enter, so each exit takes back one entry.
                v.m_externalSpaceTick--;
            }
        }
    }
}
