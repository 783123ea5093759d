/*
 * Binds PackData to the generic data holder through an empty subclass.
 */
using System.Xml.Serialization;
using UnityEngine;
using CYBEVIK.Data;

namespace Pro.Datas{
public class DataHolder_Pack : CYBEVIK_DataHolderExtern< PackData >{
	
}


}
