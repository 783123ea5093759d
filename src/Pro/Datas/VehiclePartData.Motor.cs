/*
 * Binds a data holder to MotorData without adding members.
 */
using UnityEngine;
using CYBEVIK.Data;

namespace Pro.Datas{
	public class DataHolder_Motor : CYBEVIK_DataHolderExtern<MotorData>{
		
	}
}
