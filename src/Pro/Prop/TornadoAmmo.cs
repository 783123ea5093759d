/*
 * Drives the tornado projectile. setData loads the radius, speed loss and recovery time. setFire
 * shows the effects and binds an AttackAssister to the owner vehicle, with hurtEnemy as its
 * callback. While the weapon system reports fired, each update asks the assister to hit opponents
 * within m_attackR, and hurtEnemy spins and lifts every victim that accepts the attack.
 */
using System;
using UnityEngine;
using CYBEVIK;
using CYBEVIK.App;
using CYBEVIK.Math;
using CYBEVIK.Audio;
using CYBEVIK.Data;
using CYBEVIK.Effects;
using CYBEVIK.Struct.Base;

using Pro.Level;
using Pro.Masters;
using Pro.Drive;

namespace Pro.Prop{
	public class TornadoAmmo : NaviPathAmmo
	{
		[SerializeField]
		[Header("攻击计算")]
		[Range(0f, 100f)]
		[Tooltip("攻击半径，将沿途攻击对手赛车")]
		public float m_attackR = 5f;
		[Range(0f, 5000f)]
		[SerializeField]
		[Tooltip("向上弹起力量")]
		protected float m_attackUpForce = 800.0f;
		[Range(0f, 5000f)]
		[SerializeField]
		[Tooltip("水平旋转扭矩")]
		protected float m_attackRotateTorque = 300.0f;
		[Range(0f, 5f)]
		[SerializeField]
		[Tooltip("攻击后的自动恢复时间")]
		protected float m_recoverTime = 1f;
		[Range(0f, 1f)]
		[SerializeField]
		[Tooltip("被攻击后的速度损失")]
		protected float m_lostVelocity = 0.3f;

		[NonSerialized]
		[Tooltip("攻击辅助计算")]
		protected AttackAssister m_attackAssister;
		[NonSerialized]
		[Tooltip("Effects节点")]
		protected Transform m_effects;

		public TornadoAmmo ()
		{
		}

		public override void setData (CYBEVIK_Data data)
		{
			base.setData (data);

			// data must be a TornadoData. The up force and rotate torque are not loaded here, so
			// they keep their serialized values.
			var tdata = data as Datas.TornadoData;

			m_attackR = tdata.m_attackR.Value;
			m_lostVelocity = tdata.m_lostVelocity.Value;
			m_recoverTime = tdata.m_recoverTime.Value;
		}

		public override void resetAmmo ()
		{
			if (!IsAllInited)
				return;
			// The node is looked up on the first reset, which the base class triggers at the end
			// of its own initialisation, so it is ready before setFire shows it.
			if (m_effects == null) {
				m_effects = CYBEVIK_NodeUtil.Find ("Effects", m_transform);
			} 
			m_effects.gameObject.SetActive (false);

			base.resetAmmo ();
		}

		protected override void OnUpdate ()
		{
			base.OnUpdate ();

			if (!m_weaponSys.isFired ())
				return;

			applyAttacking ();
		}

		public override void setFire ()
		{
			base.setFire ();
			m_effects.gameObject.SetActive (true);

			// The assister is created once and then re-initialised on every fire with the current
			// owner and callback.
			if (m_attackAssister == null) {
				m_attackAssister = new AttackAssister ();
			}
			m_attackAssister.init (m_weaponSys.m_vehicle, hurtEnemy);
		}

		protected void applyAttacking ()
		{
			m_attackAssister.attackedEnemy (m_attackR, m_transform);
		}

		protected virtual void hurtEnemy (Vehicle vehicle, Vector3 faceToEnemy)
		{
			if (vehicle == null)
				return;

			var relPos = m_transform.position - vehicle.m_position;

			// tryAttack returns false for an invincible victim, and then nothing below is applied
			// to it.
			if (!vehicle.m_weaponOperator.tryAttack (WeaponType.Tornado, relPos))
				return;

			float upForce = m_attackUpForce;
			// The spin is a negative torque about the up axis. It is handed, together with a zero
			// force, the recovery time and the speed loss, to the victim's external-force
			// handling.
			float rotForce = -m_attackRotateTorque;
			float recoverTime = m_recoverTime;
			float lostVelocity = m_lostVelocity;

			Vector3 torque = CYBEVIK_TransformUtil.Vector3_up * rotForce;
			vehicle.m_weaponOperator.onAttacked (m_weaponSys.m_weaponType);
			vehicle.applyExternRelForce (CYBEVIK_TransformUtil.Vector3_zero, torque, recoverTime, lostVelocity);

			Vector3 force = m_transform.up * (upForce);
			// ForceMode.Acceleration ignores the victim's mass, so every vehicle gets the same
			// upward push along the tornado's own up axis.
			vehicle.m_rigidBody.AddForce (force, ForceMode.Acceleration);

			// The passive-ability check and successUsed are reached only when the owner vehicle
			// has an ability operator.
			if (m_weaponSys.m_vehicle.m_abilityOperator != null) {
				m_weaponSys.m_vehicle.m_abilityOperator.checkPassiveAbilities (AbilityWorkCondition.OnTornadoHit);
				m_weaponSys.successUsed ();
			}

		}

	}
}
