/*
 * Passive ability that starts a nitro burst of the configured length when its condition succeeds,
 * and flags itself triggered.
 */
using UnityEngine;
using CYBEVIK;
using Pro.Masters;
using Pro.UI;
using Pro.Drive;
using Pro.Datas;
namespace Pro.Prop
{
    public class BurstDrive : Ability_Passive
    {
        protected BurstDriveData m_abilityData;
        public BurstDrive()
        {

        }

        public override void setData(Data_AbilityBase data)
        {
            base.setData(data);
            m_abilityData = data as BurstDriveData;
        }

        public override bool checkDoWork(Vehicle vehicle, ConditionParam cps_current)
        {
            TriggerResult result = this.checkCondition(cps_current);
            // Fires on leaving the condition or on plain Success, not on entering. A burst time of
            // zero or less starts nothing and raises no trigger.
            if (result == TriggerResult.Success_GetOut || result == TriggerResult.Success )
            {
                float fBurstTime = m_abilityData.m_burstTime.Value;
                if (fBurstTime > 0)
                {
                    vehicle.m_motor.startBurst(fBurstTime);
                    this.OnTriggered();
                }
            }
            return this.workFinished;
        }
    }
}
