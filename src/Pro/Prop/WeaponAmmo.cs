/*
 * Base for weapon ammunition. It binds to the WeaponSystem above it in the hierarchy, counts time
 * since firing and since a hit, and treats the attack as finished on a hit or after m_fireTimeMax
 * seconds. setFire detaches it under WeaponsMaster's fired-ammo node and marks the system not
 * intact. OnRecycle reattaches it and marks the system intact again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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
	public abstract class WeaponAmmo : CYBEVIK_BehaviourBase
	{
		[NonSerialized]
		[Tooltip("武器数据")]
		public CYBEVIK_Data m_data;
		[SerializeField]
		[Tooltip("发射之后的最大停留时间，单位秒，超时之后将主动回收")]
		protected float m_fireTimeMax = 6f;

		[NonSerialized]
		[Tooltip("武器系统")]
		protected WeaponSystem m_weaponSys;
		[NonSerialized]
		[Tooltip("武器系统变换对象")]
		protected Transform m_weaponSysTrans;
		[NonSerialized]
		[Tooltip("当前武器弹药渲染器")]
		protected MeshRenderer m_meshRender;
		[NonSerialized]
		[Tooltip("发射后时间计数")]
		protected float m_firedTime;
		[NonSerialized]
		[Tooltip("是否已经击中目标")]
		protected bool m_hasHitTarget;

		[NonSerialized]
		[Tooltip("攻击后时间计数")]
		protected float m_hitTime;

		protected WeaponAmmo ()
		{
		}

		public virtual void setData (CYBEVIK_Data data)
		{
			m_data = data;
		}

		public virtual CYBEVIK_Data getData ()
		{
			return m_data;
		}

		protected override IEnumerator OnInitSelf ()
		{
			// Only the first step of the base coroutine runs here, synchronously. The ammo then
			// waits until its weapon system is fully initialised.
			base.OnInitSelf ().MoveNext ();
			m_weaponSys = m_transform.GetComponentInParent<WeaponSystem> ();
			m_weaponSysTrans = m_weaponSys.transform;
			m_meshRender = m_transform.GetComponent<MeshRenderer> ();
			AddWaitingInit (m_weaponSys, CYBEVIK_InitState.AllInited);
			yield return null;
		}

		protected override IEnumerator OnInitContacts ()
		{
			base.OnInitContacts ().MoveNext ();
			m_isAllInited = true;
			// resetAmmo returns early until IsAllInited holds, so it is called only after the flag
			// above is set.
			resetAmmo ();
			yield return null;
		}

		protected override void OnUpdate ()
		{
			// Fire time counts only while the system reports fired. Hit time counts from
			// setHitTarget until resetAmmo clears the flag.
			if (m_weaponSys.isFired ()) {
				m_firedTime += CYBEVIK_App.deltaTime;
			}
			if (m_hasHitTarget) {	
				m_hitTime += CYBEVIK_App.deltaTime;
			}
		}

		public virtual bool isAttackingFinished ()
		{
			// Example: with the default 6 s limit, ammo that never hits finishes on the first
			// update after more than 6 s have been counted.
			return m_hasHitTarget || m_firedTime > m_fireTimeMax;
		}

		public virtual void resetAmmo ()
		{
			if (!IsAllInited)
				return;

			m_hasHitTarget = false;
			if (m_meshRender != null)
				m_meshRender.enabled = true;
		}

		public virtual void setFire ()
		{
			m_firedTime = 0.0f;
			m_hitTime = 0.0f;

			m_weaponSys.setIntact (false);
			// Reparenting stops the ammo from following the weapon system's transform after
			// launch.
			m_transform.parent = WeaponsMaster.M_Inst.m_FiredAmmos;
		}

		protected virtual void setHitTarget ()
		{
			m_hasHitTarget = true;
			if (m_meshRender != null)
				m_meshRender.enabled = false;
		}

		public virtual void OnRecycle ()
		{
			// Moving back under the saved weapon-system transform undoes the reparenting done in
			// setFire.
			m_transform.parent = m_weaponSysTrans;
			m_weaponSys.setIntact (true);
		}

	}
}
