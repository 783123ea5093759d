/*
 * FlyBug weapon data has an interference duration in seconds (default 3) and a maximum allowed
 * speed fraction (default 0.5), each with its own upgrade option. InitData refreshes both values
 * before running the base initialization. upgradeValue applies the level to each value through its
 * paired option.
 */
using UnityEngine;
using CYBEVIK.Data;

namespace Pro.Datas{
	public class DataHolder_FlyBug : CYBEVIK_DataHolderExtern<FlyBugData >{
		
	}

	
	[System.Serializable ]
	public class FlyBugData : CYBEVIK_UpgradeData {
		
		[SerializeField ]
		[TooltipAttribute("【V】电磁干扰作用的持续时间，单位：秒" )]
		public CYBEVIK_DataValue m_EmiTimeSpan = new CYBEVIK_DataValue(3f);

		/// <summary>
		/// A value of 0.5 allows half of full speed while the interference lasts.
		/// </summary>
		[TooltipAttribute("电磁干扰作用下允许的最大速度百分比" )]		
		[SerializeField ]
		public CYBEVIK_DataValue m_EmiMaxVel = new CYBEVIK_DataValue(0.5f);
		
		[SerializeField ]
		[TooltipAttribute("【S】电磁干扰作用的持续时间升级值" )]
		protected CYBEVIK_UpgradeOpt m_EmiTimeSpanUpgrade = new CYBEVIK_UpgradeOpt();

		[SerializeField ]
		[TooltipAttribute("【S】电磁干扰作用下允许的最大速度百分比升级值" )]
		protected CYBEVIK_UpgradeOpt m_EmiMaxVelUpgrade = new CYBEVIK_UpgradeOpt();

		public override void InitData(){
			m_EmiTimeSpan.update();
			m_EmiMaxVel.update();
			base.InitData();
		}
		
		public override void upgradeValue(int level ){
			m_EmiTimeSpan.upgrade(level, m_EmiTimeSpanUpgrade);
			m_EmiMaxVel.upgrade(level, m_EmiMaxVelUpgrade);
		}
	}
}
