/*
 * Passive ability that, on condition Success, adds the configured work time to the vehicle's
 * current weapon. AbilityOperator builds it for the AddPropWorkTime type.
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
    /// 推进当前武器持有时间
    /// </summary>
    public class AdvanceCurrentWeapon : Ability_Passive
    {
        protected AdvanceCurrentWeaponData m_abilityData;
        public AdvanceCurrentWeapon()
        {

        }

        public override void setData(Data_AbilityBase data)
        {
            base.setData(data);
            m_abilityData = data as AdvanceCurrentWeaponData;
        }

        public override bool checkDoWork(Vehicle vehicle, ConditionParam cps_current)
        {
            TriggerResult result = this.checkCondition(cps_current);
            if (result == TriggerResult.Success)
            {
                float fAmount = m_abilityData.m_workTime.Value;
                // Unlike the nitro abilities, there is no positive check here, so the configured
                // value is passed through as it is.
                vehicle.m_weaponOperator.addWeaponWorkTime(fAmount);
                this.OnTriggered();
            }
            return this.workFinished;
        }


    }
}
