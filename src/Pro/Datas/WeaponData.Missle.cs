/*
 * Missile weapon data keeps five explosion values (lift force, torque, velocity loss, recovery
 * time and radius), each with an upgrade option. These values are mirrored into one cached
 * ExplosionData. InitData and upgradeValue both end by calling createExpData, so getExpData
 * reflects the latest init or upgrade. Before InitData runs, getExpData returns null.
 */
using UnityEngine;
using CYBEVIK.Data;
using Pro.Effects;
using System;

namespace Pro.Datas{
	public class DataHolder_Missle : CYBEVIK_DataHolderExtern< MissleData >{
		
	}
	
	[System.Serializable ]
	public class MissleData : CYBEVIK_UpgradeData {
				
		/// <summary>
		/// Created on first use by createExpData and then reused. Every getExpData call therefore
		/// returns the same instance, updated in place by later upgrades.
		/// </summary>
		private ExplosionData m_expData;

		[TooltipAttribute("【V】爆炸所产生的腾起力量" )]		
		[SerializeField ]
		public CYBEVIK_DataValue m_explosionForce = new CYBEVIK_DataValue(1000f);

		[SerializeField ]
		[TooltipAttribute("【V】爆炸产生的旋转扭矩" )]
		public CYBEVIK_DataValue m_explosionTorque = new CYBEVIK_DataValue(1500f);
		
		[TooltipAttribute("【V】爆炸产生的速度损失" )]		
		[SerializeField ]
		public CYBEVIK_DataValue m_lostVelocity = new CYBEVIK_DataValue(0.5f);
		
		
		[TooltipAttribute("【V】爆炸冲击后的恢复时间" )]		
		[SerializeField ]
		public CYBEVIK_DataValue m_recoverTime = new CYBEVIK_DataValue(0.5f);

		[SerializeField ]
		[TooltipAttribute("【V】爆炸半径" )]
		public CYBEVIK_DataValue m_explosionR = new CYBEVIK_DataValue(10f);



		[SerializeField ]
		[TooltipAttribute("【S】爆炸产生的速度损失" )]
		public CYBEVIK_UpgradeOpt m_lostVelocityUpgrade = new CYBEVIK_UpgradeOpt();

		[SerializeField ]
		[TooltipAttribute("【S】爆炸所产生的腾起力量升级" )]
		public CYBEVIK_UpgradeOpt m_forceUpgrade = new CYBEVIK_UpgradeOpt();

		[SerializeField ]
		[TooltipAttribute("【S】爆炸所产生的扭矩升级" )]
		public CYBEVIK_UpgradeOpt m_torqueUpgrade = new CYBEVIK_UpgradeOpt();

		[SerializeField ]
		[TooltipAttribute("【S】爆炸冲击后的恢复时间升级" )]
		public CYBEVIK_UpgradeOpt m_recoverTimeUpgrade = new CYBEVIK_UpgradeOpt();

		[SerializeField ]
		[TooltipAttribute("【S】爆炸半径升级" )]
		public CYBEVIK_UpgradeOpt m_radiusUpgrade = new CYBEVIK_UpgradeOpt();



		public override void InitData(){
			m_lostVelocity.update();
			m_explosionForce.update();
			m_explosionTorque.update();
			m_recoverTime.update();
			m_explosionR.update();
			createExpData();
			base.InitData();
		}

		/// <summary>
		/// Values pair with options by role, not by exact name: m_explosionForce uses
		/// m_forceUpgrade, m_explosionTorque uses m_torqueUpgrade, and m_explosionR uses
		/// m_radiusUpgrade.
		/// </summary>
		public override void upgradeValue(int level ){
			m_lostVelocity.upgrade(level, m_lostVelocityUpgrade);
			m_explosionForce.upgrade(level, m_forceUpgrade);
			m_explosionTorque.upgrade(level, m_torqueUpgrade);
			m_recoverTime.upgrade(level, m_recoverTimeUpgrade);
			m_explosionR.upgrade(level, m_radiusUpgrade);
			createExpData();
		}

		/// <summary>
		/// Copies the current Value of each explosion field into the cached object; subclasses may
		/// override it.
		/// </summary>
		protected virtual void createExpData(){
			if(m_expData == null)
				m_expData = new ExplosionData();
			m_expData.m_explosionForce = m_explosionForce.Value;
			m_expData.m_explosionTorque = m_explosionTorque.Value;
			m_expData.m_lostVelocity = m_lostVelocity.Value;
			m_expData.m_recoverTime = m_recoverTime.Value;
			m_expData.m_explosionRadius = m_explosionR.Value;
		}

		public ExplosionData getExpData(){
			return m_expData;
		}
	}

}
