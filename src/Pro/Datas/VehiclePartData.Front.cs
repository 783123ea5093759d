/*
 * Front part data carries four stats (straight, curve, ramp and weight) and a
 * FrontRearUpgradeProperty with one upgrade parameter per stat. upgradeValue applies a level to
 * each stat through its paired parameter. contribute upgrades first, then adds the four results
 * onto a VehicleData. This follows the same pattern as BatteryData with a smaller set of stats.
 */
using UnityEngine;
using CYBEVIK.Data;
using System;

namespace Pro.Datas{
	public class DataHolder_Front : CYBEVIK.Data.CYBEVIK_DataHolderExtern<FrontData >{
		
	}
	
	/// <summary>
	/// Its four parameters pair by name with FrontData's values; it has no power, speed or
	/// acceleration entries.
	/// </summary>
	[Serializable]
	public class FrontRearUpgradeProperty{
		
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
		[TooltipAttribute("【S】重量性能升级参数")]
		public CYBEVIK_UpgradeSubFunction m_WeightUpgrade;
	}
	
	[System.Serializable ]
	public class FrontData : VehiclePartData {
		
		[SerializeField]
		[TooltipAttribute("属性升级")]
		public FrontRearUpgradeProperty m_upgrade_property;
		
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
		
		public override void upgradeValue(int level ){
			m_Straight.upgrade(level, m_upgrade_property.m_StraightUpgrade );
			m_Curve.upgrade(level, m_upgrade_property.m_CurveUpgrade );
			m_Ramp.upgrade(level, m_upgrade_property.m_RampUpgrade );
			m_Weight.upgrade(level, m_upgrade_property.m_WeightUpgrade );
		}
		
		/// <summary>
		/// Upgrading before reading Value makes the sums use the level passed in. Because the
		/// fields are added to, contributions from several parts accumulate, and repeating the call
		/// for one part doubles its share.
		/// </summary>
		public override void contribute(int level, VehicleData vehicleData ){
			upgradeValue(level);
			vehicleData.m_Straight += m_Straight.Value;
			vehicleData.m_Curve += m_Curve.Value;
			vehicleData.m_Ramp += m_Ramp.Value;
			vehicleData.m_Weight += m_Weight.Value;
		}
		
	}
}
