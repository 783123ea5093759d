/*
 * Shield ability. While active it shows a shield model on the vehicle and holds one invincibility
 * count on it for the configured duration. It also plays a hit animation facing each attack that
 * the vehicle's weapon operator reports.
 */
using UnityEngine;
using System;

using CYBEVIK.Asset;
using CYBEVIK.App;
using CYBEVIK.Math;
using CYBEVIK.Util;

using Pro.Datas;
using Pro.Drive;
using Pro.Level;
using Pro.Masters;

namespace Pro.Prop
{
	#region class Shield
	public class Shield : Ability_ActiveCom<ShieldData>
	{
		[System.NonSerialized]
		[Tooltip("是否完成瞬移")]
		protected bool m_teleported;

		[System.NonSerialized]
		[Tooltip("无敌时间计数")]
		protected float m_invincibleTick;

		[System.NonSerialized]
		[Tooltip("护盾对象")]
		protected GameObject m_shield;

		[System.NonSerialized]
		[Tooltip("护盾受击动画")]
		protected UVAnimator m_animator;

		#region ==== 
		public override void init(AbilityOperator _operator)
		{
			base.init(_operator);
			
			m_shield = CYBEVIK_Resource.LoadGameObject("props/abilities/hd_shield");
			Transform trans = m_shield.transform;
			// Parented under the ability operator with zero local offset and rotation, so it
			// follows the vehicle.
			trans.SetParent(m_vehicle.m_abilityOperator.m_transform);
			trans.localPosition = CYBEVIK_TransformUtil.Vector3_zero;
			trans.localRotation = CYBEVIK_TransformUtil.Quaternion_zero;
			m_shield.SetActive(false);

			m_animator = m_shield.GetComponentInChildren<UVAnimator>(true);
			m_animator.HideAnimation();

			// OnDefend is subscribed once here and checks m_actived itself.
			m_vehicle.m_weaponOperator.OnTryAttack += OnDefend;

			UnityEngine.Debug.LogWarning("---------------init Shield----------------");	
		}

		protected override void OnActive()
		{
			UnityEngine.Debug.LogWarning("---------------OnActive Shield---------------");	

			m_shield.SetActive(true);

			// Each Increase here is paired with the Decrease in OnDeactive.
			m_vehicle.m_invincibleTick.Increase();
			m_invincibleTick = m_abilityData.m_duration.Value;
		}

		public override void OnUpdate()
		{
			base.OnUpdate();
			if (!m_actived) {
				return;
			}
			m_invincibleTick -= CYBEVIK_App.deltaTime;
			// Counts down from the duration; at or below zero the shield turns off.
			if (m_invincibleTick <= 0f)	{
				Deactive();
			}
		}

		protected override void OnDeactive()
		{
			UnityEngine.Debug.LogWarning("---------------OnDeactive Shield----------------");	

			m_vehicle.m_invincibleTick.Decrease();
			m_shield.SetActive(false);
			m_animator.HideAnimation();
		}

		protected void OnDefend(WeaponType weaponType, Vector3 fromPos)
		{
			if (m_actived && m_vehicle != null) {
				Vector3 dir = Vector3.zero;
				// A zero origin uses the up direction. Otherwise InverseTransformDirection turns
				// the origin into the vehicle's local frame, and it is normalized before the hit
				// animation is rotated toward it.
				if (fromPos == Vector3.zero) {
					dir = CYBEVIK_TransformUtil.Vector3_up;
				}
				else {
					dir = m_vehicle.transform.InverseTransformDirection(fromPos).normalized;
				}
				UnityEngine.Debug.LogWarning("---------------OnDefend["+ dir +"]----------------");	

				Quaternion rot = Quaternion.LookRotation(dir);
				m_animator.transform.localRotation = rot;
				m_animator.ShowAnimation();
			}
		}
		#endregion
	}
	#endregion
}//namespace
