/*
 * Manages one vehicle's weapons. ReceiveWeapon accepts a pickup. A player's weapon waits in the
 * next slot until the UI icon stops rolling, while an AI's weapon goes straight to the pending
 * type. Each frame, UpdateCmd lets the AI trigger fire, and UpdateWeapon moves a weapon from
 * settled to running to cleared, then mounts a WeaponSystem from WeaponsMaster for any pending
 * type. The class also tracks missiles locked onto the vehicle, rank, attack frames, coins and
 * per-type boosts, and reports passive-ability conditions along the way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CYBEVIK;
using CYBEVIK.Math;
using CYBEVIK.Audio;
using CYBEVIK.Data;
using CYBEVIK.Struct.Base;
using Pro.UI;
using Pro.Datas;
using Pro.Level;
using Pro.Masters;
using Pro.Drive;

namespace Pro.Prop
{
	public class WeaponOperator : CYBEVIK_BehaviourBase
	{
		[NonSerialized]
		[Tooltip("当前安装好的尚未发射的武器道具")]
		[Header("武器操作相关")]
		protected WeaponSystem m_settledWeapon;
		[NonSerialized]
		[Tooltip("当前正在运作的武器道具")]
		protected WeaponSystem m_runningWeapon;
		[NonSerialized]
		[Tooltip("改变武器的有效作用时间，负数代表不改变")]
		protected float m_weaponWorkTime = -1f;

		[NonSerialized]
		[Tooltip("当前武器道具类型")]
		protected WeaponType m_weaponType;
		[NonSerialized]
		[Tooltip("当前武器道具来源")]
		protected WeaponSource m_weaponSrc;

		/// <summary>
		/// Player-only staging slot, promoted to m_weaponType once the icon animation stops
		/// rolling.
		/// </summary>
		[NonSerialized]
		[Tooltip("下一个武器道具类型")]
		protected WeaponType m_nextWeaponType;
		[NonSerialized]
		[Tooltip("下一个武器道具来源")]
		protected WeaponSource m_nextWeaponSrc;

		[NonSerialized]
		[Tooltip("当前赛车")]
		public Vehicle m_vehicle;
		[NonSerialized]
		[Tooltip("当前赛车的道具攻击命令")]
		public UserCommand m_propCMD;

		[NonSerialized]
		[Tooltip("当前赛车所在的当前列表名次,从1开始，只包含尚未结束的对手")]
		[Header("车手和攻防状态")]
		public int m_atRankDrving = 1;
		[NonSerialized]
		[Tooltip("当前赛车所在的全局名次,包括已经结束的对手，从1开始")]
		public int m_atRank = 1;

		[NonSerialized]
		[Tooltip("敌方武器威胁对象列表")]
		public List<TrackWeapon> m_dangers = new List<TrackWeapon> ();
		[NonSerialized]
		[Tooltip("被锁定计数")]
		private int m_beLockedTime = 0;
		[NonSerialized]
		[Tooltip("被飞行虫攻击的次数")]
		public int m_attackedTimeByFlyBug = 0;
		[NonSerialized]
		[Tooltip("当前是否受到攻击")]
		public bool m_attacked = false;
		[NonSerialized]
		[Tooltip("当前是否受到攻击时的帧数")]
		private int m_attackedFrame = 0;
		[NonSerialized]
		[Tooltip("尝试进行攻击事件")]
		public System.Action<WeaponType, Vector3> OnTryAttack;

		public Action<int,int>	OnRankChanged;

		[NonSerialized]
		[Tooltip("所有类型武器的加强值")]
		private float[] m_weaponsAdvanced = new float[30];

		/// <summary>
		/// Both objects are reused: setValue overwrites them before each passive-ability check.
		/// </summary>
		private CP_Weapon m_cp_own = new CP_Weapon();
		private CP_Weapon m_cp_use = new CP_Weapon();

		public WeaponOperator ()
		{
		}

		protected void OnReset ()
		{
		}

		protected override void OnPreInit ()
		{
			base.OnPreInit ();

			m_vehicle = m_transform.GetComponentInParent<Vehicle> ();
		}

		protected override IEnumerator OnInitSelf ()
		{
			base.OnInitSelf ();
			m_vehicle.OnResetPosition += OnReset;
			// Initialisation waits for both the vehicle and DataRoot to be fully initialised.
			AddWaitingInit (m_vehicle, CYBEVIK_InitState.AllInited);

			AddWaitingInit (DataRoot.Inst, CYBEVIK_InitState.AllInited);
			if (!m_vehicle.m_isAI) {
				m_propCMD = new UserCommand ("Submit");
			} else {
				m_propCMD = new UserCommand (0.5f);
			}
			yield return null;
		}

		protected override void OnUpdate ()
		{
			// The command update runs before UpdateWeapon, so a fire triggered this frame is seen
			// as fired on a later update.
			UpdateCmd ();
			UpdateWeapon ();
			if (m_attacked && m_attackedFrame != Time.frameCount) {
				m_attacked = false;
			}
		}

		/// <summary>
		/// Returns false and changes nothing when couldReceiveWeapon refuses. Otherwise it stages
		/// the weapon and reports OnGotPropBox.
		/// </summary>
		public bool ReceiveWeapon (WeaponType weaponType, WeaponSource weaponSource, float workTime = -1)
		{
			if (!couldReceiveWeapon ()) {
				return false;
			}

			SetNextWeapon (weaponType, weaponSource, workTime);
			if (m_vehicle.m_abilityOperator != null) {
				m_vehicle.m_abilityOperator.checkPassiveAbilities (AbilityWorkCondition.OnGotPropBox);
			}
			return true;
		}

		public bool couldReceiveWeapon ()
		{
			// 如果接受武器已经上锁，不能接受
			if (ReceivingLocked) {
				return false;
			}

			//发射中，稍等
			if (m_settledWeapon != null && !m_settledWeapon.isFired ()) {
				return false;
			}

			//待装填、已装填状态
			if (m_weaponType != WeaponType.Empty || m_nextWeaponType != WeaponType.Empty) {
				return false;
			}
			return true;
		}

		public bool ReceivingLocked {
			get;
			set;
		}

		protected void SetNextWeapon (WeaponType weaponType, WeaponSource weaponSource, float workTime = -1)
		{
			// workTime is stored only on the player branch. On the AI branch OnGotWeapon runs at
			// once, because there is no icon to wait for.
			if (!m_vehicle.m_isAI) {
				//更换UI动画
				m_nextWeaponType = weaponType;
				m_nextWeaponSrc = weaponSource;
				m_weaponWorkTime = workTime;
				UIPages.M_Inst.m_playingUI.setWeaponIcon (weaponType, weaponSource);
			} else {
				//直接赋值AI的
				m_weaponType = weaponType;
				m_weaponSrc = weaponSource;
				OnGotWeapon (m_weaponType, weaponSource);
			}
		}

		protected void OnGotWeapon (WeaponType weaponType, WeaponSource weaponSource)
		{
			// 持有道具的起始点 
			if (m_vehicle.m_abilityOperator != null) {
				m_cp_own.setValue(weaponType,weaponSource,ConditionState.GetIn);
				m_vehicle.m_abilityOperator.checkPassiveAbilities (AbilityWorkCondition.OnOwnWeapon,m_cp_own);
			}
		}

		protected void OnUsedWeapon (WeaponType weaponType)
		{
		}

		public void OnWeaponFired (WeaponType weaponType, WeaponSource weaponSource)
		{
			// The ability events are paired: the own condition gets GetOut and the use condition
			// gets GetIn. OnWeaponWorkEnd later closes the use condition with GetOut.
			m_propCMD.process ();
			if (m_vehicle.isFoucedByCamera ()) {
				// The icon is cleared only on the camera-focused vehicle, and only if no other
				// weapon type is pending.
				if (m_weaponType == WeaponType.Empty) {
					UIPages.M_Inst.m_playingUI.setWeaponIcon (WeaponType.Empty, WeaponSource.PropBox);
				}
			}

			//拥有装备对象
			if (m_vehicle.m_abilityOperator != null) {
				m_cp_own.setValue(weaponType,weaponSource,ConditionState.GetOut);
				m_vehicle.m_abilityOperator.checkPassiveAbilities (AbilityWorkCondition.OnOwnWeapon,m_cp_own);

				//使用装备对象
				m_cp_use.setValue(weaponType,weaponSource,ConditionState.GetIn);
				m_vehicle.m_abilityOperator.checkPassiveAbilities (AbilityWorkCondition.OnUsingWeapon,m_cp_use);
			}
			// 使用道具的起始点
		}

		public void OnWeaponWorkEnd (WeaponType weaponType, WeaponSource weaponSource)
		{
			// 使用道具的结束点
			if (m_vehicle.m_abilityOperator != null) {
				m_cp_use.setValue(weaponType,weaponSource,ConditionState.GetOut);
				m_vehicle.m_abilityOperator.checkPassiveAbilities (AbilityWorkCondition.OnUsingWeapon,m_cp_use);
			}
		}

		protected void UpdateCmd ()
		{
			// Commands are processed only while a mounted weapon is waiting to fire. For the AI,
			// its own aiFireRightTime decides when to trigger.
			if (m_vehicle == null) {
				return;
			}
			if (m_settledWeapon == null) {
				return;
			}
			if (m_settledWeapon.isFired ()) {
				return;
			}
			m_propCMD.Update ();
			if (m_vehicle.m_isAI && m_settledWeapon.aiFireRightTime ()) {
				m_propCMD.trigger ();
			}
		}

		protected void UpdateWeapon ()
		{
			// Transitions run in a fixed order: a fired weapon becomes the running one, a recycled
			// running weapon is dropped, a staged weapon is promoted, and then a new weapon is
			// mounted.
			if ((m_settledWeapon != null) && (m_settledWeapon.isFired ())) {
				m_runningWeapon = m_settledWeapon;
				m_settledWeapon = null;
			}

			if ((m_runningWeapon != null) && (m_runningWeapon.isRecycled ())) {
				m_runningWeapon = null;
			}

			if (m_weaponType == WeaponType.Empty && m_nextWeaponType != WeaponType.Empty) {
				// The promotion is held back while the UI icon is still rolling.
				if (!UIPages.M_Inst.m_playingUI.m_weaponIcon.isRolling ()) {
					m_weaponType = m_nextWeaponType;
					m_weaponSrc = m_nextWeaponSrc;
					m_nextWeaponType = WeaponType.Empty;
					OnGotWeapon (m_weaponType, m_weaponSrc);
				}
			}

			if (m_weaponType != WeaponType.Empty && m_settledWeapon == null) {
				var weaponObj = WeaponsMaster.Inst.getWeapon (m_weaponType);
				if (weaponObj != null) {
					var weaponRoot = weaponObj.transform;
					// The weapon is placed at the operator's origin with zero local rotation.
					// GetComponentInChildren(true) also finds a WeaponSystem on an inactive
					// object.
					weaponRoot.parent = m_transform;
					weaponRoot.localPosition = CYBEVIK_TransformUtil.Vector3_zero;
					weaponRoot.localEulerAngles = CYBEVIK_TransformUtil.Vector3_zero;
					m_settledWeapon = weaponRoot.GetComponentInChildren<WeaponSystem> (true);
					m_settledWeapon.m_weaponType = m_weaponType;
					m_settledWeapon.m_weaponSrc = m_weaponSrc;
					updateWeaponWorkTime ();
					m_settledWeapon.setState (WeaponSystem.LaunchState.ready);
				}
				// The pending type is cleared whether or not getWeapon returned an object, so a
				// null result drops the weapon.
				m_weaponType = WeaponType.Empty;
			}
		}

		protected void updateWeaponWorkTime ()
		{
			// The override applies to the weapon system if it is a ProcessWorker, otherwise to its
			// ammo, and is then consumed.
			if (m_weaponWorkTime >= 0f) {
				if (m_settledWeapon is ProcessWorker)
					((ProcessWorker)m_settledWeapon).setWorkTime (m_weaponWorkTime);
				else {
					var wmmo = m_settledWeapon.Ammo;
					if (wmmo is ProcessWorker)
						((ProcessWorker)wmmo).setWorkTime (m_weaponWorkTime);
				}
				m_weaponWorkTime = -1f;
			}
		}

		public void addWeaponWorkTime (float timeAdded)
		{

			// Extra time goes to the running weapon, checking the system first and then its ammo.
			// Negative values and an idle operator are ignored.
			if (timeAdded >= 0f && m_runningWeapon != null) {
				if (m_runningWeapon is ProcessWorker)
					((ProcessWorker)m_runningWeapon).addWorkTime (timeAdded);
				else {
					var wmmo = m_runningWeapon.Ammo;
					if (wmmo is ProcessWorker)
						((ProcessWorker)wmmo).addWorkTime (timeAdded);
				}
				m_weaponWorkTime = -1f;
			}
		}

		public bool isNotAdvanced ()
		{
			// Example: rank 2 of 6 gives exactly 0.2, which is not above the threshold, so the
			// vehicle counts as advanced.
			return getRankPercent () > 0.2f;
		}

		public bool isFallBehind ()
		{
			return getRankPercent () > 0.7f;
		}

		public bool canBeLocked ()
		{
			return !m_vehicle.Invincible;
		}

		public void onLocked (TrackWeapon weapon, bool locked)
		{
			if (locked) {
				// The Contains check keeps each locking weapon in the list once. The warning shows
				// only when this vehicle is the one the UI is focused on.
				if (!m_dangers.Contains (weapon))
					m_dangers.Add (weapon);

				if (m_vehicle == UIPages.M_Inst.m_playingUI.m_vehicleFocused) {
					UIPages.M_Inst.m_playingUI.showWarning ();
				}

			} else {
				if (m_dangers.Contains (weapon))
					m_dangers.Remove (weapon);
			}
		}

		public bool isLockedByOthers ()
		{
			return m_dangers.Count > 0;
		}

		public bool isInDangerRegion (float dangerDis)
		{
			var distance = getDangerDistance ();
			// With no threats the distance is float.MaxValue, so this returns false.
			if (distance >= 0f && distance < dangerDis)
				return true;

			return false;
		}

		public float getDangerRate (float dangerRange, WeaponType weaponType)
		{
			var distance = getDangerDistance (weaponType);
			float dangerRate = -1f;
			// Example: with a range of 100 and a distance of 25, the rate is 0.75. A distance of 0
			// gives 1, and no threat or a threat out of range gives -1.
			if (distance >= 0f && distance <= dangerRange) {
				dangerRate = (dangerRange - distance) / dangerRange;
			}
			return dangerRate;
		}

		public float getDangerDistance (WeaponType weaponType)
		{
			float leastDistance = float.MaxValue;
			foreach (var threat in m_dangers) {
				// Empty matches every type. Threats whose ammo is not a TrackAmmo are skipped, and
				// a negative distance is clamped to 0.
				if (threat.m_weaponType != weaponType && weaponType != WeaponType.Empty)
					continue;
				TrackAmmo tmmo = threat.Ammo as TrackAmmo;
				if (tmmo == null)
					continue;
				
				var distance = tmmo.m_distanceToTarget;
				if (distance < leastDistance) {
					leastDistance = distance;
					if (leastDistance < 0f)
						leastDistance = 0f;
				}
			}
			return leastDistance;
		}

		public float getDangerDistance ()
		{
			return getDangerDistance (WeaponType.Empty);
		}

		public bool tryAttack (WeaponType type, Vector3 relPos = default(Vector3))
		{
			// The event fires even for an invincible vehicle, before the invincibility check
			// refuses the attack.
			if (this.OnTryAttack != null)
				this.OnTryAttack (type,relPos);

			if (m_vehicle.Invincible)
				return false;
			return true;
		}

		public void onAttacked (WeaponType type)
		{
			m_attacked = true;
			m_attackedFrame = Time.frameCount;
			m_vehicle.m_motor.onAttacked (type);
		}

		public void setRank (int atRank_Driving, int atRank)
		{

			// OnRankChanged fires only when the global rank changes. OnRankForward fires only when
			// that rank number gets smaller.
			if (m_atRankDrving != atRank_Driving) {
				m_atRankDrving = atRank_Driving;
			}

			if (m_atRank != atRank) {
				int old_Rank = m_atRank;
				m_atRank = atRank;
				if (this.OnRankChanged != null)
					this.OnRankChanged (old_Rank, m_atRank);

				if (m_atRank < old_Rank && m_vehicle!=null && m_vehicle.m_abilityOperator!=null) {
					m_vehicle.m_abilityOperator.checkPassiveAbilities (AbilityWorkCondition.OnRankForward);
				}

			}
		}

		public float getRankPercent ()
		{
			var vehicleCount = VehicleMaster.Inst.m_vehicleCount;
			// The field is padded to 10 slots. Example with 6 vehicles (padding 4): rank 2 gives
			// 2/6 ≤ 0.5, so 2/10 = 0.2; rank 5 gives 5/6 > 0.5, so 9/10 = 0.9. With 10 or more
			// vehicles this is plain rank/count, and with zero vehicles it is 0.
			var appendCount = 10 - Mathf.Clamp (vehicleCount, 0, 10);
			var rankPercent = 0.0f;
			var curRank = m_atRankDrving;
			if (vehicleCount > 0) {
				rankPercent = curRank * 1.0f / vehicleCount;
				if (rankPercent > 0.5f) {
					rankPercent = (curRank + appendCount) * 1.0f / (vehicleCount + appendCount);
				} else {
					rankPercent = curRank * 1.0f / (vehicleCount + appendCount);
				}
			}
			return rankPercent;
		}

		public void PickCoin (int number)
		{
			GotCoin (number);
		}

		public void GotCoin (int number)
		{
			// Zero or negative amounts are ignored. Only player vehicles add picked gold to the
			// level result, but every vehicle with an ability operator reports OnGotCoin.
			if (number <= 0)
				return;
			if (!m_vehicle.m_isAI) {
				LevelResult.Inst.addGold_Pick (number);
			}
			if (m_vehicle.m_abilityOperator != null) {
				m_vehicle.m_abilityOperator.checkPassiveAbilities (AbilityWorkCondition.OnGotCoin);
			}
		}

		public float getWeaponAdvanced (WeaponType weaponType)
		{
			return m_weaponsAdvanced [(int)weaponType];
		}

		public void advanceWeapon (WeaponType weaponType, float advanceValue)
		{
			// Boosts accumulate per type and start at 0.
			m_weaponsAdvanced [(int)weaponType] += advanceValue;
		}

		public WeaponSystem getSettledWeapon ()
		{
			return m_settledWeapon;
		}

	}
}
