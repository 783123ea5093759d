/*
 * Defines the upgradable motor, rear and shell parts. Each part holds one value per stat and a
 * matching upgrade function. upgradeValue(level) rescales every value for that level.
 * contribute(level, vehicle) calls it and then adds the results onto the running totals of a
 * VehicleData. Because contribute only adds, the VehicleData must be zeroed before parts are
 * summed, which its own loading methods do. Shells also carry two skill names with level-based
 * skill costs, plus a durability value. Each DataHolder class here is an empty generic subclass
 * that binds one data type to the external holder.
 */
namespace Pro.Datas
{
	using System;
	using CYBEVIK.Data;
	using Masters;
	using UnityEngine;
	#region motor front rear
	[Serializable]
	public class MotorData : VehiclePartData
	{
		[Tooltip("【V】极速性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Speed;
		[Tooltip("【V】加速性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Accel;
		[Tooltip("属性升级")]
		[SerializeField]
		public ShellMotorUpgradeProperty m_upgrade_property;
		[Tooltip("【V】直线性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Straight;
		[Tooltip("【V】弯道性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Curve;
		[Tooltip("【V】爬坡性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Ramp;
		[Tooltip("【S】重量性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Weight;
		
		
		/// <summary>
		/// Rescales each stat in place, pairing it with the upgrade function of the same name in
		/// m_upgrade_property. Adding a stat therefore needs both a CYBEVIK_DataValue field here
		/// and an entry in ShellMotorUpgradeProperty.
		/// </summary>
		public override void upgradeValue(int level)
		{
			MotorUpgrade motorUpgrade = (MotorUpgrade)m_parent;
			m_Speed.upgrade(level, m_upgrade_property.m_SpeedUpgrade);
			m_Accel.upgrade(level, m_upgrade_property.m_AccelUpgrade);
			m_Straight.upgrade(level, m_upgrade_property.m_StraightUpgrade);
			m_Curve.upgrade(level, m_upgrade_property.m_CurveUpgrade);
			m_Ramp.upgrade(level, m_upgrade_property.m_RampUpgrade);
			m_Weight.upgrade(level, m_upgrade_property.m_WeightUpgrade);
		}
		/// <summary>
		/// Runs upgradeValue first so that each Value reflects the requested level, then adds it.
		/// Speed and accel go to the base totals; the other four go to the shared handling and
		/// weight totals. Example: a motor at Speed 30 and a shell at Speed 20 leave m_SpeedBase at
		/// 50 once both have contributed.
		/// </summary>
		public override void contribute(int level, VehicleData vehicleData)
		{
			upgradeValue(level);
			vehicleData.m_SpeedBase += m_Speed.Value;
			vehicleData.m_AccelBase += m_Accel.Value;
			vehicleData.m_Straight += m_Straight.Value;
			vehicleData.m_Curve += m_Curve.Value;
			vehicleData.m_Ramp += m_Ramp.Value;
			vehicleData.m_Weight += m_Weight.Value;
		}

	}
	public class DataHolder_MotorUpgrade : CYBEVIK_DataHolderExtern<MotorUpgrade> { }
	[Serializable]
	public class	MotorUpgrade : CYBEVIK_Data
	{
		[Tooltip("【S】极速性能升级参数")]
		[SerializeField]
		public CYBEVIK_UpgradeOpt m_SpeedUpgrade;
		[Tooltip("【S】加速性能升级参数")]
		[SerializeField]
		public CYBEVIK_UpgradeOpt m_AccelUpgrade;

	}
	public class DataHolder_Rear : CYBEVIK_DataHolderExtern<RearData> { }
	/// <summary>
	/// Rear parts only upgrade and contribute straight, curve, ramp and weight, never speed or
	/// acceleration. They take their functions from FrontRearUpgradeProperty rather than the
	/// shell/motor set.
	/// </summary>
	[Serializable]
	public class RearData : VehiclePartData
	{
		[Tooltip("属性升级")]
		[SerializeField]
		public FrontRearUpgradeProperty m_upgrade_property;
		[Tooltip("【V】直线性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Straight;
		[Tooltip("【V】弯道性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Curve;
		[Tooltip("【V】爬坡性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Ramp;
		[Tooltip("【S】重量性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Weight;
		
		
		public override void upgradeValue(int level)
		{
			m_Straight.upgrade(level, m_upgrade_property.m_StraightUpgrade);
			m_Curve.upgrade(level, m_upgrade_property.m_CurveUpgrade);
			m_Ramp.upgrade(level, m_upgrade_property.m_RampUpgrade);
			m_Weight.upgrade(level, m_upgrade_property.m_WeightUpgrade);
		}
		/// <summary>
		/// Same order as the motor: upgrade to the level, then add. Calling it twice on one
		/// VehicleData counts the rear twice.
		/// </summary>
		public override void contribute(int level, VehicleData vehicleData)
		{
			upgradeValue(level);
			vehicleData.m_Straight += m_Straight.Value;
			vehicleData.m_Curve += m_Curve.Value;
			vehicleData.m_Ramp += m_Ramp.Value;
			vehicleData.m_Weight += m_Weight.Value;
		}
	}
	public class DataHolder_RearUpgrade : CYBEVIK_DataHolderExtern<RearUpgrade> { }
	[Serializable]
	public class RearUpgrade : CYBEVIK_Data
	{

	}
	#endregion
	#region shell
    public class DataHolder_Shell : CYBEVIK_DataHolderExtern<ShellData> { }
    /// <summary>
    /// Shared by MotorData and ShellData, which pair each function explicitly with the stat of the
    /// same name.
    /// </summary>
    [Serializable]
    public class ShellMotorUpgradeProperty
    {
        [Tooltip("【S】极速性能升级参数")]
        [SerializeField]
        public CYBEVIK_UpgradeSubFunction m_SpeedUpgrade;
        [Tooltip("【S】加速性能升级参数")]
        [SerializeField]
        public CYBEVIK_UpgradeSubFunction m_AccelUpgrade;
        [Tooltip("【S】直线性能升级参数")]
        [SerializeField]
        public CYBEVIK_UpgradeSubFunction m_StraightUpgrade;
        [Tooltip("【S】弯道性能升级参数")]
        [SerializeField]
        public CYBEVIK_UpgradeSubFunction m_CurveUpgrade;
        [Tooltip("【S】爬坡性能升级参数")]
        [SerializeField]
        public CYBEVIK_UpgradeSubFunction m_RampUpgrade;
        [Tooltip("【S】重量升级参数")]
        [SerializeField]
        public CYBEVIK_UpgradeSubFunction m_WeightUpgrade;
    }
    
	[Serializable]
	public class ShellData : VehiclePartData
	{
		[Tooltip("基础技能名称")]
		[SerializeField]
		public string m_skill_basic;
		[Tooltip("基础技能升级")]
		[SerializeField]
		public CYBEVIK_UpgradeSubFunction m_basic_skill_cost;
		[Tooltip("进化技能名称")]
		[SerializeField]
		public string m_skill_best;
		[Tooltip("进化技能升级")]
		[SerializeField]
		public CYBEVIK_UpgradeSubFunction m_best_skill_cost;
		[Tooltip("属性升级")]
		[SerializeField]
		public ShellMotorUpgradeProperty m_upgrade_property;
		[Tooltip("【V】极速性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Speed;
		[Tooltip("【V】加速性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Accel;
		[Tooltip("【V】直线性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Straight;
		[Tooltip("【V】弯道性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Curve;
		[Tooltip("【V】爬坡性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Ramp;
		[Tooltip("【S】重量性能参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Weight;
		[Tooltip("【S】耐久度参数")]
		[SerializeField]
		public CYBEVIK_DataValue m_Duarability;
		/// <summary>
		/// Both skill costs evaluate their upgrade function with 0 as the first argument and the
		/// skill level as the second. This is the same call shape that VehiclePartData.GetCostNum
		/// uses for gold cost.
		/// </summary>
		public float GetBasicSkillCost(int level)
		{
			return m_basic_skill_cost.compute(0, level);
		}
		public float GetBestSkillCost(int level)
		{
			return m_best_skill_cost.compute(0, level);
		}
		
		/// <summary>
		/// Same stat upgrades as the motor. Durability is refreshed through update() and is not
		/// given the level.
		/// </summary>
		public override void upgradeValue(int level)
		{
			ShellUpgrade config = (ShellUpgrade)m_parent;
			m_Speed.upgrade(level, m_upgrade_property.m_SpeedUpgrade);
			m_Accel.upgrade(level, m_upgrade_property.m_AccelUpgrade);
			m_Straight.upgrade(level, m_upgrade_property.m_StraightUpgrade);
			m_Curve.upgrade(level, m_upgrade_property.m_CurveUpgrade);
			m_Ramp.upgrade(level, m_upgrade_property.m_RampUpgrade);
			m_Weight.upgrade(level, m_upgrade_property.m_WeightUpgrade);
			m_Duarability.update();
		}
		/// <summary>
		/// Besides the motor's six stats, adds durability to m_ShellDuarabilityFull.
		/// VehicleData.initVehicleData later uses that total as the cap for the saved shell
		/// durability.
		/// </summary>
		public override void contribute(int level, VehicleData vehicleData)
		{
			upgradeValue(level);
			vehicleData.m_SpeedBase += m_Speed.Value;


			vehicleData.m_AccelBase += m_Accel.Value;
			vehicleData.m_Straight += m_Straight.Value;
			vehicleData.m_Curve += m_Curve.Value;
			vehicleData.m_Ramp += m_Ramp.Value;
			vehicleData.m_Weight += m_Weight.Value;
			vehicleData.m_ShellDuarabilityFull += m_Duarability.Value;
		}
	}
	public class DataHolder_ShellUpgrade : CYBEVIK_DataHolderExtern<ShellUpgrade> { }
	[Serializable]
	public class ShellUpgrade : CYBEVIK_Data
	{
       
	}
	#endregion
}
