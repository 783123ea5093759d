/*
 * Passive ability that grants coins through the weapon operator when its condition is left or
 * succeeds, and records the time of the grant.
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
    /// 增加金币
    /// </summary>
    public class GotCoin : GotSomething
    {
        protected GotCoinData m_abilityData;
        public GotCoin()
        {

        }

        public override void setData(Data_AbilityBase data)
        {
            base.setData(data);
            m_abilityData = data as GotCoinData;
        }

        public override bool checkDoWork(Vehicle vehicle, ConditionParam cps_current)
        {
            TriggerResult result = this.checkCondition(cps_current);
            if (result == TriggerResult.Success_GetOut || result == TriggerResult.Success)
            {

                setGotTime();
                // The configured count is cast to int, truncating toward zero, so 2.9 gives 2
                // coins.
                vehicle.m_weaponOperator.GotCoin((int)m_abilityData.m_coinCount.Value);
                OnTriggered();
            }
            return this.workFinished;
        }

        
    }
}
