/*
 * Describes the shop catalogue. ShopData lists the shell IDs on display and four GoodItem arrays:
 * recommended, prop, diamond and part goods. Each GoodItem bundles GoodContent entries with a
 * name, title colour, label, buy way, buy type, and both a normal and a discounted price.
 * GoodContent pairs a good ID with a count.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using CYBEVIK.Data;

namespace Pro.Datas{
	public class DataHolder_Shop : CYBEVIK_DataHolderExtern< ShopData >{
		
	}
	
	[Serializable]
	public class ShopData:CYBEVIK_Data{
		[SerializeField]
		[Tooltip("所有展示车辆")]
		public int[] m_shell;

		[SerializeField]
		[TooltipAttribute("推荐商品")]
		public GoodItem[] m_recommend_goods;

		[SerializeField]
		[TooltipAttribute("道具商品")]
		public GoodItem[] m_prop_goods;

		[TooltipAttribute("钻石商品")]
		[SerializeField]
		public GoodItem[] m_diamond_goods;
		
		[TooltipAttribute("部件商品")]
		[SerializeField]
		public GoodItem[] m_partcar_goods;



	}
	
	[Serializable]
	public class GoodContent{
	
		[Tooltip("商品id")]
		[SerializeField ]
		public int m_good_id;

		[Tooltip("商品数量")]
		[SerializeField ]
		public int m_good_count = 1;
	}
	
	[Serializable]
	public class GoodItem{
	
		[Tooltip("商品内容")]
		[SerializeField ]
		public GoodContent[] m_good_content;

		[SerializeField]
		[Tooltip("商品名称")]
		public string m_good_name;
		
		[SerializeField]
		[Tooltip("商品标题框颜色")]
		public TitleColor m_good_titlecol;

		[SerializeField]
		[Tooltip("标签")]
		public GoodLabel m_good_label;
		
		[SerializeField]
		[Tooltip("购买方式")]
		public BuyWay m_buy_way;

		[SerializeField]
		[Tooltip("商品价格")]
		public int m_good_price;

		[SerializeField]
		[Tooltip("商品折扣价格")]
		public int m_good_discount;

		[Tooltip("购买详情")]
		[SerializeField]
		public BuyType m_buy_type;
	}
}
