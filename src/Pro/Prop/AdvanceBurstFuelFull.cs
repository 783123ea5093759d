/*
 * Passive ability that, on condition Success, enlarges the nitro bar's full burst capacity by the
 * configured amount and flags itself triggered.
 */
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
    /// 推进氮气储存容量的能力
    /// </summary>
    public class AdvanceBurstFuelFull : Ability_Passive
    {
        protected AdvanceBurstFuelFullData m_abilityData;
        public AdvanceBurstFuelFull()
        {

        }

        public override void setData(Data_AbilityBase data)
        {
            base.setData(data);
            m_abilityData = data as AdvanceBurstFuelFullData;
        }

        public override bool checkDoWork(Vehicle vehicle, ConditionParam cps_current)
        {
            TriggerResult result = this.checkCondition(cps_current);
            if (result == TriggerResult.Success)
            {
                float fAmount = m_abilityData.m_fuelFullPlus.Value;
                // A non-positive amount leaves the bar unchanged and raises no trigger. The return
                // still follows workFinished, which may drop the ability from the passive list.
                if (fAmount > 0)
                {
                    vehicle.m_motor.m_nitroBar.advanceBurstFull(fAmount);
                    this.OnTriggered();
                }
            }
            return this.workFinished;
        }
    }
}
