using UnityEngine;
using CYBEVIK;
using Pro.Masters;
using Pro.UI;
using Pro.Drive;
using Pro.Datas;
using Pro.Prop;

namespace Pro.Prop
{
    /// <summary>
    /// 增加速度
    /// </summary>
    public class AddMaxSpeed : Ability_Passive
    {
        protected AddMaxSpeedData m_abilityData;
        public AddMaxSpeed()
        {
        }

        public override void setData(Data_AbilityBase data)
        {
            base.setData(data);
            m_abilityData = data as AddMaxSpeedData;
        }

        /// <summary>
        /// Applies the bonus on entering or staying in the condition and subtracts it on leaving,
        /// so the two paths must stay symmetric. Once its triggers are used up it is removed from
        /// the passive list, but never right after entering, so the leaving still subtracts.
        /// </summary>
        public override bool checkDoWork(Vehicle vehicle, ConditionParam cps_current)
        {
            if (vehicle == null || vehicle.m_motor == null || m_abilityData == null) { return false; }

            TriggerResult result = checkCondition(cps_current);
            // RemainThisWork re-adds the same amount each time it is reported, so repeated reports
            // stack the bonus.
            if (result == TriggerResult.Success_GetIn || result == TriggerResult.Success )
            {
                vehicle.m_motor.addMaxSpeed(m_abilityData.m_addedValue.Value);
                this.OnTriggered();
            }
            else if (result == TriggerResult.Success_GetOut)
            {
                vehicle.m_motor.addMaxSpeed(-m_abilityData.m_addedValue.Value);
            }
            return result != TriggerResult.Success_GetIn && this.workFinished;
        }


    }
}
