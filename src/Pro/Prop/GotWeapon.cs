/*
 * Passive ability that gives the vehicle a configured weapon for a configured work time when its
 * condition is entered or succeeds. It tags the weapon as coming from an ability and stamps the
 * grant time.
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
    /// 获取武器
    /// </summary>
    public class GotWeapon : GotSomething
    {


        protected GotWeaponData m_abilityData;
        public GotWeapon()
        {

        }

        public override void setData(Data_AbilityBase data)
        {
            base.setData(data);
            m_abilityData = data as GotWeaponData;
        }

        public override bool checkDoWork(Vehicle vehicle, ConditionParam cps_current)
        {
            TriggerResult result = this.checkCondition(cps_current);
            if (result == TriggerResult.Success_GetIn || result == TriggerResult.Success)
            {
                setGotTime();
                WeaponType weaponType = m_abilityData.m_weaponType;
                float fTime = m_abilityData.m_workTime.Value;
                // WeaponSource.Ability marks the origin for the weapon operator, and the work time
                // comes straight from the data.
                vehicle.m_weaponOperator.ReceiveWeapon(weaponType, WeaponSource.Ability, fTime);
                this.OnTriggered();
            }
            return this.workFinished;
        }
    }
}
