/*
 * Lets passive abilities react to race events. Ability_Passive takes its condition and threshold
 * from its data, and checkCondition maps the current ConditionParam to a TriggerResult. Subclasses
 * decide in checkDoWork what success does: AddCoinRate raises the level's gold rate by its coin
 * rate each time its condition succeeds.
 */
using UnityEngine;

using CYBEVIK.App;

using Pro.Datas;
using Pro.Drive;
using Pro.Level;

namespace Pro.Prop
{
	#region class Ability_Passive
	public abstract class Ability_Passive : AbilityBase
	{
#region ==== data
		public Data_PassiveAbility m_data;
		public AbilityWorkCondition m_condition;

		public bool workFinished {
			get {
				// A negative max means unlimited. Otherwise the ability is done after max
				// triggers, e.g. max 2 finishes once the count reaches 2.
				return (m_data.m_maxTriggerTime >= 0) && (m_data.m_maxTriggerTime <= m_trigeredTime);
			}
		}
#endregion


#region ==== interface
		public abstract bool checkDoWork(Vehicle vehicle, ConditionParam cps_current);
#endregion


#region ==== actions
		protected Ability_Passive(){}

		public override void setData(Data_AbilityBase data)
		{
			if (data != null) {
				m_data = data as Data_PassiveAbility;

				m_condition = m_data.m_condition;
			}
		}
		
		public override Data_AbilityBase getData()
		{
			return m_data;
		}
		
		public virtual TriggerResult checkCondition(ConditionParam cps_current)
		{
			TriggerResult ret = TriggerResult.Failed;
			// Each case casts cps_current to the parameter type it expects, so callers must pass
			// the matching subtype.
			float conditionValue = m_data.m_conditionParams;
			
			#region switch
			switch(m_condition)
			{	
 			case AbilityWorkCondition.OnLoopLeft:
			{
				float lefft = ((CP_Float)cps_current).m_value;
				// This is an exact float equality with the configured laps-left value.
				if (lefft == conditionValue) {
					ret = TriggerResult.Success;
				}
				break;
			}
 			case AbilityWorkCondition.OnRankNotAt:
			{
				int rank = ((CP_Int)cps_current).m_value;
				if (rank != conditionValue) {
					ret = TriggerResult.Success;
				}
				break;
			}
 			case AbilityWorkCondition.OnPassedTime:
			{
				float passedTimeThreshold = conditionValue;
				// Time only accumulates on calls made under this condition. Subtracting the
				// threshold keeps the overshoot, e.g. a threshold of 5 and a sum of 5.2 succeeds
				// and leaves 0.2.
				m_passedTimeSum += CYBEVIK_App.deltaTime;
				if (m_passedTimeSum >= passedTimeThreshold) {
					m_passedTimeSum -= passedTimeThreshold;
					ret = TriggerResult.Success;
				}
				break;
			}	
			case AbilityWorkCondition.OnOwnWeapon:
			case AbilityWorkCondition.OnUsingWeapon:
			{
				var wp = (CP_Weapon)cps_current;
				// The configured value is one less than the weapon type's number, e.g. 0 matches
				// the type with value 1; only weapons from a prop box count.
				int expectedWeaponType = ((int)conditionValue) + 1;
				if ((int)wp.m_weaponType == expectedWeaponType && wp.m_weaponSource == WeaponSource.PropBox) {
					if (wp.m_inOutState == ConditionState.GetIn) {
						ret = TriggerResult.Success_GetIn;
					}
					else {
						ret = TriggerResult.Success_GetOut;
					}
				}
				break;
			}
 			case AbilityWorkCondition.OnRacingStart:
 			case AbilityWorkCondition.OnVehilceReset:
 			case AbilityWorkCondition.OnVehilceLoaded:
 			case AbilityWorkCondition.OnLoopNew:
 			case AbilityWorkCondition.OnGotCoin:
 			case AbilityWorkCondition.OnGotPropBox:
			case AbilityWorkCondition.OnGoBallastic:
			case AbilityWorkCondition.OnRankForward:
			case AbilityWorkCondition.OnTornadoHit:
			case AbilityWorkCondition.OnMineBombed:
			{
				//触发即生效，没有条件进入条件退出，因此为单次触发事件，一旦触发，直接success
				ret = TriggerResult.Success;
				break;
			}
			#endregion
			}
			// Conditions not listed fall through as Failed.
			return ret;
		}
#endregion
	}
	#endregion


	#region class AddCoinRate
	public class AddCoinRate : Ability_Passive
	{
#region ==== data
		protected AddCoinRateData m_abilityData;
#endregion


#region ==== actions
		public AddCoinRate(){}

		public override void setData(Data_AbilityBase data)
		{
			base.setData(data);
			m_abilityData = data as AddCoinRateData;
		}

		public override bool checkDoWork(Vehicle vehicle, ConditionParam cps_current)
		{
			TriggerResult result = checkCondition(cps_current);
			// Only plain Success counts, so the GetIn and GetOut results of the weapon conditions
			// never add coins.
			if (result == TriggerResult.Success) {
				float coinRate = m_abilityData.m_coinRate.Value;
				// A non-positive rate neither changes the gold rate nor counts as a trigger.
				if (coinRate > 0f) {
					LevelResult.Inst.m_gold_rate += coinRate;
					OnTriggered();
					return true;
				}
			}
			return false;
		}
#endregion
	}
	#endregion
}//namespace
