/*
 * Standalone data node holding a single battery power upgrade option with its own holder. It is a
 * separate type from BatteryUpgradeProperty.
 */
using UnityEngine;
using CYBEVIK.Data;

namespace Pro.Datas{
	public class DataHolder_BatteryUpgrade : CYBEVIK.Data.CYBEVIK_DataHolderExtern<BatteryUpgrade>{
		
	}
	
	[System.Serializable ]
	public class BatteryUpgrade : CYBEVIK.Data.CYBEVIK_Data {
		
		[SerializeField ]
		[TooltipAttribute("【S】电力性能升级参数" )]
		public CYBEVIK_UpgradeOpt m_BatteryUpgrade;
		
	}
}
