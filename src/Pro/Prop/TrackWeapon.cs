/*
 * A weapon that locks onto another vehicle's WeaponOperator while ready and passes that lock to
 * its ammo when fired. changeLockTarget tells the old and new operators of a change, resets the
 * lock timer and updates the aim marker for the focused vehicle's missiles. The lock is cleared
 * when the weapon becomes ready and on recycle. AI fires once a lock has been held for m_thinkTime
 * seconds. Attack completion comes from the TrackAmmo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CYBEVIK;
using CYBEVIK.Data;
using CYBEVIK.App;

using Pro.Masters;
using Pro.Drive;
using Pro.UI;


namespace Pro.Prop {
/**锁定攻击的武器，可以动态跟踪目标
 */
public class TrackWeapon : WeaponSystem {
	
		[NonSerialized]
		[Tooltip("已经锁定的目标")]
		[Header("目标相关")]
	public WeaponOperator m_lockedTarget;
	
		[NonSerialized]
		[Tooltip("锁定目标计时时间")]
	protected float m_lockTick;
	
		[NonSerialized]
		[Tooltip("AI思考时间，这里代表锁定一段时间")]
	protected float m_thinkTime=1;

	public override void setState ( LaunchState state ){ 
		base.setState (state);
		if ( this.m_state == state ) {
			return;
		}
		switch (this.m_state) {
			case LaunchState.ready :
			this.changeLockTarget ( null );
			break;
			
			case LaunchState.fired :

			break;
		}
	}
	
	protected override void OnUpdate (){
		base.OnUpdate ();
		if ( m_state == LaunchState.ready && this.m_lockedTarget != null ) {
			// Lock time grows only while ready with a target, and every target change resets it.
			m_lockTick += CYBEVIK_App.deltaTime;
		}
	}
	
	protected override void OnFired (){
		base.OnFired ();
		this.showAnimberTarget (null);
		// After firing, the aim marker is cleared, the weapon goes to WeaponsMaster.Store and any
		// static shelf is hidden.
		WeaponsMaster.M_Inst.Store ( this );
		if ( m_staticShelf !=null ) {
			m_staticShelf.gameObject.SetActive (false);
		}
	}
	
	protected override void OnRecycle (){
		base.OnRecycle ();
		this.changeLockTarget (null);
	}

	public override bool aiFireRightTime (){
		return m_state == LaunchState.ready &&( this.m_lockedTarget !=null) && m_lockTick >= m_thinkTime;
	}
	
	public void changeLockTarget ( WeaponOperator newTarget) {
		// Re-selecting the same target, null included, keeps the timer and skips notifications.
		if ( newTarget == this.m_lockedTarget) {
			return;
		}
		if ( this.m_lockedTarget != null ) {
			this.m_lockedTarget.onLocked ( this , false);
		}
		if ( newTarget != null) {
			newTarget.onLocked ( this,true);
		}
		
		this.m_lockTick = 0;
		this.m_lockedTarget = newTarget;
		
		this.showAnimberTarget (this.m_lockedTarget);
	}

/**为了方便调试，可以让子类重定向目标，现在默认锁定第一名
 */
	protected virtual void autoLockTarget ( ) {
		WeaponOperator chaseTarget = this.getVehicleFirst();
		this.changeLockTarget ( chaseTarget);
	}

	/**显示自己命令下的赛车这时瞄准的目标
	 * @param opt  现在瞄准的目标赛车
	 */
	protected void showAnimberTarget ( WeaponOperator opt ) {
		// The marker is set only for the UI-focused vehicle and missile type; a null target clears
		// it.
		if ( m_vehicle == UIPages.M_Inst.m_playingUI.m_vehicleFocused && m_weaponType == WeaponType.Missle) {
			Vehicle vc = null;
			if ( opt !=null ) {
				vc = opt.m_vehicle;
			}
			UIPages.M_Inst.m_playingUI.m_aimTarget = vc;
		}
	}
	
	protected override bool isAttackingFinished (){
		// The cast requires the ammo to be a TrackAmmo.
		return this.m_state >= LaunchState.fired && ((TrackAmmo)m_weaponAmmo).isAttackingFinished ();
	}
	
	/**得到第一名
	 */
	protected WeaponOperator getVehicleFirst() {
		List<Vehicle> cars = VehicleMaster.M_Inst.m_orderedVehilces ;
		int index = this.m_vehicle.m_weaponOperator.m_atRankDrving -1;
		// Example: a vehicle ranked 3 gets index 2 and locks cars[0]. The leader, rank 1 and index
		// 0, gets null and so never targets itself.
		if ( index >= 1 && cars.Count > 0) {
			return cars[0].m_weaponOperator;
		}
		return null;
	}
	
	/**得到在自己前面那个
	 */
	protected WeaponOperator getVehicleBefore() {
		List<Vehicle> cars = VehicleMaster.M_Inst.m_orderedVehilces ;
		int index = this.m_vehicle.m_weaponOperator.m_atRankDrving -1;
		// Example: rank 3 gives index 2 and returns cars[1], the vehicle one place ahead.
		if ( index >= 1 && index < cars.Count) {
			return cars[index-1].m_weaponOperator;
		}
		return null;
	}
}
}
