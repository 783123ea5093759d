/*
 * A homing missile with four phases after firing. It follows the track toward the target locked by
 * its TrackWeapon until close, then sprints straight at it. If m_hoverTime is set it hovers for
 * that long, then descends before registering the hit. setFire copies the lock from the weapon
 * system, so the owner must be a TrackWeapon with a lock taken before firing. m_distanceToTarget
 * holds the path distance while approaching and the value returned by approchTargetPosition while
 * sprinting; it drives each phase change.
 */
using System;
using UnityEngine;
using CYBEVIK;
using CYBEVIK.App;
using CYBEVIK.Data;
using CYBEVIK.Util.Curcy;

using Pro.Masters;
using Pro.Drive;
using Pro.UI;


namespace Pro.Prop {
/**高速跟踪的导弹
 */
public class TrackAmmo : NaviPathAmmo {
		[SerializeField]
		[Tooltip("悬停高度")]
	protected float m_hoverHeight;
		[Tooltip("悬停后下降速度")]
		[SerializeField]
	protected float m_hoverDropVel=4f;
		
	
		[Tooltip("是否具有悬停状态，如果有的话，则需要悬停时间")]
		[SerializeField]
	protected float m_hoverTime;
	
		[NonSerialized]
		[Tooltip("悬停时间计数")]
	protected float m_hoverTimeTick;
		[NonSerialized]
		[Tooltip("悬停距离计数")]
	protected float m_hoverHeightNow;
		
		[Tooltip("与跟踪目标之间认为已经足够接近的距离")]
		[Header("跟踪相关")]
		[SerializeField]
	protected float m_distanceClose=60;
	
		[NonSerialized]
		[Tooltip("与跟踪目标之间的距离，负数表示目标在后方")]
	public float m_distanceToTarget = float.MaxValue;
		[NonSerialized]
		[Tooltip("是否已经离攻击目标足够接近")]
	protected bool m_closeEnough;
		[NonSerialized]
		[Tooltip("当前的跟踪状态")]
	public TrackState m_trackState;
	
		[NonSerialized]
		[Tooltip("冲刺之前的位置")]
	public Vector3 m_posBeforeExp;
		
		[NonSerialized]
		[Tooltip("攻击目标")]
	protected WeaponOperator m_attackTarget;
	
	public override void resetAmmo (){
		if ( !this.IsAllInited ) {
			return;
		}
		// MaxValue stops a distance left from the last use from starting a sprint when no target
		// updates it.
		this.m_distanceToTarget = float.MaxValue;
		base.resetAmmo ();
	}
	
	public override void setFire (){
		base.setFire ();
		// The cast fails unless the owning weapon system is a TrackWeapon.
		TrackWeapon tw = (TrackWeapon)this.m_weaponSys;
		this.m_attackTarget = tw.m_lockedTarget;
		this.setTrackState (TrackState.approch);
		m_hoverTimeTick = 0;
		// Each launch starts its descent from the configured hover height.
		this.m_hoverHeightNow = m_hoverHeight;
	}
	
	protected override void applyStepForward () {
		// Once a hit is registered, the missile stops moving.
		if ( !this.m_hasHitTarget ) {
			switch (this.m_trackState) {
				
			case TrackState.approch :
				this.approachTarget ();
				break;
			case TrackState.sprint :
				this.SprintToTarget ( this.m_hoverHeightNow);
				// Within 0.5 of the aim point the missile hovers if a hover time is set; otherwise
				// it hits at once.
				if ( this.m_distanceToTarget < 0.5f ) {
					if ( m_hoverTime > 0 ) {
						this.setTrackState (TrackState.hover);
					}else{
						this.setHitTarget ();
					}
				}
				break;
				
			case TrackState.hover :	
				this.SprintToTarget ( this.m_hoverHeightNow);
				this.m_hoverTimeTick += CYBEVIK_App.deltaTime;
				// Example: m_hoverTime 1 switches to hit on the first frame the tick passes 1 s.
				if ( m_hoverTimeTick > this.m_hoverTime ) {
					m_hoverTimeTick = 0;
					this.setTrackState ( TrackState.hit);
				}
				break;
			case TrackState.hit:
				// Example: m_hoverHeight 2 at m_hoverDropVel 4 lowers the aim point onto the
				// target in about 0.5 s, then hits.
				this.m_hoverHeightNow -= m_hoverDropVel * CYBEVIK_App.deltaTime;
				this.SprintToTarget ( this.m_hoverHeightNow);
				if ( this.m_hoverHeightNow < 0.001f) {
					this.setHitTarget ();
				}
				break;
			}
		}
	}
	
	protected virtual void setTrackState ( TrackState state ) {
		this.m_trackState = state;
	}
	
	protected virtual void approachTarget() {
		base.applyStepForward ();
		if ( this.m_attackTarget != null ) {
			// Updated only with a target; without one, the distance keeps its last value.
			this.m_distanceToTarget = LevelMaster.M_Inst.CurvyPath.getDis2Target ( m_navigator.m_pathDis , this.m_attackTarget.m_vehicle.m_pathDis);
		}
		
		// A sprint cannot start within the first second after firing, even if the target is
		// already close.
		if ( m_firedTime > 1 && this.m_distanceToTarget <= m_distanceClose ) {
			this.setTrackState (TrackState.sprint);
		}
	}

	protected virtual void SprintToTarget ( float vOffset ) {
		if ( this.m_attackTarget != null ) {
			Vehicle atV = this.m_attackTarget.m_vehicle;
			Vector3 target = atV.m_position;
			if ( vOffset != 0 ) {
				// Raises the aim point by vOffset along the target's gravity up.
				target += vOffset * atV.m_gravityUp;
			}
			m_navigator.approchTargetRotation ( this.m_transform , atV.m_forwardDir , atV.m_gravityUp , m_rotateSpeed);
			m_posBeforeExp = this.m_transform.position;
			// Sprinting moves at 1.5 times m_moveSpeed, so 150 becomes 225. Without a target
			// nothing moves and the distance is not updated.
			this.m_distanceToTarget = m_navigator.approchTargetPosition ( this.m_transform , target , m_moveSpeed*1.5f ,false , false);
		}
	}
	
	protected virtual void SprintToTarget () {
		this.SprintToTarget ( 0);
	}
	
	//追踪状态
	public enum TrackState {
		approch,sprint,hover,hit
	}
}
}
