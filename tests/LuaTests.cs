/*
 * Drives game types through their Lua bindings. It covers binder registration, building and
 * querying VehicleData, Lua functions stored in C# delegate fields, enum wraps, wrap errors caught
 * by pcall, LevelResult prize cuts, the level-result listener's coroutines calling global Lua
 * functions, and a scroll list that reports cells to Lua. Lua source runs through Lua(...) and
 * globals are read back through L[...]. Calls with one argument are compared with the string the
 * chunk stores in r.
 */
using System;
using System.Linq;
using Pro.Asset;
using Loop.ScrollRect;
using Pro;
using Pro.Datas;
using Pro.Level;
using Pro.Masters;
using Pro.UI;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LuaTests : LuaTest
    {
        [Fact]
        public void Binder_RegistersEveryWrapInItsNamespaceModule()
        {
            string[] modules = { "Pro_Datas_", "Pro_Level_", "CYBEVIK_Data_", "CYBEVIK_Struct_Base_", "CYBEVIK_UserInterface_", "Loop_ScrollRect_" };
            // Collects every type named ...Wrap that has a public Register(LuaState) and drops the
            // "Wrap" suffix. If a name starts with a known module prefix, only that prefix's
            // underscores become dots, so "Pro_Datas_VehicleData" becomes "Pro.Datas.VehicleData".
            // Names with no matching prefix are kept as they are.
            string[] paths = typeof(LuaBinder).Assembly.GetTypes()
                .Where(t => t.Name.EndsWith("Wrap") && t.GetMethod("Register", new[] { typeof(LuaInterface.LuaState) }) != null)
                .Select(t => t.Name.Substring(0, t.Name.Length - 4))
                .Select(n => modules.Where(n.StartsWith).Select(m => m.Replace('_', '.') + n.Substring(m.Length)).DefaultIfEmpty(n).First())
                .ToArray();
            // Pinning the count means that adding or losing a wrap makes this test fail before the
            // path check runs.
            Assert.Equal(49, paths.Length);
            L["paths"] = paths;
            // Each dotted path is walked from _G one part at a time, and any path that doesn't end
            // at a table is collected. An empty result means every wrap was registered where its
            // namespace says. The loop runs from 0 to Length - 1 because paths is a C# array.
            Assert.Equal("", Lua(@"local missing = {}
                for i = 0, paths.Length - 1 do
                  local t = _G
                  for part in paths[i]:gmatch('[^.]+') do t = type(t) == 'table' and t[part] or nil end
                  if type(t) ~= 'table' then missing[#missing + 1] = paths[i] end
                end
                r = table.concat(missing, ' ')"));
        }

        [Fact]
        public void VehicleData_NewInitAndPerformance_FromLua()
        {
            GarageData();
            Lua(@"local v = Pro.Datas.VehicleData.New()
                v:initVehicleData()
                straight, curve, top, battery = v:getPerformance(1), v:getPerformance(2), v.SpeedMax_Straight, v.m_BatteryPerformance", null);
            Assert.Equal(1 + 4 / 30.0, (double)L["straight"], 4);   // straight 10 + 2*(3-1) = 14 over a need of 10
            Assert.Equal(0.7, (double)L["curve"], 4);               // curve 7 under a need of 10, lost max 10
            Assert.Equal(240 * (0.9 + 0.1 * (1 + 4 / 30.0)), (double)L["top"], 3);
            Assert.Equal(0.6, (double)L["battery"], 4);
        }

        [Fact]
        public void DelegateField_SetFromLuaFunction_IsCalledFromCSharp()
        {
            // A Lua function is assigned to a C# delegate field and then called from C#.
            Lua("v = Pro.Datas.VehicleData.New() n = 0 v.OnBatteryLow = function() n = n + 1 end", null);
            VehicleData v = (VehicleData)L["v"];
            v.OnBatteryLow();
            v.OnBatteryLow();
            // Assigning again replaces the handler rather than adding a second one, so n is 1 + 1
            // + 10 = 12. Lua numbers come back as doubles.
            Lua("v.OnBatteryLow = function() n = n + 10 end", null);
            v.OnBatteryLow();
            Assert.Equal(12.0, L["n"]);
        }

        [Theory]
        [InlineData("Pro.Datas.BuyType", "detail", 1)]
        [InlineData("Pro.Datas.SignAwardType", "energy", 5)]
        public void EnumWrap_ReadsValueAndIntToEnum(string type, string name, int value)
        {
            // IntToEnum on the member's number must give a value equal to the named member, and
            // tostring must give the member's name.
            Lua(string.Format("local E = {0} v = E.{1} w = E.IntToEnum({2}) same = v == w s = tostring(w)", type, name, value), null);
            // Resolves the enum type by its full name from the assembly that defines BuyType.
            Assert.Equal(Enum.Parse(typeof(BuyType).Assembly.GetType(type), name), L["v"]);
            Assert.Equal(true, L["same"]);
            Assert.Equal(name, L["s"]);
        }

        [Theory]
        [InlineData("Pro.Datas.VehicleData.New(1)", "invalid arguments to ctor method")]
        [InlineData("v:getPerformance()", "expects 2")]
        [InlineData("v:getPerformance('fast')", "bad argument #2")]
        [InlineData("v.SpeedMax_Straight = 1", "read-only")]
        public void WrapError_RaisesLuaError_ThatPcallCatches(string statement, string message)
        {
            // Each bad statement runs inside pcall. ok is false and err carries the wrap's
            // message, and after being set shows the chunk kept running, so the failure surfaced
            // as a catchable Lua error.
            Lua("v = Pro.Datas.VehicleData.New() ok, err = pcall(function() " + statement + " end) after = true", null);
            Assert.Equal(false, L["ok"]);
            Assert.Contains(message, (string)L["err"]);
            Assert.Equal(true, L["after"]);
        }

        [Fact]
        public void LevelResult_InitAndDrivePrizeCuts_FromLua()
        {
            LevelConfig config = GarageData();
            config.m_gold_drive = 100;
            config.m_gold_drive_cut = 30;
            // Starting from 100 with cuts of 30, three cuts leave 10. The fourth cut stops at 0
            // instead of going to -20.
            Lua(@"local R = Pro.Level.LevelResult
                R.Init()
                local r = R.Inst
                for i = 1, 3 do r:cutPrize_Drive() end
                after3 = r.m_gold_drive
                r:cutPrize_Drive()
                after4, cut = r.m_gold_drive, r.m_lvConfig.m_gold_drive_cut", null);
            Assert.Equal(10.0, L["after3"]);
            Assert.Equal(0.0, L["after4"]);
            Assert.Equal(30.0, L["cut"]);
            // The C# singleton shows the same 0, so Lua changed the object itself.
            Assert.Equal(0, LevelResult.Inst.m_gold_drive);
        }

        [Fact]
        public void LvResultListener_ReloadsMenuAndGarage_AndCallsLuaResultFunctions()
        {
            GarageData();
            Add<TaskMaster>("TaskMaster", Top);
            Add<AudioMaster>("AudioMaster", Top);
            // Registers the resources the listener reloads: the Menu prefab and the menu's
            // VehicleShow, Enviroment and UI objects.
            EngineHost.RegisterResource("Top/Menu", new GameObject("Menu").AddComponent<Menu>().gameObject);
            foreach (string n in new[] { "VehicleShow", "Enviroment", "UI" }) EngineHost.RegisterResource("menu/" + n, new GameObject(n));
            LevelResult.Init();
            Lua(@"calls = {}
                function finish_level(p) calls[#calls + 1] = 'finish' pct = p end
                function send_level_result(r, p) calls[#calls + 1] = 'send' .. r.m_gold_drive end
                function send_level_result_inside(r) calls[#calls + 1] = 'inside' .. r.m_gold_drive end", null);
            // The listener type is looked up by name in the game assembly and created with
            // nonPublic set to true, so a non-public constructor also works.
            LevelResultListener listener = (LevelResultListener)Activator.CreateInstance(typeof(RotateControl).Assembly.GetType("LvResultListener"), true);
            CYBEVIK_LoadPercent pct = new CYBEVIK_LoadPercent();
            LuaClient.Instance.StartCoroutine(listener.LevelEnd(LevelResult.Inst, pct));
            // Waits until finish_level has been called and has stored the progress object it was
            // given.
            Assert.True(EngineHost.RunUntil(() => L["pct"] != null, 200));
            Assert.Same(pct, L["pct"]);
            // The reloaded Menu sits under Top and has the VehicleShow object as its child.
            Assert.Same(Top, Menu.M_Inst.transform.parent);
            Assert.NotNull(Menu.M_Inst.transform.Find("VehicleShow"));
            EngineHost.RunFrames(3);
            // Up to this point only finish_level has run.
            Assert.Equal("finish", Lua("r = table.concat(calls, ',')"));
            pct.m_percent = 1;
            EngineHost.RunFrames(3);
            CYBEVIK_LoadPercent submit = new CYBEVIK_LoadPercent();
            LuaClient.Instance.StartCoroutine(listener.SubmitLevelResult(LevelResult.Inst, submit));
            // The submit coroutine has already reported complete by the time StartCoroutine
            // returns.
            Assert.Equal(1f, submit.m_percent);
            // Both send functions got the result with its m_gold_drive of 100, after finish_level.
            Assert.Equal("finish,send100,inside100", Lua("r = table.concat(calls, ',')"));
        }

        [Fact]
        public void ScrollIndexCallback3_NamesCellsAndCallsUpdateRankItem()
        {
            LoopVerticalScrollRect list = Add<LoopVerticalScrollRect>("rank");
            list.content = Add<RectTransform>("content", list.transform);
            GameObject cell = new GameObject("cell");
            cell.AddComponent<ScrollIndexCallback3>();
            // The template is inactive, so it runs no callbacks of its own while it is only a
            // prefab source.
            cell.SetActive(false);
            list.prefabSource = cell;
            list.totalCount = 3;
            Lua("items = {} function update_rank_item(i) items[#items + 1] = i end", null);
            // Filling from offset 1 of a total of 3 leaves two cells. The test expects them to
            // report 2 and 3 to update_rank_item and to be named to match.
            list.RefillCells(1);
            Assert.Equal("2,3", Lua("r = table.concat(items, ',')"));
            Assert.Equal(new[] { "Cell_2", "Cell_3" }, Enumerable.Range(0, 2).Select(i => list.content.GetChild(i).name));
        }
    }
}
