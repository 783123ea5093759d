/*
 * Decides which weapon a vehicle gets from a box. Setup adds up the weights of the three rank
 * tables. On pickup, an AllRush level forces SuperRush, and otherwise a box's exclusive prop is
 * used as it is. Without one, accountProp picks a table by the vehicle's rank percent and draws a
 * weighted random entry from it. The weapon operator then accepts or refuses the weapon, and that
 * result tells BoxInst whether to hide.
 */
namespace Pro.Prop
{
    using CYBEVIK.Struct.Base;
    using UnityEngine;
    using CYBEVIK;
    using CYBEVIK.Util.Debuger;
    using Datas;
    using Masters;
    using Drive;
    using System.Collections;
    using Level;

    /// <summary>
    /// 随机道具箱
    /// </summary>
    public class RandomBox : PropBox
    {
        /// <summary>
        /// 领先状态下的随机道具分布
        /// </summary>
        [SerializeField][Tooltip("领先状态下的随机道具分布")]public PropRate[] m_props_ahead = new PropRate[2];

        /// <summary>
        /// 居中状态下的随机道具分布
        /// </summary>
        [SerializeField][Tooltip("居中状态下的随机道具分布")]public PropRate[] m_props_center = new PropRate[2];

        /// <summary>
        /// 落后状态下的随机道具分布
        /// </summary>
        [SerializeField][Tooltip("落后状态下的随机道具分布")]public PropRate[] m_props_behind = new PropRate[2];

        /// <summary>
        /// 三种状态下各自的的随机权重总值
        /// </summary>
        [System.NonSerialized][Tooltip("三种状态下各自的的随机权重总值")]public float[] m_sumPriorities = new float[3];
       
        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();
            // The sums are cached once, so if the tables change at runtime, initPriorities must
            // run again to keep the draw proportional.
            this.initPriorities();
            yield return null;
        }

        /// <summary>
        /// 得到分布中的权重总值
        /// </summary>
        /// <param name="props"></param>
        /// <returns></returns>
        private float getSumPriority(PropRate[] props)
        {
            float sumPriority = 0;
            foreach (PropRate rate in props)
            {
                // An empty table sums to zero.
                sumPriority += rate.m_priority;
            }
            return sumPriority;
        }

        /// <summary>
        /// 进行随机道具处理
        /// </summary>
        /// <param name="collider"></param>
        /// <returns></returns>
        public virtual bool gotProp(Collider collider, WeaponType exclusiveProp)
        {
            Vehicle vehicle = VehicleMaster.Inst.getVehicle(collider);
            if (vehicle != null)
            {
                WeaponType weaponType = exclusiveProp;
                // AllRush overrides even a box's exclusive prop.
                if (LevelMaster.M_Inst.m_currentLevelConfig.m_propMode == LevelConfig.PropMode.AllRush)
                {
                    weaponType = WeaponType.SuperRush;
                }
                else if (weaponType == WeaponType.Empty)
                {
                    weaponType = this.accountProp(vehicle); 
                }
                // Returns whether the operator accepted the weapon; a refusal returns false, and
                // the box stays shown.
                return vehicle.m_weaponOperator.ReceiveWeapon(weaponType, WeaponSource.PropBox); 
            }
            // Colliders that map to no vehicle get nothing.
            return false;
        }

        /// <summary>
        /// 初始化权重
        /// </summary>
        protected void initPriorities()
        {
            this.m_sumPriorities[0] = this.getSumPriority(this.m_props_ahead);
            this.m_sumPriorities[1] = this.getSumPriority(this.m_props_center);
            this.m_sumPriorities[2] = this.getSumPriority(this.m_props_behind);
        }

        /// <summary>
        /// 计算获得的道具
        /// </summary>
        /// <param name="vehicle"></param>
        /// <returns></returns>
        protected WeaponType accountProp(Vehicle vehicle)
        {
            WeaponType type = WeaponType.Empty;
            if (vehicle != null)
            {
                float rank = vehicle.m_weaponOperator.getRankPercent();

                //计算所属哪个排名区间
                PropRate[] props;
                float sumPriority = 0f;
                // A rank percent below 0.2 uses the ahead table, above 0.8 the behind table, and
                // 0.2 to 0.8 inclusive the center table; e.g. 0.1 is ahead, 0.5 center and 0.9
                // behind.
                if (rank < 0.2f)
                {
                    props = this.m_props_ahead;
                    sumPriority = this.m_sumPriorities[0];
                }
                else if (rank > 0.8f)
                {
                    props = this.m_props_behind;
                    sumPriority = this.m_sumPriorities[2];
                }
                else
                {
                    props = this.m_props_center;
                    sumPriority = this.m_sumPriorities[1];
                }

                // 计算在某个区间中的随机道具
                float rate = Random.Range(0f, sumPriority);
                // Adds weights in table order until the running sum passes the random value; e.g.
                // weights 3 and 1 with a draw of 2.5 pick the first entry, and a draw of 3.2 picks
                // the second.
                float accPriority = 0f;
                for (int i = 0; i < props.Length; i++)
                {
                    PropRate _rate = props[i];
                    accPriority += _rate.m_priority;
                    // The test is strictly greater, so an entry with zero weight is never chosen.
                    if (accPriority > rate)
                    {
                        type = _rate.m_prop;
                        break;
                    }
                }
            }
            // Stays Empty when the table is empty or all weights are zero, since no running sum
            // can pass the draw.
            return type;
        }
    }
}
