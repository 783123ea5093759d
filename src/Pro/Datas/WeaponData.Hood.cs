/*
 * Hood weapon data holds one ability duration, defaulting to 5, with its upgrade option. InitData
 * refreshes it before the base initialization, and upgradeValue applies the level through that
 * option.
 */
using UnityEngine;
using CYBEVIK.Data;

namespace Pro.Datas{
	public class DataHolder_Hood : CYBEVIK_DataHolderExtern<HoodData >{
		
	}
	
	[System.Serializable ]
	public class HoodData : CYBEVIK_UpgradeData {
		
		[SerializeField ]
		[TooltipAttribute("【V】预定的武器能力持续时长" )]
		public CYBEVIK_DataValue m_timeSpan = new CYBEVIK_DataValue(5f);
		
		[SerializeField ]
		[TooltipAttribute("【S】预定的武器能力持续时长升级值" )]
		public CYBEVIK_UpgradeOpt m_timeSpanUpgrade = new CYBEVIK_UpgradeOpt();

		public override void InitData(){
			m_timeSpan.update();
			base.InitData();
		}
		
		public override void upgradeValue(int level ){
			m_timeSpan.upgrade(level, m_timeSpanUpgrade);
		}
	}
}
