/*
 * BallasiticData holds an attack radius (default 5) and an attack force (default 15), each with
 * its own upgrade option. InitData refreshes both values before the base initialization.
 * upgradeValue applies the level to each value through its paired option.
 */
using UnityEngine;
using CYBEVIK.Data;

namespace Pro.Datas{
	public class DataHolder_Ballasitic : CYBEVIK_DataHolderExtern<BallasiticData >{
		
	}
	
	[System.Serializable ]
	public class BallasiticData : CYBEVIK_UpgradeData {
		
		[SerializeField ]
		[TooltipAttribute("【V】攻击半径，将沿途攻击对手赛车" )]
		public CYBEVIK_DataValue m_attackR = new CYBEVIK_DataValue(5f);
		
		[SerializeField ]
		[TooltipAttribute("【V】攻击力量" )]
		public CYBEVIK_DataValue m_attackForce = new CYBEVIK_DataValue(15f);
		
		[SerializeField ]
		[TooltipAttribute("【S】攻击半径升级值" )]
		public CYBEVIK_UpgradeOpt m_attackRUpgrade = new CYBEVIK_UpgradeOpt();
		
		[SerializeField ]
		[TooltipAttribute("【S】攻击力量升级值" )]
		public CYBEVIK_UpgradeOpt m_attackForceUpgrade = new CYBEVIK_UpgradeOpt();

		public override void InitData(){
			m_attackR.update();
			m_attackForce.update();
			base.InitData();
		}
		
		public override void upgradeValue(int level ){
			m_attackR.upgrade(level, m_attackRUpgrade);
			m_attackForce.upgrade(level, m_attackForceUpgrade);
		}
	}
}
