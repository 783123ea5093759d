/*
 * A pickup that bobs and spins in place until fired, then spins faster and rises. Firing credits a
 * human player with one diamond and plays a UI sound. m_movePosition mirrors the ammo's local
 * position: its y is captured as the rest height at init and written back to the ammo every
 * update. The attack counts as finished once fired and raised m_raiseHeight above the rest height.
 */
using System;
using UnityEngine;
using CYBEVIK;
using CYBEVIK.App;
using CYBEVIK.Util;
using CYBEVIK.Math;
using CYBEVIK.Anim;
using CYBEVIK.Data;
using CYBEVIK.Util.Curcy;

using Pro.Masters;
using Pro.Drive;
using Pro.UI;
using Pro.Level;

namespace Pro.Prop {
	/**道具钻
	 */
public class Diamond : WeaponSystem {
		[NonSerialized]
		[Tooltip("当前移动位置")]
	protected Vector3 m_movePosition;
		[NonSerialized]
		[Tooltip("初始的高度")]
	protected float m_heightBegin;
	
		[NonSerialized]
		[Tooltip("当前旋转角度")]
	protected float m_rotateAngleNow;
		[SerializeField]
		[Tooltip("上升最大高度")]
	protected float m_raiseHeight=2f;
		[Tooltip("上升速度")]
		[SerializeField]
	protected float m_raiseVel=10f;
		[Tooltip("上升时旋转速度，单位：度/秒")]
		[SerializeField]
	protected float m_raiseFloatVel=360f*10;
		
		[Tooltip("悬浮时上升最大高度")]
		[SerializeField]
	protected float m_floatHeight=0.1f;
		[Tooltip("悬浮时上升速度")]
		[SerializeField]
	protected float m_floatVel=0.4f;
		[SerializeField]
		[Tooltip("悬浮时旋转速度，单位：度/秒")]
	protected float m_floatRotateVel=360;
		
		[NonSerialized]
		[Tooltip("当前浮动方向")]
	protected float m_floatDir=-1f;
	
	protected override void checkInitWeaponSys (){
		base.checkInitWeaponSys ();
		this.m_movePosition = m_ammo.localPosition;
		this.m_heightBegin = m_movePosition.y;
	}
	public override void setData (CYBEVIK_Data data){
		base.setData (data);
	}
		
	protected override void OnReady (){
		base.OnReady ();
	
		// y is restored to the rest height only after this write, so the reset height reaches the
		// ammo on the next OnUpdate.
		this.m_ammo.localPosition = this.m_movePosition;
		this.m_movePosition.y = m_heightBegin;

		this.m_rotateAngleNow = 0;
		// Each use starts bobbing downward.
		this.m_floatDir = -1f;
	}
	
	/// <summary>
	/// AI may use this item at any moment.
	/// </summary>
	public override bool aiFireRightTime (){
		return true;
	}
	
	protected override bool isAttackingFinished (){
		// Example: m_raiseHeight 2 at m_raiseVel 10 finishes about 0.2 seconds after firing.
		return this.m_state >= LaunchState.fired && this.m_movePosition.y >= m_heightBegin + m_raiseHeight;
	}
	
	protected override void OnFired (){
		base.OnFired ();
		// Credit and sound apply only to non-AI vehicles; successUsed runs for every vehicle.
		if ( !m_vehicle.m_isAI ) {
			LevelResult.Inst.addDiamond_Pick (1);
			AudioMaster.Inst.playUIAudio (AudioMaster.M_Inst.diamondClip, 1);
		}

		this.successUsed ();
	}
	
	protected override void OnUpdate (){
		base.OnUpdate ();
		if ( this.m_state < LaunchState.fired ) {
			this.m_rotateAngleNow += CYBEVIK_App.deltaTime * this.m_floatRotateVel;
			this.setBodyRoateY (this.m_rotateAngleNow);
			// y moves at m_floatVel in m_floatDir, and the direction flips at plus or minus
			// m_floatHeight around the rest height. Example: 0.1 at 0.4 per second makes each 0.2
			// swing last 0.5 s.
			this.m_movePosition.y += CYBEVIK_App.deltaTime * this.m_floatVel* m_floatDir;
			if ( this.m_movePosition.y >= m_heightBegin + m_floatHeight ) {
				m_floatDir = -1;
			}else if ( this.m_movePosition.y <= m_heightBegin - m_floatHeight ) {
				m_floatDir = 1;
			}
			this.m_ammo.localPosition = this.m_movePosition;
		}else if ( m_state == LaunchState.fired ) {
			// After firing there is no height cap here; the height check in isAttackingFinished
			// marks the end of the rise.
			this.m_rotateAngleNow += CYBEVIK_App.deltaTime * this.m_raiseFloatVel;
			this.setBodyRoateY (this.m_rotateAngleNow);
			this.m_movePosition.y += CYBEVIK_App.deltaTime * this.m_raiseVel;
			this.m_ammo.localPosition = this.m_movePosition;
		}
	}

	protected override void OnRecycle (){
		base.OnRecycle ();
	}

	/// <summary>
	/// Sets an absolute local rotation about the up axis, so callers pass the accumulated angle,
	/// not a per-frame step.
	/// </summary>
	protected void setBodyRoateY ( float angle ) {
		Quaternion rote = Quaternion.AngleAxis ( angle , CYBEVIK_TransformUtil.Vector3_up );
		this.m_ammo.localRotation = rote;
	}
}
}
