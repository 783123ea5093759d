/*
 * Central table of string constants: object and manager names, data keys, transform paths and
 * input names. AllVehicleParts.InitData passes the part keys Front, Rear, Battery, Motor and Shell
 * to getData to load the five part lists. The fields are static but not readonly, so code can
 * reassign them at runtime.
 */
namespace Pro
{
	public class Def
	{
		#region strings
		public static string STR_Top = "Top";
		public static string STR_UIPages = "UIPages";
		public static string STR_Masters = "Masters";
		public static string STR_SharedMasters = "SharedMasters";
		public static string STR_Menu = "Menu";
		public static string STR_Audio = "Audio";
		public static string STR_MainCamera = "MainCamera";
		public static string STR_LevelsMaster = "LevelsMaster";
		public static string STR_TutorialMaster="TutorialMaster";
		public static string STR_AudioMaster = "AudioMaster";
		public static string STR_DataMaster = "DataMaster";
		public static string STR_EconomyMaster = "EconomyMaster";
		public static string STR_PhysicsMaster = "PhysicsMaster";
		public static string STR_GameStarter = "GameStarter";
		public static string STR_VehiclesMaster = "VehiclesMaster";
		public static string STR_SceneMaster = "SceneMaster";
		public static string STR_WeaponsMaster = "WeaponsMaster";
		public static string STR_EffectsMaster = "EffectsMaster";
		public static string STR_VehiclesConfig = "vehiclesConfig";
		public static string STR_LoadMaster = "LoadMaster";
		public static string STR_TaskMaster = "TaskMaster";
		
		
		public static string STR_Levels = "Levels";
		public static string STR_LvPath = "LvPath";
		public static string STR_LvConfig = "LvConfig";
		
		public static string STR_Datas = "Datas";
		
		public static string STR_Map = "Map";
		
		public static string STR_Vehicles  = "Vehicles";
		
		public static string STR_vehicle_ = "vehicle_";
		public static string STR_colliders = "colliders";
		public static string STR_sounds = "sounds";
		public static string STR_effects = "effects";
		public static string STR_crash = "crash";
		public static string STR_coin = "coin";
		public static string STR_TailFlame = "TailFlame";
		public static string STR_Enviro = "Enviro";
		public static string STR_Outer = "Outer";
		public static string STR_Shadow = "Shadow";
		public static string STR_Winds = "Winds";
		public static string STR_WindRings = "WindRings";
		/// <summary>
		/// Keys for the five part lists; each must match the key its list is stored under in the
		/// data.
		/// </summary>
		public static string STR_Front = "Front";
		public static string STR_Rear = "Rear";
		public static string STR_Battery = "Battery";
		public static string STR_Motor = "Motor";
		public static string STR_Shell = "Shell";
		public static string STR_Weapons = "Weapons";
		public static string STR_VehicleParts = "VehicleParts";
		public static string STR_Pack = "Pack";
		public static string STR_FinishLine = "FinishLine";
		#endregion
		/// <summary>
		/// The Path_ strings are built from STR_ values once, during static initialization.
		/// Reassigning STR_TailFlame or STR_colliders later therefore does not change them.
		/// </summary>
		public static string Path_MainRoad = "MainRoad/Path_MainRoad";
		public static string Path_MainCross = "MainRoad/Cross_MainRoad";
		public static string Path_EffectsTailFlameOverFlow = "effects/"+STR_TailFlame+"/Drift/../OverFlow";
		public static string Path_EffectsTailFlameBurstOuter = "effects/"+STR_TailFlame+"/Burst/../Outer";
		public static string Path_frontcollider = STR_colliders+"/frontcollider";
		public static string Path_midcollider = STR_colliders+"/midcollider";
		public static string Path_rearcollider = STR_colliders+"/rearcollider";
		/// <summary>
		/// Input names. Horizontal, Vertical and Submit are default Unity Input Manager entries;
		/// Ability is not one of the defaults.
		/// </summary>
		public static string Key_Horizontal = "Horizontal";
		public static string Key_Vertical = "Vertical";
		public static string Key_Btn_Weapon = "Submit";
		public static string Key_Btn_Ability = "Ability";
	}
	
	
	
}
