/*
 * MineData inherits MissleData unchanged, so mines use the same explosion values, upgrades and
 * cached ExplosionData.
 */
using UnityEngine;
using Pro.Effects;

namespace Pro.Datas{
	public class DataHolder_Mine : CYBEVIK.Data.CYBEVIK_DataHolderExtern<MineData >{
		
	}
	
	[System.Serializable ]
	public class MineData : MissleData {
		
	}
}
