/*
 * Lists every suit as a SuitDataItem holding only its two-piece and four-piece names;
 * DataHolder_Suit wraps the table.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using CYBEVIK.Data;

namespace Pro.Datas{
	public class DataHolder_Suit : CYBEVIK_DataHolderExtern<SuitData >{
		
	}


	[Serializable]
	public class SuitData:CYBEVIK_Data{
	
		[Tooltip("所有套装")]
		public SuitDataItem[] m_all_suit;

	}

	[Serializable]
	public class SuitDataItem{
	
		[SerializeField]
		[Tooltip("两件套名称")]
		public string m_suit_two_name;

		[SerializeField]
		[Tooltip("四件套名称")]
		public string m_suit_four_name;
	}
}
