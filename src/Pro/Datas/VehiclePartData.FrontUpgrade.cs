/*
 * Declares an empty FrontUpgrade data node and its holder.
 */
using UnityEngine;
using CYBEVIK.Data;

namespace Pro.Datas{
	public class DataHolder_FrontUpgrade : CYBEVIK_DataHolderExtern<FrontUpgrade> {
		
	}
	
	[System.Serializable ]
	public class FrontUpgrade : CYBEVIK.Data.CYBEVIK_Data {
		
	}
}
