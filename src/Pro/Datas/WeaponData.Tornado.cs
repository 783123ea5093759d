/*
 * Tornado weapon data holds an attack radius (default 5), a velocity loss for hit cars (default
 * 0.3) and a recovery time (default 1), each paired with an upgrade option. InitData refreshes all
 * three values before the base initialization. upgradeValue applies the level to each value
 * through its own option.
 */
using UnityEngine;
using CYBEVIK.Data;

namespace Pro.Datas{
	public class DataHolder_Tornado : CYBEVIK_DataHolderExtern< TornadoData >{
		
	}
	
	[System.Serializable ]
	public class TornadoData : CYBEVIK_UpgradeData {

		[SerializeField ]
		[TooltipAttribute("【V】攻击半径，将沿途攻击对手赛车" )]
		public CYBEVIK_DataValue m_attackR = new CYBEVIK_DataValue(5f);
		

		
		[TooltipAttribute("【V】被攻击后的速度损失" )]		
		[SerializeField ]
		public CYBEVIK_DataValue m_lostVelocity = new CYBEVIK_DataValue(0.3f);
		
		
		[SerializeField ]
		[TooltipAttribute("【V】对方被攻击后的自动恢复时间" )]
		public CYBEVIK_DataValue m_recoverTime = new CYBEVIK_DataValue(1f);
		

		
		[SerializeField ]
		[TooltipAttribute("【S】攻击半径升级值" )]
		public CYBEVIK_UpgradeOpt m_attackRUpgrade = new CYBEVIK_UpgradeOpt();

		[SerializeField ]
		[TooltipAttribute("【S】被攻击后的速度损失升级值" )]
		public CYBEVIK_UpgradeOpt m_lostVelocityUpgrade = new CYBEVIK_UpgradeOpt();

		
		/// <summary>
		/// Unlike the other options, this one's tooltip says it should lower the value, so its
		/// parameters must make recovery time shrink as the level rises.
		/// </summary>
		[SerializeField ]
		[TooltipAttribute("【S】对方被攻击后的自动恢复时间升级值，注意要减少" )]
		public CYBEVIK_UpgradeOpt m_recoverTimeUpgrade = new CYBEVIK_UpgradeOpt();



		public override void InitData(){
			m_attackR.update();
			m_lostVelocity.update();
			m_recoverTime.update();
			base.InitData();
		}
		
		public override void upgradeValue(int level ){
			m_attackR.upgrade(level, m_attackRUpgrade);
			m_lostVelocity.upgrade(level, m_lostVelocityUpgrade);
			m_recoverTime.upgrade(level, m_recoverTimeUpgrade);
		}
	}
}
