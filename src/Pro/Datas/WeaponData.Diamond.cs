/*
 * DiamondData is an upgradeable data node whose upgradeValue does nothing, so any level leaves it
 * unchanged.
 */
using UnityEngine;
using CYBEVIK.Data;

namespace Pro.Datas{
	public class DataHolder_Diamond : CYBEVIK_DataHolderExtern<DiamondData >{
		
	}
	
	[System.Serializable ]
	public class DiamondData : CYBEVIK_UpgradeData {

		public override void upgradeValue(int level ){
		
		}
	}
}
