/*
 * Teleport ability. On activation the vehicle becomes invincible and leaves physics, and a
 * PathRunnber moves it along the level path at the configured speed and flight height for distance
 * divided by speed. After that every flag is reverted and the vehicle is given maximum velocity.
 */
using UnityEngine;
using System;

using CYBEVIK.Asset;
using CYBEVIK.Util;
using CYBEVIK.Util.Curcy;
using CYBEVIK.App;

using Pro.Datas;
using Pro.Drive;
using Pro.Level;
using Pro.Masters;

namespace Pro.Prop
{
	#region class Teleport
	public class Teleport : Ability_ActiveCom<TeleportData>
	{
		[System.NonSerialized]
		[Tooltip("是否完成瞬移")]
		protected bool m_teleported;

		[System.NonSerialized]
		[Tooltip("导航器")]
		protected PathRunnber m_runner;

		[System.NonSerialized]
		[Tooltip("移动速度")]
		protected float m_moveSpeed;

		[System.NonSerialized]
		[Tooltip("移动时间")]
		protected float m_moveTime;

		[System.NonSerialized]
		[Tooltip("移动时间计数")]
		protected float m_moveTimeTick;

		#region ==== 
		public override void init(AbilityOperator _operator)
		{
			base.init(_operator);

			GameObject go = CYBEVIK_Resource.loadAsset<GameObject>("props/abilities/obritia_teleport");
			var linker = go.GetComponent<CYBEVIK_AssetLinker>();
			linker.DoInit();
			Material mat = linker.getAsset<Material>("mt_teleport");
			m_runner = new PathRunnber();
		}

		protected override void OnActive()
		{
			m_vehicle.m_invincibleTick.Increase();
			m_moveSpeed = m_abilityData.m_teleportSpeed.Value;
			m_moveTime = 1f;
			if (m_moveSpeed > 0) {
				// Example: a distance of 100 at speed 50 gives 2 s; a non-positive speed keeps the
				// 1 s default.
				m_moveTime = m_abilityData.m_teleportDis.Value / m_moveSpeed;
			}
			m_moveTimeTick = 0;

			Transform trans = m_vehicle.m_transform;
			CYBEVIK_CurvyUtil path = LevelMaster.M_Inst.CurvyPath;
			CYBEVIK_CurvyUtil cross = LevelMaster.M_Inst.CurvyCross;
			float passedDis = m_vehicle.m_pathDis;
			float crossT = m_vehicle.getCrossF(-1f);
			// The runner starts at the vehicle's current path distance and cross position.
			m_runner.init(trans, path, passedDis, crossT);

			m_teleported = false;

			m_vehicle.markInVirtual(true);
			m_vehicle.markIgnorPhysics(true);
			m_vehicle.m_toogle_winds.MarkOn();
		}

		public override void OnUpdate()
		{
			base.OnUpdate();

			if (!m_actived) {
				return;
			}

			m_runner.stepForward(m_moveSpeed, m_abilityData.m_flyH);

			m_moveTimeTick += CYBEVIK_App.deltaTime;
			// The test is strictly greater, so the move ends on the first frame after the move
			// time has passed.
			if (m_moveTimeTick > m_moveTime) {
				Deactive();
			}
		}

		protected override void OnDeactive()
		{
			m_vehicle.m_invincibleTick.Decrease();
			m_vehicle.markInVirtual(false);
			m_vehicle.markIgnorPhysics(false);
			m_vehicle.m_toogle_winds.MarkOff();

			m_vehicle.gotMaxVelocity();
		}
		#endregion
	}
	#endregion
}//namespace
