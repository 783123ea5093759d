/*
 * Passive ability that, on an exact Success from its condition, applies its data's contribution to
 * the vehicle's player data and then marks itself triggered.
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
    /// 增加运营属性的能力
    /// </summary>
    public class AddProperty : Ability_Passive
    {
        protected AddProertyData m_abilityData;
        public AddProperty()
        {

        }

        public override void setData(Data_AbilityBase data)
        {
            base.setData(data);
            this.m_abilityData = data as AddProertyData;
        }

        public override bool checkDoWork(Vehicle vehicle, ConditionParam cps_current)
        {
            // A missing vehicle, motor or player data returns false, which keeps the ability in
            // the passive list for later checks.
            if (vehicle == null || vehicle.m_motor == null || vehicle.m_motor.m_playerData == null) { return false; }
            VehicleData playerData = vehicle.m_motor.m_playerData;
            TriggerResult result = this.checkCondition(cps_current);
            if(result == TriggerResult.Success)
            {
                // Only plain Success applies; entering or leaving results do nothing here.
                m_abilityData.contributeTo(playerData, false);
                OnTriggered();
            }
            return this.workFinished;
        }
    }

}
