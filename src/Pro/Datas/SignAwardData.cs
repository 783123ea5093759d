/*
 * Defines sign-in and chapter reward tables. Each SignAward pairs a reward type with a number that
 * is either a currency amount or a part model. SignAwardData holds the monthly daily list,
 * per-chapter 8-star and 12-star awards, a newcomer list preallocated to 7 entries and a
 * cumulative list preallocated to 5.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using CYBEVIK.Data;

namespace Pro.Datas{
	public class DataHolder_SignAward : CYBEVIK_DataHolderExtern<SignAwardData >{
		
	}

	[Serializable]//单个签到奖励类型和详细奖励
	public class SignAward{
		[Tooltip("奖励类型")]
		public SignAwardType m_type;
		
		[Tooltip("货币个数 或者 部件型号")]
		public int m_numOrId;
		
	}

	[Serializable]//具体累计签到天数奖励
	public class SignAwardMul{
		[Tooltip("累计签到天数")]
		public int m_day;
		
		[Tooltip("对应奖励")]
		public SignAward[] m_sign;
	}

	[Serializable]//具体章节奖励数据 8，12星
	public class ChapterAward{
		[Tooltip("章节8星奖励")]
		public SignAward[] m_award_8;

		[Tooltip("章节12星奖励")]
		public SignAward[] m_award_12;
	}

	[Serializable]
	public class SignAwardData:CYBEVIK_Data{
	
		[Header("月每天签到奖励")]
		public SignAward[] m_month_sign;
	
		[Header("章节8,12星星成就奖励")]
		public ChapterAward[] m_chapter_awd;

		[Header("新手七天签到奖励")]
		public SignAward[] m_new_sign = new SignAward[7];

		[Header("月累计签到3,5,7,12,20天奖励")]
		public SignAwardMul[] m_acc_sign = new SignAwardMul[5];
		
	}
}
