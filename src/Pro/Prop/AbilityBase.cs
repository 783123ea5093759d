/*
 * Defines the base classes for vehicle abilities. AbilityBase binds an ability to its operator and
 * owning vehicle, counts triggers and notifies OnTrigger. Ability_Active adds an active state
 * whose OnActive and OnDeactive hooks subclasses implement, and Ability_ActiveCom<T> stores typed
 * data and reads the cooldown from it.
 */
using UnityEngine;
using System;

using CYBEVIK.App;

using Pro.Datas;
using Pro.Drive;
using Pro.Level;

namespace Pro.Prop
{
    #region class AbilityBase
    public abstract class AbilityBase 
    {
 #region ==== data
		// receiver
		public Action<AbilityBase> OnTrigger;
		public int m_trigeredTime;
		protected float m_passedTimeSum;
		protected AbilityOperator m_operator;
		protected Vehicle m_vehicle;
#endregion


#region ==== interface
		public abstract void setData(Data_AbilityBase data);
		public abstract Data_AbilityBase getData();
#endregion


#region ==== actions
		protected AbilityBase(){}

		protected void OnTriggered()
		{
			// The count rises before listeners run, so they see the new total.
			m_trigeredTime++;

			if (OnTrigger != null) {
				OnTrigger(this);
			}
		}

		public virtual void init(AbilityOperator _operator)
		{
			// Only the first call binds; the vehicle is found among the operator's parents.
			if (m_operator == null) {
				m_operator = _operator;
				m_vehicle = m_operator.GetComponentInParent<Vehicle>();
			}
		}
#endregion
    }
    #endregion


    #region class Ability_Active
    public abstract class Ability_Active : AbilityBase
    {
 #region ==== data
		[System.NonSerialized]
		[Tooltip("是否被激活")]
		protected bool m_actived;

		[System.NonSerialized]
		[Tooltip("被激活的持续时间")]
		protected float m_activedTime;
#endregion


#region ==== actions
		protected Ability_Active(){}
		
		public void Active()
		{
			// Activating while already active is ignored and does not restart the timer.
			if (m_actived) {
				return;
			}

			m_actived = true;
			m_activedTime = 0;

			OnActive();
		}

		public void Deactive()
		{
			// There is no active check here, so OnDeactive runs on every call.
			m_actived = false;
			m_activedTime = 0;

			OnDeactive();
		}

		public virtual void OnUpdate()
		{
			if (!m_actived) {
				return;
			}

			m_activedTime += CYBEVIK_App.deltaTime;
		}
#endregion

#region ==== implement
		public abstract float getCoolDownTime();
		protected abstract void OnActive();
		protected abstract void OnDeactive();
#endregion
    }
    #endregion
	

	#region class Ability_ActiveCom<T>
	public abstract class Ability_ActiveCom<T> : Ability_Active where T : Data_ActiveAbility
	{
#region ==== data
		protected T m_abilityData;
#endregion


#region ==== actions
		protected Ability_ActiveCom(){}
		
		public override float getCoolDownTime() 
		{
			return m_abilityData.m_coolDownTime.Value;
		}
#endregion


#region ==== implement
		public override void setData(Data_AbilityBase data)
		{
			// Data of any other type leaves m_abilityData null.
			m_abilityData = data as T;
		}

		public override Data_AbilityBase getData()
		{
			return m_abilityData;
		}
#endregion
	}
	#endregion

}//namespace Pro
