/*
 * After the base initialization, RootData looks up three child data nodes by their Def name keys
 * and stores them in weapon, vehicle-part and pack fields, then calls showData with a heading.
 * These fields are NonSerialized, so InitData is what fills them.
 */
using UnityEngine;
using System;

namespace Pro.Datas{
[System.Serializable ]
public class RootData : CYBEVIK.Data.CYBEVIK_Data {

	[NonSerialized]
	[TooltipAttribute("【D】武器数据")]
	public CYBEVIK.Data.CYBEVIK_Data m_weaponsData;

	[NonSerialized]
	[TooltipAttribute("【D】赛车部件数据")]
	public AllVehicleParts m_allVehicleParts;

	[NonSerialized]
	[TooltipAttribute("【D】包裹数据")]
	public PackData m_PackData;
	

	public override void InitData () {
		base.InitData ();
		m_weaponsData = getData (Def.STR_Weapons);
		m_allVehicleParts = getData<AllVehicleParts>(Def.STR_VehicleParts);
		m_PackData =	getData< PackData>(Def.STR_Pack);
		showData ("====== all data =====");
	}
	
}
}
