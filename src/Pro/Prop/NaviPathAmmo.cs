/*
 * Base for projectiles that follow the track through a Navigator once the weapon system reports
 * fired. Each update steers the ammo toward the navigator's target point. Its height blends from
 * the start height to m_flyH over two seconds, and its speed can ease up from the carrier's speed.
 * OnInitSelf fetches the navigator and audio sources, which resetAmmo needs. setFire turns launch
 * audio on; reset and recycle turn it off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CYBEVIK;
using CYBEVIK.App;
using CYBEVIK.Data;
using CYBEVIK.Util.Curcy;

using Pro.Masters;
using Pro.Drive;
using Pro.UI;


namespace Pro.Prop {
/**依附在载体上，按照曲线方式做出的移动导弹
 */
public abstract class NaviPathAmmo : WeaponAmmo {
		[Tooltip("沿着前进时，预设的距离地面高度")]
		[SerializeField]
	protected float m_flyH;//飞行的高度
		
		[Tooltip("是否从发射器速度平滑过渡")]
		[SerializeField]
	protected bool m_smoothSpeed;//变速是否平滑过渡
		
		[NonSerialized]
		[Tooltip("沿着路线飞行时，初始的距离地面高度")]
	protected float m_beginH;//初始的飞行高度
		
		[NonSerialized]
		[Tooltip("导航器")]
	protected Navigator m_navigator;//导航器
		
		[NonSerialized]
		[Tooltip("发射声音")]
	protected AudioSource[] m_audios;
		
		[SerializeField]
		[Tooltip("沿着前进时的移动速度，单位米/秒")]
		[Header("移动相关")]
	protected float m_moveSpeed= 150;//移动速度
		[SerializeField]
		[Tooltip("沿着前进时，每秒最大允许转向角度")]
	protected float m_rotateSpeed=180;//转动速度
		
		[NonSerialized]
		[Tooltip("发射时附加载体运动速度")]
	protected float m_startVelocity = -1;//发射时附加载体运动速度
		
	protected override IEnumerator OnInitSelf (){
		
		// Only the first step of the base initializer is advanced here.
		base.OnInitSelf ().MoveNext ();
		
		m_navigator = m_transform.GetComponent<Navigator> ();
		m_audios = m_transform.GetComponentsInChildren<AudioSource> ();
		AudioMaster.Inst.registerAudioSource (m_audios);
		
		yield return null;
	}
	
	public override void resetAmmo (){
		// Before initialization m_navigator and m_audios are not yet fetched, so nothing is reset.
		if ( !this.IsAllInited ) {
			return;
		}
		
		base.resetAmmo ();
		m_navigator.resetNavigator ();
		setAudio (false);
		
		this.m_startVelocity = -1;
	}
	
	public override void setFire (){
		base.setFire ();
		setAudio ( true );
	}

	protected override void OnUpdate (){
		base.OnUpdate ();
		if ( !this.m_weaponSys.isFired () ) {
			return;
		}
		applyStepForward ();
	}
	
	protected virtual void applyStepForward () {
		m_navigator.navigate (this.m_transform.position, ref m_beginH);
		m_navigator.navigate (this.m_transform.position, ref m_beginH);

		float moveSpeed;
		// Example: 1 s after firing t2 is 0.5, so start height 4 and m_flyH 2 give a target height
		// of 3. From 2 s on, the height is m_flyH.
		float t2 = Mathf.Clamp ( m_firedTime , 0f , 2.0f ) * 0.5f;
		float tH = m_beginH * (1f-t2) + m_flyH *t2;
		
		if ( m_smoothSpeed ) {
			t2 = Mathf.Clamp (m_firedTime,0f,1f);
			// The 20th power keeps nearly the carrier's speed until close to 1 s. At 0.9 s the
			// weight is about 0.12; at 1 s the speed is fully m_moveSpeed.
			t2 = Mathf.Pow ( t2 , 20 ) ;
			// The carrier speed is sampled once, on the first step after firing; resetAmmo sets -1
			// again for the next use.
			if (m_startVelocity < 0) {
				m_startVelocity = m_weaponSys.m_vehicle.m_velSize;
			}
			moveSpeed = m_startVelocity * (1f-t2) + m_moveSpeed * t2;
		}else{
			moveSpeed = m_moveSpeed;
		}
		
		NaviTarget nt = m_navigator.m_naviTarget;
		
		m_navigator.approchTargetRotation ( this.m_transform , nt.m_forward , nt.m_upward , m_rotateSpeed);
		m_navigator.approchTargetPosition ( this.m_transform , nt.m_position + nt.m_upward * tH , moveSpeed ,false , false);
		// The path progress is updated from the position reached after this frame's move.
		m_navigator.updatePath (this.m_transform.position);	
	}
	
	public override bool isAttackingFinished (){
		// Finishes after m_fireTimeMax seconds of flight or on a hit, whichever comes first.
		return this.m_firedTime > m_fireTimeMax || this.m_hasHitTarget;
	}
		
	protected void setAudio ( bool onOrOff ) {
		foreach ( AudioSource au in this.m_audios ) {
			au.enabled = onOrOff;
		}
	}
	
	public override void OnRecycle (){
		base.OnRecycle ();
		setAudio ( false );
	}
}
}
