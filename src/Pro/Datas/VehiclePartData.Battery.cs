/*
 * Battery part data holds seven stat values: power, top speed, acceleration, straight, curve, ramp
 * and weight. BatteryUpgradeProperty has one upgrade parameter per stat. upgradeValue applies a
 * level to every value using its paired parameter. contribute calls upgradeValue and then adds the
 * resulting values onto the given VehicleData, so totals from several parts add up on one vehicle.
 */
using UnityEngine;
using CYBEVIK.Data;
using System;

namespace Pro.Datas{
	public class DataHolder_Battery : CYBEVIK.Data.CYBEVIK_DataHolderExtern<BatteryData >{
		
	}
	
	/// <summary>
	/// Each parameter here is used by the same-named stat in BatteryData.upgradeValue, for example
	/// m_SpeedUpgrade for m_Speed.
	/// </summary>
	[Serializable]
	public class BatteryUpgradeProperty{
		
		[SerializeField]
		[TooltipAttribute("【S】电力性能升级参数")]
		public CYBEVIK_UpgradeSubFunction m_BatteryUpgrade;
		
		[SerializeField]
		[TooltipAttribute("【S】极速性能升级参数")]
		public CYBEVIK_UpgradeSubFunction m_SpeedUpgrade;
		
		[SerializeField]
		[TooltipAttribute("【S】加速性能升级参数")]
		public CYBEVIK_UpgradeSubFunction m_AccelUpgrade;
		
		[SerializeField]
		[TooltipAttribute("【S】直线性能升级参数")]
		public CYBEVIK_UpgradeSubFunction m_StraightUpgrade;
		
		[SerializeField]
		[TooltipAttribute("【S】弯道性能升级参数")]
		public CYBEVIK_UpgradeSubFunction m_CurveUpgrade;
		
		[SerializeField]
		[TooltipAttribute("【S】爬坡性能升级参数")]
		public CYBEVIK_UpgradeSubFunction m_RampUpgrade;
		
		[SerializeField]
		[TooltipAttribute("【S】重量升级参数")]
		public CYBEVIK_UpgradeSubFunction m_WeightUpgrade;
	}

	
	[System.Serializable ]
	public class BatteryData : VehiclePartData {
		
		[SerializeField]
		[TooltipAttribute("属性升级")]
		public BatteryUpgradeProperty m_upgrade_property;
		
		[SerializeField ]
		[TooltipAttribute("【V】电力性能参数" )]
		public CYBEVIK_DataValue m_Battery;

		[SerializeField ]
		[TooltipAttribute("【V】极速性能参数" )]
		public CYBEVIK_DataValue m_Speed;
		
		[SerializeField ]
		[TooltipAttribute("【V】加速性能参数" )]
		public CYBEVIK_DataValue m_Accel;

		[SerializeField ]
		[TooltipAttribute("【V】直线性能参数" )]
		public CYBEVIK_DataValue m_Straight;
		
		[SerializeField ]
		[TooltipAttribute("【V】弯道性能参数" )]
		public CYBEVIK_DataValue m_Curve;
		
		[SerializeField ]
		[TooltipAttribute("【V】爬坡性能参数" )]
		public CYBEVIK_DataValue m_Ramp;
		
		[SerializeField ]
		[TooltipAttribute("【S】重量性能参数" )]
		public CYBEVIK_DataValue m_Weight;

		/// <summary>
		/// Recomputes all seven values for the given level, pairing each value with its parameter
		/// by name, for example m_Battery with m_BatteryUpgrade.
		/// </summary>
		public override void upgradeValue(int level ){
			m_Battery.upgrade( level , m_upgrade_property.m_BatteryUpgrade );
			m_Speed.upgrade( level , m_upgrade_property.m_SpeedUpgrade );
			m_Accel.upgrade(level, m_upgrade_property.m_AccelUpgrade );
			m_Straight.upgrade(level, m_upgrade_property.m_StraightUpgrade );
			m_Curve.upgrade(level, m_upgrade_property.m_CurveUpgrade );
			m_Ramp.upgrade(level, m_upgrade_property.m_RampUpgrade );
			m_Weight.upgrade(level, m_upgrade_property.m_WeightUpgrade);
		}

		/// <summary>
		/// Upgrades before reading Value, so the sums reflect the level passed in. The vehicle
		/// fields are added to rather than set, so calling this twice for one part counts it twice.
		/// Power goes to m_BatteryPowerFull, while speed and acceleration go to the Base fields.
		/// </summary>
		public override void contribute(int level, VehicleData vehicleData ){
			upgradeValue(level);
			vehicleData.m_BatteryPowerFull += m_Battery.Value;
			vehicleData.m_SpeedBase += m_Speed.Value;
			vehicleData.m_AccelBase += m_Accel.Value;
			vehicleData.m_Straight += m_Straight.Value;
			vehicleData.m_Curve += m_Curve.Value;
			vehicleData.m_Ramp += m_Ramp.Value;
			vehicleData.m_Weight += m_Weight.Value;
		}

		}
}
