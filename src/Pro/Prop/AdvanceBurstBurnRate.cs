/*
 * Passive ability that, when its condition returns Success, raises the nitro bar's burst burn rate
 * by the configured amount.
 */
using UnityEngine;
using CYBEVIK;
using Pro.Drive;
using Pro.Datas;
namespace Pro.Prop
{
    /// <summary>
    /// 推进氮气燃烧效率
    /// </summary>
    public class AdvanceBurstBurnRate : Ability_Passive
    {
        protected AdvanceBurstBurnRateData m_abilityData;
        public AdvanceBurstBurnRate()
        {

        }

        public override void setData(Data_AbilityBase data)
        {
            base.setData(data);
            m_abilityData = data as AdvanceBurstBurnRateData;
        }

        public override bool checkDoWork(Vehicle vehicle, ConditionParam cps_current)
        {
            TriggerResult result = this.checkCondition(cps_current);
            if (result == TriggerResult.Success)
            {
                float fAmount = m_abilityData.m_burnRateAdvance.Value;
                // Zero or negative amounts apply nothing and skip OnTriggered, so no blink is
                // queued. workFinished is still returned.
                if(fAmount > 0)
                {
                    vehicle.m_motor.m_nitroBar.advanceBurstBurnRate(fAmount);
                    this.OnTriggered();
                }
            }
            return this.workFinished;
        }
    }
}
