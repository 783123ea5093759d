/*
 * Runs a timed boost weapon. When fired, it starts the vehicle motor's rush for m_workTimeSpan,
 * shows the exhaust effects at run size and moves the spout to the vehicle's tail flame. On
 * recycle it hides the effects, shrinks the spout and puts it back where it was. m_effects,
 * m_spout and m_spoutCenter are only assigned in checkInitWeaponSys, so that must run before
 * OnReady and the fire and recycle hooks use them. The AI fires only when it is grounded, moving
 * forward, not already rushing and on a long-straight path segment.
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

using CYBEVIK.Util.Curcy;

namespace Pro.Prop
{
	public class Rush : ProcessWeaponSystem
	{
		[NonSerialized]
		[Tooltip("喷口中心单元")]
		protected Transform m_spoutCenter;
		[NonSerialized]
		[Tooltip("喷口单元")]
		protected Transform m_spout;
		[NonSerialized]
		[Tooltip("特效单元")]
		protected Transform m_effects;

		[NonSerialized]
		[Tooltip("漂移时尾焰外焰效果控制")]
		protected CYBEVIK_ParticleSystemMultiplier[] m_rushTrail;
		[NonSerialized]
		[Tooltip("漂移时尾焰外焰普通颜色")]
		protected Color m_commonColor = CYBEVIK_Math.MakeColor(0x1A4DE1FFu);
		[NonSerialized]
		[Tooltip("漂移时尾焰外焰特殊颜色")]
		protected Color m_commonSpecial = CYBEVIK_Math.MakeColor(0x00FF21FFu);

		[Tooltip("待机时喷口大小")]
		[SerializeField]
		protected float m_size_idle = 0.6f;
		[SerializeField]
		[Tooltip("运行时喷口大小")]
		protected float m_size_run = 1f;
		[NonSerialized]
		[Tooltip("待机时局部坐标")]
		protected Vector3 m_localPos_idle;

		public Rush ()
		{
		}

		public override void setData (CYBEVIK_Data data)
		{
			base.setData (data);

			// data must be a SuperRushData, because any other type makes the as-cast null and the
			// next line then throws.
			var myData = data as Datas.SuperRushData;
			m_timeSpan = myData.m_timeSpan.Value;

		}

		protected override void OnReady ()
		{
			base.OnReady ();

			string lname = "FL";
			string cname = "FC";
			string rname = "FR";
			string trailname = "/Outer";

			// The left, centre and right trail multipliers, each found under an Outer child of
			// Effects, are looked up only once. Later calls reuse them but still reapply the
			// colour below, because m_workTimeRedefined can differ between uses.
			if (m_rushTrail == null) {
				m_rushTrail = new CYBEVIK_ParticleSystemMultiplier[3];
				m_rushTrail [0] = CYBEVIK_NodeUtil.MatchComponent<CYBEVIK_ParticleSystemMultiplier> (lname + trailname, m_effects);
				m_rushTrail [1] = CYBEVIK_NodeUtil.MatchComponent<CYBEVIK_ParticleSystemMultiplier> (cname + trailname, m_effects);
				m_rushTrail [2] = CYBEVIK_NodeUtil.MatchComponent<CYBEVIK_ParticleSystemMultiplier> (rname + trailname, m_effects);
			}
			Color rushcolor = m_workTimeRedefined ? m_commonSpecial : m_commonColor;
			foreach (var trail in m_rushTrail) {
				trail.checkInit ();
				trail.setStartColor (rushcolor);
			}
			// The centre spout and inner flame are shown only on a player vehicle. The side trails
			// also need Optimize_Level below 2.
			bool isMyVehicle = !m_vehicle.m_isAI;
			CYBEVIK_NodeUtil.FindAndSetActive (m_effects, isMyVehicle, cname + "/Spout");
			CYBEVIK_NodeUtil.FindAndSetActive (m_effects, isMyVehicle, cname + "/Inner");

			isMyVehicle = !m_vehicle.m_isAI && (int)CYBEVIK_App.Optimize_Level < 2;
			CYBEVIK_NodeUtil.FindAndSetActive (m_effects, isMyVehicle, lname);
			CYBEVIK_NodeUtil.FindAndSetActive (m_effects, isMyVehicle, rname);
		}

		public override bool aiFireRightTime ()
		{
			if (m_vehicle == null || !m_vehicle.m_atGround || !m_vehicle.isPositiveAdancing ())
				return false;

			// This compares by enum order, so Rushing and every later drive state block a second
			// boost.
			if (m_vehicle.m_motor.getDriveState () >= Motor.DriveState.Rushing)
				return false;

			CYBEVIK_CurvyUtil curvyPath = LevelMaster.M_Inst.CurvyPath;
			var curvyParam = curvyPath.getPathConfig (m_vehicle.m_atSegID);
			bool isPlanRoad = curvyParam.m_longStraight;

			return isPlanRoad;
		}

		protected override void checkInitWeaponSys ()
		{
			base.checkInitWeaponSys ();

			m_spoutCenter = CYBEVIK_NodeUtil.Find ("SpoutCenter", m_ammo);
			m_spout = CYBEVIK_NodeUtil.Find ("Spout", m_spoutCenter);
			m_effects = CYBEVIK_NodeUtil.Find ("Effects", m_spoutCenter);
			m_effects.gameObject.SetActive (false);
		}

		protected override bool isAttackingFinished ()
		{
			// The attack ends after firing as soon as either the motor drops out of Rushing or the
			// work tick reaches the span, whichever comes first.
			return (m_state >= LaunchState.fired) && (
				(m_vehicle.m_motor.getDriveState () != Motor.DriveState.Rushing) || (m_workTimeTick >= m_workTimeSpan));
		}

		protected override void OnFired ()
		{
			base.OnFired ();

			m_vehicle.m_motor.startRush (m_workTimeSpan);
			m_effects.gameObject.SetActive (true);
			m_spout.localScale = CYBEVIK_TransformUtil.Vector3_one * m_size_run;
			//喷火口移动到后方
			m_localPos_idle = m_spoutCenter.localPosition;
			// Example: a tail flame at local (0, 0.5, -2) with the weapon operator at (0, 1, 0)
			// places the spout centre at (0, -0.5, -2).
			m_spoutCenter.localPosition = m_vehicle.m_trans_TailFlame.localPosition - m_vehicle.m_weaponOperator.m_transform.localPosition;
			successUsed ();
		}

		protected override void OnRecycle ()
		{
			base.OnRecycle ();

			m_effects.gameObject.SetActive (false);
			m_spout.localScale = CYBEVIK_TransformUtil.Vector3_one * m_size_idle;
			m_spoutCenter.localPosition = m_localPos_idle;
		}

	}
}
