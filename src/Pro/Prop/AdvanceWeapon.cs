/*
 * Passive ability that boosts one configured weapon type while its condition holds. Entering or
 * Success adds the amount, and leaving subtracts the same amount, so the two calls cancel out.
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
    /// 推进武器持有时间
    /// </summary>
    public class AdvanceWeapon : Ability_Passive
    {
        protected AdvanceWeaponData m_abilityData;
        public AdvanceWeapon()
        {

        }

        public override void setData(Data_AbilityBase data)
        {
            base.setData(data);
            m_abilityData = data as AdvanceWeaponData;
        }

        public override bool checkDoWork(Vehicle vehicle, ConditionParam cps_current)
        {
            float fAmount = m_abilityData.m_weaponAdvance.Value;
            // The amount is checked before the condition. With zero or a negative amount,
            // checkCondition is never called and nothing changes.
            if (fAmount > 0)
            {
                TriggerResult result = this.checkCondition(cps_current);
                if (result == TriggerResult.Success_GetIn || result == TriggerResult.Success)
                {
                    vehicle.m_weaponOperator.advanceWeapon(m_abilityData.m_weaponType, fAmount);
                    this.OnTriggered();
                }
                else if (result == TriggerResult.Success_GetOut)
                {
                    vehicle.m_weaponOperator.advanceWeapon(m_abilityData.m_weaponType, -fAmount);
                }
            }
            return this.workFinished;
        }
    }
}
