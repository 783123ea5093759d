/*
 * Tracks one attack sweep for one attacker. Each attackedEnemy call checks every vehicle in the
 * master list against a radius around an attack point. It hands each newly caught vehicle that is
 * not invincible to the hurt callback, once per reset. init must run before attackedEnemy, because
 * it sets the callback and array through reset. The attacker itself is skipped unless a
 * non-negative safe time has passed since reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CYBEVIK.App;

using Pro.Masters;
using Pro.Drive;
using Pro.UI;


namespace Pro.Prop {
/**攻击的方法类
 */
public class AttackAssister {
		[NonSerialized]
		[Tooltip("发起攻击者")]
	private Vehicle m_vehicle;//发起攻击者
	
		/// <summary>
		/// Indexed by Vehicle.m_ID, so every ID must be below the vehicle count taken when the
		/// array is first allocated.
		/// </summary>
		[NonSerialized]
		[Tooltip("曾经被攻击过的赛车ID")]
	protected bool[] m_attackedVehicles;//敌人赛车是否被攻击过
		[NonSerialized]
		[Tooltip("伤害方法，敌人赛车、敌人到我的向量")]
	protected Action<Vehicle,Vector3> m_hurtEnemyFunc;//伤害方法，敌人赛车、敌人到我的向量

		[NonSerialized]
		[Tooltip("开始攻击的时间")]
	private float m_startedTime;//开始攻击的时间
		/// <summary>
		/// Example: 2 lets the sweep hit the attacker once just over 2 seconds have passed since
		/// reset; the default -1 keeps the attacker immune.
		/// </summary>
		[NonSerialized]
		[Tooltip("对发起攻击者允许攻击的保留时间，超出时间将允许攻击发起攻击者，负数表示不允许攻击发起者")]
	private float m_safeTime=-1;//对发起攻击者允许攻击的保留时间，超出时间将允许攻击发起攻击者，负数表示不允许攻击发起者
	
	public void init ( Vehicle attacker ,Action<Vehicle,Vector3> hurtEnemyFunc , int safeTime=-1) {
		this.m_vehicle = attacker;
		this.m_hurtEnemyFunc = hurtEnemyFunc;
		this.m_safeTime = safeTime;
		this.reset ();
	}
	
	/**重置
	 */
	public void reset () {
		this.m_startedTime = CYBEVIK_App.realtimeSinceStartup;
		// The array is sized once; later resets only clear it.
		if ( m_attackedVehicles == null ) {
			this.m_attackedVehicles = new bool[VehicleMaster.M_Inst.AllVehicles.Count];
		}
		for ( int i=0;i<this.m_attackedVehicles.Length;i++) {
			m_attackedVehicles[i] = false;
		}
	}
	
	/**检测自己是否已经攻击到敌方
	 * @param	m_attackR			检测的敌方的碰撞半径
	 * @param	attackSource		攻击点
	 */
	public bool attackedEnemy ( float m_attackR,Transform attackSource) {
		List<Vehicle> allvc = VehicleMaster.M_Inst.AllVehicles;
		bool foundEnemy = false;//是否找到敌人
		bool safeNoMe = false;
		float spanTime = CYBEVIK_App.realtimeSinceStartup - this.m_startedTime;
		// The comparison is strict, so at exactly m_safeTime seconds the attacker is still
		// skipped.
		if ( this.m_safeTime >= 0 && spanTime > m_safeTime ) {
			safeNoMe = true;
		}
		foreach ( Vehicle vc in allvc ) {
			if ( !safeNoMe && vc == this.m_vehicle) {
				continue;
			}
			
			// Marked vehicles are skipped, so a target staying inside the radius is hurt only once
			// per reset.
			if ( !m_attackedVehicles[vc.m_ID] && !vc.Invincible) {
				// The vector runs from the attack source to the vehicle and goes to the callback
				// unchanged.
				Vector3 vEnemyToMe = vc.m_position - attackSource.position;
				float distance = vEnemyToMe.magnitude;
				if ( distance < m_attackR ) {
					m_attackedVehicles[vc.m_ID] = true;					
					m_hurtEnemyFunc.Invoke (vc , vEnemyToMe);
					foundEnemy = true;
				}
			}
		}
		// True only when at least one vehicle was newly hit on this call.
		return foundEnemy;
	}
}

}
