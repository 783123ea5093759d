using LuaInterface;

/// <summary>
/// Registers every tolua wrap with the Lua state, each inside the module tables its class's namespace
/// names (Pro.Datas.VehicleData -> Pro.Datas.VehicleData in Lua); classes without a namespace are globals.
/// </summary>
public static class LuaBinder
{
	public static void Bind(LuaState L)
	{
		L.BeginModule(null);
		BaseWrap.Register(L);
		BatteryShowWrap.Register(L);
		CenterOnChildWrap.Register(L);
		DailyTaskWrap.Register(L);
		LTDescrImplWrap.Register(L);
		LeanAudioWrap.Register(L);
		LeanTweenTypeWrap.Register(L);
		LuaHelperWrap.Register(L);
		LuaToolWrap.Register(L);
		TaskMasterWrap.Register(L);
		TaskTitleBGWrap.Register(L);
		TaskTypeWrap.Register(L);
		L.BeginModule("CYBEVIK");
		L.BeginModule("Data");
		CYBEVIK_Data_CYBEVIK_DataValueWrap.Register(L);
		CYBEVIK_Data_CYBEVIK_DataWrap.Register(L);
		L.EndModule();
		L.BeginModule("Struct");
		L.BeginModule("Base");
		CYBEVIK_Struct_Base_CYBEVIK_BehaviourBaseWrap.Register(L);
		L.EndModule();
		L.EndModule();
		L.BeginModule("UserInterface");
		CYBEVIK_UserInterface_PicNumberGroupWrap.Register(L);
		CYBEVIK_UserInterface_PicNumberWrap.Register(L);
		L.EndModule();
		L.EndModule();
		L.BeginModule("Loop");
		L.BeginModule("ScrollRect");
		Loop_ScrollRect_LoopVerticalScrollRectWrap.Register(L);
		L.EndModule();
		L.EndModule();
		L.BeginModule("Pro");
		L.BeginModule("Datas");
		Pro_Datas_BatteryDataWrap.Register(L);
		Pro_Datas_BatteryUpgradeWrap.Register(L);
		Pro_Datas_BuyTypeWrap.Register(L);
		Pro_Datas_BuyWayWrap.Register(L);
		Pro_Datas_ChapterAwardWrap.Register(L);
		Pro_Datas_FrontDataWrap.Register(L);
		Pro_Datas_FrontUpgradeWrap.Register(L);
		Pro_Datas_GoodContentWrap.Register(L);
		Pro_Datas_GoodItemWrap.Register(L);
		Pro_Datas_GoodLabelWrap.Register(L);
		Pro_Datas_MotorDataWrap.Register(L);
		Pro_Datas_MotorUpgradeWrap.Register(L);
		Pro_Datas_NoticeContentWrap.Register(L);
		Pro_Datas_NoticeDataWrap.Register(L);
		Pro_Datas_PackDataWrap.Register(L);
		Pro_Datas_RearDataWrap.Register(L);
		Pro_Datas_RearUpgradeWrap.Register(L);
		Pro_Datas_ShellDataWrap.Register(L);
		Pro_Datas_ShellUpgradeWrap.Register(L);
		Pro_Datas_ShopDataWrap.Register(L);
		Pro_Datas_SignAwardDataWrap.Register(L);
		Pro_Datas_SignAwardMulWrap.Register(L);
		Pro_Datas_SignAwardTypeWrap.Register(L);
		Pro_Datas_SignAwardWrap.Register(L);
		Pro_Datas_SuitDataItemWrap.Register(L);
		Pro_Datas_SuitDataWrap.Register(L);
		Pro_Datas_TitleColorWrap.Register(L);
		Pro_Datas_VehicleDataWrap.Register(L);
		Pro_Datas_VehiclePartDataWrap.Register(L);
		L.EndModule();
		L.BeginModule("Level");
		Pro_Level_LevelConfigWrap.Register(L);
		Pro_Level_LevelResultWrap.Register(L);
		L.EndModule();
		L.EndModule();
		L.EndModule();
	}
}
