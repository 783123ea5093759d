/*
 * Base for vehicle-mounted weapons that, once fired, advance along the level's curvy path from the
 * firing vehicle's path distance. An AttackAssister sweeps a radius around the weapon, calls the
 * subclass's hurtEnemy for each newly caught vehicle and triggers playAttackAudio. OnReady arms
 * the assister and sets the path distance to -1, so the first step starts at the firer's
 * m_pathDis. OnFired fixes the speed at the firer's current speed. Every update while fired
 * advances by speed times frame time and blends the height from m_beginH to m_flyH. The attack
 * ends after m_workTimeSpan of work time.
 */
using System;
using UnityEngine;
using CYBEVIK;
using CYBEVIK.App;
using CYBEVIK.Data;
using CYBEVIK.Math;
using CYBEVIK.Util.Curcy;

using Pro.Masters;
using Pro.Drive;
using Pro.UI;


namespace Pro.Prop {
/**依附于赛车，按照曲线移动的武器
 */
public abstract class NaviPathAssister : ProcessWeaponSystem {
	
		[Tooltip("沿着前进时的移动速度，预设的距离地面高度")]
		[SerializeField]
	protected float m_flyH = 1f;
	
		[NonSerialized]
		[Tooltip("当前沿着路线飞行时的移动速度，单位米/秒，伴随着加减速而变化")]
	protected float m_moveSpeedNow;//当前的移动速度
	
		[SerializeField]
		[Tooltip("沿着前进时的移动速度，单位米/秒")]
		[Header("移动相关")]
	protected float m_moveSpeed=200;//移动速度
	
		[Tooltip("攻击半径，将沿途攻击对手赛车")]
		[SerializeField]
		[Range(0,100)]
	protected float m_attackR = 5f;
		
		[SerializeField]
		[Range(0,1000)]
		[Tooltip("攻击力量")]
	protected float m_attackForce = 15;
	
		[NonSerialized]
		[Tooltip("导引目标当前界面百分比位置")]
		[Range(0,1)]
	protected float m_targetCrossDis;//目标，与当前曲面之间的距离
		
		[NonSerialized]
		[Tooltip("当前位于截面上的位置百分比")]
	protected float m_crossFCurrent;//当前位于截面上的位置百分比
		
		[NonSerialized]
		[Tooltip("当前的相对旋转角度")]
		[Range(-360,360)]
	protected float m_relAngle=0;//当前的相对旋转角度
		
		[NonSerialized]
		[Tooltip("当前所位于的形体单元")]
		[Range(0,1)]
	protected CYBEVIK_VolumeUnit m_volumeUnitAt;//当前所位于的形体单元
	
		[Tooltip("当前位于整个回路上的距离，负值表示尚未初始化")]
		[NonSerialized]
	protected float m_disAtTotalPath= -1;//当前位于整个回路上的距离
	
		[NonSerialized]
		[Tooltip("初始的飞行高度")]
	protected float m_beginH;//初始的飞行高度
	
		[NonSerialized]
		[Tooltip("攻击辅助计算")]
	protected AttackAssister m_attackAssister;

	
	/// <summary>
	/// Subclasses supply the sound for a sweep that hits and the damage dealt to each vehicle.
	/// </summary>
	protected abstract void playAttackAudio ();
	protected abstract void hurtEnemy ( Vehicle car , Vector3 vEnemyToMe );
	
	public override bool aiFireRightTime (){
		// AI fires only while grounded and while isPositiveAdancing holds.
		return m_vehicle.m_atGround && m_vehicle.isPositiveAdancing();
	}
	
	protected override void checkInitWeaponSys () {
		base.checkInitWeaponSys ();
		// Created once and kept across uses; OnReady initializes it again each time.
		if ( this.m_attackAssister == null ) {
			this.m_attackAssister = new AttackAssister ();
		}
	}
	
	protected override bool isAttackingFinished (){
		return this.m_state >= LaunchState.fired && this.m_workTimeTick >= this.m_workTimeSpan;
	}
	
	protected override void OnReady (){
		base.OnReady ();
		// No safe time is passed, so the default -1 keeps the firer from being hit by its own
		// sweep.
		this.m_attackAssister.init (m_vehicle , this.hurtEnemy);
		
		this.m_disAtTotalPath = -1;//当前位于整个回路上的距离
		this.m_volumeUnitAt = null;
	}
	
	protected override void OnFired (){
		base.OnFired ();

		// The speed stays at the firer's speed at the moment of firing and is not changed again
		// here.
		this.m_moveSpeedNow = this.m_vehicle.m_velSize;//初始既定时刻的速度

		Vector3 v2v = this.m_vehicle.m_position - this.m_vehicle.m_atPathPos;//用位置来表现相对值
		// The firer's cross-section fraction, taken from its offset to its own path point.
		m_targetCrossDis = LevelMaster.M_Inst.CurvyCross.getTF (v2v);
	}
	
	protected override void OnUpdate (){
		base.OnUpdate ();
		applyStepForward ();
		applyAttacking ();
	}
	
		/**沿着当前路径进行移动
		* @param distance 引用参数，当前在总路径上的距离
		* @param speed 当前前进时的移动速度
		* @param crossF 当前目标所在的截面的百分比位置
		* @param targetH 预期的高度
		*/
	public void stepForward ( ref float distance , float speed ,float crossF , float targetH ) {
		Transform trans = this.m_vehicle.m_transform;
		CYBEVIK_CurvyUtil ic = LevelMaster.M_Inst.CurvyPath;
		// A negative distance marks the first step, which starts at the firer's current path
		// distance.
		if ( distance < 0 ) {
			distance = m_vehicle.m_pathDis;//参数位置未被初始化
		}
		
		// Example: 200 m/s over a 0.02 s frame adds 4 m of path distance.
		float forWardSpan = speed * CYBEVIK_App.deltaTime;

		distance = distance + forWardSpan;//计算出移动后的距离
		Vector3 vP,vTng , vUp;
		// Interpolates position, tangent and up at this distance and cross fraction.
		// m_volumeUnitAt is carried between frames by ref and cleared in OnReady.
		ic.InterpolateVolume(distance, crossF, ref m_volumeUnitAt , out vP, out vTng, out vUp );
		
		trans.position =  vP + vUp * targetH;
		
		Quaternion rote1 = CYBEVIK_Math.LookRotation ( vTng , vUp );
		Quaternion rote2 = Quaternion.AngleAxis (this.m_relAngle , vUp );
		// Faces along the tangent with the path's up, then turns m_relAngle degrees about that up.
		trans.rotation = rote2 * rote1;
	}
	
	protected void applyStepForward () {
		if ( this.m_state != LaunchState.fired ) {
			return;
		}
		
		// Same two-second blend on work time: at 0.5 s, t2 is 0.25, so the height is three
		// quarters m_beginH and one quarter m_flyH.
		float t2 = Mathf.Clamp ( m_workTimeTick , 0f , 2.0f ) * 0.5f;
		float tH = m_beginH * (1f-t2) + m_flyH *t2;
		
		this.stepForward ( ref m_disAtTotalPath , this.m_moveSpeedNow , this.m_crossFCurrent , tH );
	}
	
	protected void applyAttacking () {
		if ( this.m_state != LaunchState.fired ) {
			return;
		}
		
		// Audio plays once per call that newly hits at least one vehicle, not once per vehicle.
		if ( m_attackAssister.attackedEnemy ( m_attackR , this.m_transform)) {
			playAttackAudio ();
		}
	}
}

}
