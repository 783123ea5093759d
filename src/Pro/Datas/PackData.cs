/*
 * Holds the player's saved inventory and settings: currencies, nickname, audio toggles, the parts
 * and abilities in use, and per-part level, durability and power arrays. The five serialized level
 * arrays are not read directly. readFromServer gathers them into the jagged m_vehiclePartLevels in
 * the order front, rear, battery, motor, shell. useVehiclePart reads that table, so it returns -1
 * until readFromServer has run. Each slot is indexed by the integer value of VehiclePartType.
 */
using System;
using UnityEngine;
using CYBEVIK.Data;

namespace Pro.Datas{
	[System.Serializable ]
	public class PackData : CYBEVIK.Data.CYBEVIK_Data {

		[TooltipAttribute("技能点计数")]
		[SerializeField ]
		public int m_SkillPoint;

		[TooltipAttribute("头像ID")]
		[SerializeField ]
		public int m_PortraitID;


		[SerializeField ]
		[TooltipAttribute("所有车头的等级" )]
		protected int[] m_frontLevels;
		
		[TooltipAttribute("所有车尾的等级" )]
		[SerializeField ]
		protected int[] m_rearLevels;
		
		[TooltipAttribute("所有电池的等级" )]
		[SerializeField ]
		protected int[] m_batteryLevels;

		[SerializeField ]
		[TooltipAttribute("所有马达的等级" )]
		protected int[] m_motorLevels;
		
		[TooltipAttribute("所有车壳的等级" )]
		[SerializeField ]
		protected int[] m_shellLevels;

		[NonSerialized]
		[TooltipAttribute("所有部件当前等级，分别对应车头、车尾、电池、马达、车壳")]
		public int[][] m_vehiclePartLevels;

		[TooltipAttribute("宝石计数")]
		[SerializeField ]
		public int m_Diamond = 19;

		[TooltipAttribute("金币计数")]
		[SerializeField ]
		public int m_Gold;

		[NonSerialized]
		[TooltipAttribute("当前使用的部件配置方案，分别对应车头、车尾、电池、马达、车壳")]
		public int[][] m_usingVehiclePartsConfig;

		[SerializeField ]
		[TooltipAttribute("玩家昵称")]
		public string m_NickName = "小明";

		[TooltipAttribute("当前使用的车辆配置ID")]
		[SerializeField ]
		public int m_usingConfigID;

		[TooltipAttribute("当前使用的部件ID，分别对应车头、车尾、电池、马达、车壳")]
		[SerializeField ]
		public int[] m_usingVehicleParts = new int[5];


		[SerializeField ]
		[TooltipAttribute("当前使用的技能列表，每个单元代表技能ID，即位于全部技能数据节点下的次序编号")]
		public string[] m_usingAbilities;

		[TooltipAttribute("所有车壳耐久度")]
		[SerializeField ]
		public float[] m_shellDurability;


		[HeaderAttribute("玩家配置信息")]
		[SerializeField ]
		[TooltipAttribute("是否开启背景音乐")]
		public bool m_toogle_BgMusic = true;

		[SerializeField ]
		[TooltipAttribute("是否开启音效声音")]
		public bool m_toogle_AudioEffect = true;

		[SerializeField ]
		[TooltipAttribute("所有电池的电量")]
		public float[] m_batteryPower;


		/// <summary>
		/// Records partID as the part in use for partType and returns that part's level. It returns
		/// -1 and leaves m_usingVehicleParts unchanged when the table is not built or partID is
		/// outside that type's row. For example, with row {1,3,4}, partID 2 stores 2 and returns 4,
		/// while partID 3 returns -1.
		/// </summary>
		public int useVehiclePart( VehiclePartType partType , int partID){
			int type = (int)partType;
			if( m_vehiclePartLevels==null || 
			   ( partID <0 || partID >= m_vehiclePartLevels[type].Length))
				return -1;
			m_usingVehicleParts[type] = partID;
			return m_vehiclePartLevels[type][partID];
		}
		
		public void readFromServer(){
			// The table stores references to the serialized arrays, not copies, so the row order
			// here decides which VehiclePartType value reads which array.
			m_vehiclePartLevels = new int[][]{ m_frontLevels , 
				m_rearLevels , 
				m_batteryLevels , 
				m_motorLevels , 
				m_shellLevels};
		}
		
		/// <summary>
		/// Allocates y configurations of x zeroed ints each and discards whatever
		/// m_usingVehiclePartsConfig held before.
		/// </summary>
		public void initAllConfig(int x ,int y){
			m_usingVehiclePartsConfig = new int[y][];
			
			for(int i = 0 ; i < y ; i++){
				m_usingVehiclePartsConfig[i] = new int[x];
			}

		}

		/// <summary>
		/// The shell slot doubles as the vehicle ID.
		/// </summary>
		public int getUsingVehicleID(){
			return m_usingVehicleParts[(int)VehiclePartType.Shell];
		}
	}
	
}
