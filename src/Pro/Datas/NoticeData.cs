/*
 * Declares a holder for NoticeData, which keeps an array of NoticeContent entries, each pairing a
 * notice title with an image name.
 */
using UnityEngine;
using CYBEVIK.Data;
using System;

namespace Pro.Datas{
	public class DataHolder_Notice : CYBEVIK_DataHolderExtern<NoticeData >{

	}

	[Serializable]
	public class NoticeContent{
		[Tooltip("公告标题")]
		public string m_title;
		
		[Tooltip("公告图片名称")]
		public string m_imageName;

	}


	[Serializable]
	public class NoticeData:CYBEVIK_Data{
		[Tooltip("所有公告")]
		public NoticeContent[] m_contents;
	}

}
