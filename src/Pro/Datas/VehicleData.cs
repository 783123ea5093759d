/*
 * Builds a vehicle's stats from its equipped parts and tracks battery and shell wear during a
 * race. AllVehicleParts loads the five part lists and stores them in a fixed slot order: front,
 * rear, battery, motor, shell. It also indexes vehicle names by shell. VehicleData zeroes its
 * totals and lets each slot's equipped part add its stats, then derives performance ratios,
 * acceleration force, speed caps and curve power from the totals. m_usingVehicleParts,
 * m_vehiclePartLevels and the hard-coded indices 2 (battery) and 4 (shell) all depend on that slot
 * order.
 */
namespace Pro.Datas
{
	using System;
	using System.Collections.Generic;
	using CYBEVIK.Data;
	using Masters;
	using UnityEngine;
	using Prop;
	using Level;
	using CYBEVIK.Math;
	using CYBEVIK.Util;
	using UI;
	#region Vehicle Parts
	[Serializable]
	public abstract class VehiclePartData : CYBEVIK_UpgradeData
	{
		[Tooltip("部件名称")]
		[SerializeField]
		public string m_partName;
		[NonSerialized]
		[Tooltip("部件全局ID")]
		public int m_partID;
		[Tooltip("金币升级")]
		[SerializeField]
		public CYBEVIK_UpgradeSubFunction m_gold_cost;
		[NonSerialized]
		[Tooltip("部件prefab名称")]
		public string m_prefabName;
		[NonSerialized]
		[Tooltip("升级方式，1表示金币升级，2表示钻石升级")]
		public int m_upgrade_type;
		public abstract void contribute(int level,VehicleData vehicleData);
		protected VehiclePartData()
		{
			;
		}
		public override void InitData()
		{
			// Packs the parent and own index into one ID. Example: parent 2 and part 4 give
			// 3*1000+5 = 3005. IDs stay distinct only while m_id is below 999.
			m_partID = (m_parent.m_id+1)*1000+(m_id+1);
		}
		public string GetName()
		{
			return m_name;
		}
		/// <summary>
		/// Returns the gold cost for the level. A positive cost marks the part as gold-upgraded; a
		/// zero or negative cost leaves m_upgrade_type as it was.
		/// </summary>
		public float GetCostNum(int level)
		{
			float cost = m_gold_cost.compute(0, level);
			if (cost>0)
			{
				m_upgrade_type = 1;
			}
			return cost;
		}
	}
	[Serializable]
	public class AllVehicleParts : CYBEVIK_Data
	{
		#region	normal parts
		[NonSerialized]
		[Tooltip("【D】所有的车头零件")]
		public FrontData[] m_fronts;
		[NonSerialized]
		[Tooltip("【D】所有的车尾零件")]
		public RearData[] m_rears;
		[NonSerialized]
		[Tooltip("【D】所有的电池零件")]
		public BatteryData[] m_batteries;
		[NonSerialized]
		[Tooltip("【D】所有的马达零件")]
		public MotorData[] m_motors;
		[NonSerialized]
		[Tooltip("【D】所有的车壳零件")]
		public ShellData[] m_shells;
		[NonSerialized]
		[Tooltip("【D】所有的部件")]
		public VehiclePartData[][] m_AllPartsData; 
		#endregion
		[NonSerialized]
		[Tooltip("【S】所有的赛车中英文名称对照表")]
		protected VehicleName[] m_VehicleNames;
		[NonSerialized]
		[Tooltip("所有的赛车中英文名称对照表")]
		Dictionary<string, VehicleName> m_VehicleNameTable = new Dictionary<string,VehicleName>();
		
		

		public override void InitData()
		{
			m_fronts =  getData(Def.STR_Front).getChildDatas<FrontData>();
			m_rears =  getData(Def.STR_Rear).getChildDatas<RearData>();
			m_batteries =  getData(Def.STR_Battery).getChildDatas<BatteryData>();
			m_motors =  (MotorData[])getData(Def.STR_Motor).getChildDatas<MotorData>();
			m_shells =  getData(Def.STR_Shell).getChildDatas<ShellData>();
			
			// This order defines slot indices 0 to 4, which VehicleData uses with
			// m_usingVehicleParts. Reordering it breaks every part lookup, including the battery
			// and shell indices.
			m_AllPartsData = new VehiclePartData[][] { m_fronts, m_rears, m_batteries, m_motors, m_shells };
			// One name per shell, so a vehicle's ID is its shell index. Shell m_name becomes the
			// short English key and m_partName the Chinese name. Dictionary.Add throws if two
			// shells share an m_name.
			m_VehicleNames = new VehicleName[m_shells.Length];
			for (int i= 0;i<m_VehicleNames.Length;i++ )
			{
				m_VehicleNames[i] = new VehicleName();
				VehicleName t = m_VehicleNames[i];
				t.m_ShortEnName = m_shells[i].GetName();
				t.m_ChineseName = m_shells[i].m_partName;
				m_VehicleNameTable.Add(t.m_ShortEnName,t);
				t.m_ID = i;
			}
			base.InitData();
		}
		public VehicleName getVehicleName(int vehicleID)
		{
			if (m_VehicleNames!=null)
			{
				if (vehicleID >= 0 && vehicleID < m_VehicleNames.Length)
				{
					return m_VehicleNames[vehicleID];
				}
			}
			return null;
		}
		/// <summary>
		/// Both name lookups use the short-English-name table. They return null or -1 when the name
		/// is absent.
		/// </summary>
		public string getChineseName(string shorEnName)
		{
			VehicleName vn = null;
			m_VehicleNameTable.TryGetValue(shorEnName, out vn);
			if (vn!=null)
			{
				return vn.m_ChineseName;
			}
			return null;
		}
		public int getVehicleModelID(string shorEnName)
		{
			VehicleName vn = null;
			m_VehicleNameTable.TryGetValue(shorEnName, out vn);
			if (vn != null)
			{
				return vn.m_ID;
			}
			return -1;
		}
	}
	
	#endregion
	[Serializable]
    public class VehicleName
    {
		[Tooltip("赛车短英文名称")]
		[SerializeField]
		public string m_ShortEnName;
		[Tooltip("赛车中文名称")]
		[SerializeField]
		public string m_ChineseName;
		[NonSerialized]
		[Tooltip("赛车次序ID")]
		public int m_ID;
    }

	public class DataHolder_VehicleParts : CYBEVIK_DataHolderExtern<AllVehicleParts> { }
	#region	Vehicle Data
	/// <summary>
	/// Runtime-only stat totals. contribute adds into the public stat fields, and initVehicleData
	/// derives the remaining values from them.
	/// </summary>
	public class VehicleData
	{
		[NonSerialized]
		[Tooltip("极速性能参数")]
		public float m_SpeedBase;
		[NonSerialized]
		[Tooltip("加速性能参数")]
		public float m_AccelBase;
		[NonSerialized]
		[Tooltip("直线性能参数")]
		public float m_Straight;
		[NonSerialized]
		[Tooltip("弯道性能参数")]
		public float m_Curve;
		[NonSerialized]
		[Tooltip("爬坡性能参数")]
		public float m_Ramp;
		[NonSerialized]
		[Tooltip("沙地抗性参数")]
		protected float m_DesertResistance;
		[NonSerialized]
		[Tooltip("电池总电量")]
		public float m_BatteryPowerFull;
		[NonSerialized]
		[Tooltip("赛车总重量")]
		public float m_Weight;

		[NonSerialized]
		[Tooltip("直线性能表现=直线性能参数/当前关卡要求直线参数值")]
		public float m_StaightPerformance;
		[NonSerialized]
		[Tooltip("转弯性能表现=转弯性能参数/当前关卡要求转弯参数值")]
		public float m_CurvePerformance;
		[NonSerialized]
		[Tooltip("爬坡性能表现=爬坡性能参数/当前关卡要求爬坡参数值")]
		public float m_RampPerformance;
		[NonSerialized]
		[Tooltip("速度性能表现=速度性能参数/当前关卡要求速度参数值")]
		public float m_SpeedPerformance;

		[NonSerialized]
		[Tooltip("直道最大速度")]
		private float m_SpeedMax_Straight;
		[NonSerialized]
		[Tooltip("坡道最大速度")]
		private float m_SpeedMax_Ramp;
		[NonSerialized]
		[Tooltip("弯道最大速度")]
		private float m_SpeedMax_Curve;

		[NonSerialized]
		[Tooltip("转向与漂移能力，会被约束在1以内")]
		public float m_CurvePower;
		[NonSerialized]
		[Tooltip("加速力量")]
		public float m_AccelForce;
		[NonSerialized]
		[Tooltip("当前电量百分比")]
		public float m_BatteryPerformance;
		[NonSerialized]
		[Tooltip("当前电池电量")]
		public float m_BatteryPower;
		[NonSerialized]
		[Tooltip("当前电池消耗速度")]
		public float m_BatteryCost;

		[NonSerialized]
		[Tooltip("当前车壳最大耐久度")]
		public float m_ShellDuarabilityFull;
		[NonSerialized]
		[Tooltip("当前车壳耐久度")]
		public float m_ShellDuarability;
		[NonSerialized]
		[Tooltip("当前耐久消耗速度")]
		public float m_ShellDuarabilityCost;
		/// <summary>
		/// Raised from OnUpdate on the frame the charge ratio first drops below
		/// PhysicsMaster.m_batteryLow.
		/// </summary>
		public Action OnBatteryLow;

		public float SpeedMax_Straight
		{
			get
			{
				return m_SpeedMax_Straight;
			}
		}
		public float SpeedMax_Curve
		{
			get
			{
				return m_SpeedMax_Curve;
			}
		}
		public float SpeedMax_Ramp
		{
			get
			{
				return m_SpeedMax_Ramp;
			}
		}
		/// <summary>
		/// Resets the totals that parts add into; without it, reloading would stack each part on
		/// top of the previous sums. OnBatteryLow subscribers are kept.
		/// </summary>
		private void ClearData()
		{
			m_SpeedBase = 0.0f;
			m_AccelBase = 0.0f;
			m_Straight = 0.0f;
			m_Curve = 0.0f;
			m_Ramp = 0.0f;
			m_DesertResistance = 0.0f;
			m_BatteryPowerFull = 0.0f;
			m_Weight = 0.0f;
			
			m_StaightPerformance = 0.0f;
			m_CurvePerformance = 0.0f;
			m_RampPerformance = 0.0f;
			m_SpeedPerformance = 0.0f;

			m_SpeedMax_Straight = 0.0f;
			m_SpeedMax_Ramp = 0.0f;
			
			m_CurvePower = 0.0f;
			m_AccelForce = 0.0f;
			m_BatteryPerformance = 0.0f;
			m_BatteryPower = 0.0f;
			m_BatteryCost = 0.0f;
			m_BatteryPerformance = 0.0f;

			m_ShellDuarabilityFull = 0.0f;
			m_ShellDuarability = 0.0f;
			m_ShellDuarabilityCost = 0.0f;
		}

		/// <summary>
		/// Sums parts at caller-supplied levels instead of saved ones, indexing part_level by slot,
		/// so it needs one entry per equipped slot. Convert.ToInt32 accepts boxed integers, floats
		/// or numeric strings. Only raw totals are produced; ratios, speed caps and battery state
		/// stay zero.
		/// </summary>
		public void CalcVehicleData(object[] part_level)
		{
			ClearData();
			RootData rootData = DataRoot.M_Inst.m_data;
			PackData packData = rootData.m_PackData;
			for (int i = 0;i<packData.m_usingVehicleParts.Length;i++)
			{
				int partID = packData.m_usingVehicleParts[i];
				int level = System.Convert.ToInt32( part_level[i]);
				VehiclePartData partData = rootData.m_allVehicleParts.m_AllPartsData[i][partID];
				partData.contribute(level,this);
			}
			
			

		}
		public void initVehicleData()
		{
			ClearData();
			RootData rootData = DataRoot.M_Inst.m_data;
			PackData packData = rootData.m_PackData;
			for (int i = 0; i < packData.m_usingVehicleParts.Length; i++)
			{
				int partID = packData.m_usingVehicleParts[i];
				int level = packData.m_vehiclePartLevels[i][partID];
				VehiclePartData partData = rootData.m_allVehicleParts.m_AllPartsData[i][partID];
				partData.contribute(level, this);
			}
			// Runs after all parts have contributed and before the ratios below, so any stat
			// change it makes is reflected in them.
			AbilityOperator.CheckPassiveAbilities(AbilityWorkCondition.OnVehilceLoaded);
			// Without a level master or a current level config, the four performance ratios stay
			// at 0 and battery drain stays 0.
			LevelConfig lvConfig = null;
			if (LevelMaster.M_Inst!=null)
			{
				lvConfig = LevelMaster.M_Inst.CurrentLevelConfig;
				if (lvConfig != null)
				{
					this.m_StaightPerformance = accountPerformance(this.m_Straight, lvConfig.m_StraightNeed);
					this.m_CurvePerformance = accountPerformance(this.m_Curve, lvConfig.m_CurveNeed);
					this.m_RampPerformance = accountPerformance(this.m_Ramp, lvConfig.m_RampNeed);
					this.m_SpeedPerformance = accountPerformance(this.m_SpeedBase, lvConfig.m_SpeedNeed);
				}
			}
					
			PhysicsMaster phyMaster = PhysicsMaster.M_Inst;
			// Clamps acceleration into the standard range, maps it to 0..1, then maps that into
			// the force range. Example: AccStd 10..20 and AccelBase 15 give 0.5, so the force
			// lands halfway along the force region.
			this.m_AccelBase = Mathf.Clamp(this.m_AccelBase, phyMaster.m_AccStd.m_min, phyMaster.m_AccStd.m_max);
			float num = Mathf.InverseLerp(phyMaster.m_AccStd.m_min, phyMaster.m_AccStd.m_max, this.m_AccelBase);
			this.m_AccelForce = Mathf.Lerp(phyMaster.m_StdAccForceRegion.m_min, phyMaster.m_StdAccForceRegion.m_max, num);
			// Each top speed comes from RegionScale, using the same base speed, a per-road-type
			// limit and that road type's performance ratio.
			m_SpeedMax_Straight = CYBEVIK_Math.RegionScale(m_SpeedBase, phyMaster.m_StaightPerformanceLimit,m_StaightPerformance);
			m_SpeedMax_Curve = CYBEVIK_Math.RegionScale(m_SpeedBase, phyMaster.m_CurvePerformanceLimit,m_CurvePerformance);
			m_SpeedMax_Ramp = CYBEVIK_Math.RegionScale(m_SpeedBase, phyMaster.m_RampPerformanceLimit,m_RampPerformance);
			float num2 = Mathf.InverseLerp(phyMaster.m_CurveStd.m_min, phyMaster.m_CurveStd.m_max, this.m_Curve);
			num2 = Mathf.Clamp01(num2);
			// Blends the normalized curve stat with the curve ratio, weighted by the curve limit
			// L: (1-L)*norm + L*ratio. Example: L 0.4, norm 0.5 and ratio 1.5 give 0.3+0.6 = 0.9.
			// The ratio can reach 2, so the result is clamped to 1.
			this.m_CurvePower = (1f - phyMaster.m_CurvePerformanceLimit) * num2 + (this.m_CurvePerformance * phyMaster.m_CurvePerformanceLimit);
			this.m_CurvePower = Mathf.Clamp01(this.m_CurvePower);
			int batteryID = packData.m_usingVehicleParts[2];
			// Saved charge of the equipped battery (slot 2), capped at the full charge the parts
			// now give.
			m_BatteryPower = Mathf.Min(m_BatteryPowerFull, packData.m_batteryPower[batteryID]);
			if (lvConfig!=null)
			{
				m_BatteryCost = lvConfig.m_BatteryCost;
			}
			m_BatteryPerformance = Mathf.Max(m_BatteryPower / m_BatteryPowerFull, 0f);
			// OnUpdate drains m_BatteryCost per second, so this is the share of a full battery
			// that lasts five seconds. Example: cost 2 and full 100 give 0.1.
			PhysicsMaster.M_Inst.m_batteryVeryLow = m_BatteryCost * 5f / m_BatteryPowerFull;
	

			int shell_id = packData.m_usingVehicleParts[4];
			// Saved durability of the equipped shell (slot 4), capped at the full durability the
			// shells contribute.
			m_ShellDuarability = Mathf.Min(m_ShellDuarabilityFull, packData.m_shellDurability[shell_id]);
			m_ShellDuarabilityCost = PhysicsMaster.M_Inst.m_ShellDuarabilityCost;
		}
		/// <summary>
		/// Drains only while charge remains, the playing UI exists and a race is running; the
		/// charge floors at 0 and stops there. OnBatteryLow fires only on the frame the ratio
		/// crosses from at or above m_batteryLow to below it, so it is not repeated while the
		/// charge stays low.
		/// </summary>
		public void OnUpdate()
		{
			if (m_BatteryPower > 0)
			{
				if (UIPages.Inst.m_playingUI != null && RacingMasters.InRacing)
				{
					m_BatteryPower -= Time.deltaTime * m_BatteryCost;
					if (m_BatteryPower<0)
					{
						m_BatteryPower = 0;
					}
					float tmp = this.m_BatteryPerformance;
					this.m_BatteryPerformance = Mathf.Max(this.m_BatteryPower / this.m_BatteryPowerFull, 0f);
					PhysicsMaster phyMaster = PhysicsMaster.M_Inst;
					if (tmp >= phyMaster.m_batteryLow && m_BatteryPerformance < phyMaster.m_batteryLow)
					{
						if (OnBatteryLow!=null)
						{
							OnBatteryLow();
						}
					}
				}
			}
		}
		/// <summary>
		/// Ratio of a stat to the level's requirement. It is 1 when nothing is required or the stat
		/// matches exactly, up to 2 above the requirement, and down to 0 below it. Example:
		/// requirement 100 and ExceedMax 40 turn stat 120 into 1.5; LostMax 50 turns stat 80 into
		/// 0.6.
		/// </summary>
		private float accountPerformance(float currentNumber, float requireNumber)
		{
			if (requireNumber <= 0f)
			{
				return 1f;
			}
			PhysicsMaster phyMaster = PhysicsMaster.M_Inst;
			if (currentNumber > requireNumber)
			{
				return 1f + Mathf.Clamp((currentNumber - requireNumber) / phyMaster.m_PerformanceExceedMax, 0f, 1f);
			}
			return Mathf.Clamp(1f - (requireNumber - currentNumber) / phyMaster.m_PerformanceLostMax, 0f, 1f);
		}

		/// <summary>
		/// Changes a raw stat only; ratios, speed caps and curve power are not recomputed. Desert
		/// resistance stays within 0..1, other stats are unlimited, and unlisted properties are
		/// ignored.
		/// </summary>
		public void addProperty(Property pType, float value)
		{
			switch (pType)
			{
				case Property.Straight:
					
						m_Straight += value;
						break;
						
				case Property.Curve:
						m_Curve += value;

						break;
				case Property.Ramp:
						m_Ramp += value;
						break;
				case Property.DesertResistance:
						m_DesertResistance += value;
						m_DesertResistance = Mathf.Clamp(m_DesertResistance, 0.0f, 1.0f);	
						break;
				case Property.Weight:
                        m_Weight += value;
						break;
				default:
					break;
			}
		}

		/// <summary>
		/// Speed has no path trend, so its ratio is reachable only through getAvgPerformance.
		/// Unknown trends give 0.
		/// </summary>
		public float getPerformance(PathTrend pathTrend)
		{
			switch (pathTrend)
			{
				case PathTrend.Straight	:
					return m_StaightPerformance;
				case PathTrend.Curve:
					return m_CurvePerformance;
				case PathTrend.Ramp:
					return m_RampPerformance;
				default:
					return 0f;
			}
		}
		/// <summary>
		/// Refills to full, which sets the ratio to 1, and saves the charge so the next
		/// initVehicleData starts full.
		/// </summary>
		public void chargeBattery()
		{

			this.m_BatteryPower = this.m_BatteryPowerFull;
			this.m_BatteryPerformance = Mathf.Max (this.m_BatteryPower / this.m_BatteryPowerFull, 0f);
			PackData packData = DataRoot.M_Inst.m_data.m_PackData;

			// The refilled charge is written to the slot of the battery currently equipped.
			packData.m_batteryPower[packData.m_usingVehicleParts[2]] = m_BatteryPower;
		}

		/// <summary>
		/// Removes a fixed amount per call, not per second, floored at 0. Does nothing once
		/// durability is 0 or the cost is not positive.
		/// </summary>
		public void cutShellDuarability()
		{
			if (m_ShellDuarability>0 && m_ShellDuarabilityCost>0)
			{
				m_ShellDuarability -= m_ShellDuarabilityCost;
				if (m_ShellDuarability<0)
				{
					m_ShellDuarability = 0;
				}
			}
		}

		/// <summary>
		/// Plain mean of the four ratios, so it ranges from 0 to 2.
		/// </summary>
		public float getAvgPerformance()
		{
			return (m_StaightPerformance +  m_CurvePerformance +  m_RampPerformance +  m_SpeedPerformance) * 0.25f;
		}
		public float getDesertResistance()
		{
			return m_DesertResistance;
		}
		
	}
	#endregion
}
