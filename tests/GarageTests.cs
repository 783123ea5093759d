/*
 * Drives the garage and menu components, many of them through a Lua state L that each test seeds
 * with callback functions and reads back to see which callbacks fired and with what values. The
 * helpers build the small scene each component looks up by name, publish a LuaTool to Lua, create
 * nested UI paths and make named assets without loading any. Tests step the engine host and check
 * positions, widths, materials and sprites once motion or timers should have settled. The last
 * test boots a race fixture and follows the garage into a loaded level.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using CYBEVIK.Struct.Base;
using LuaInterface;
using Pro.Masters;
using Pro.UI;
using Tests.Support;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class GarageTests : LuaTest
    {
        /// <summary>The garage scene RotateControl finds: EventSystem, ShowPlat, RenderCamera, its own camera.</summary>
        RotateControl Garage()
        {
            Add<EventSystem>("EventSystem");
            new GameObject("ShowPlat");
            Add<Camera>("RenderCamera");
            Camera cam = Add<Camera>("GarageCamera");
            cam.transform.position = new Vector3(0, 2, -10);
            RotateControl rc = cam.gameObject.AddComponent<RotateControl>();
            rc.m_energyPos = new Vector3(-5, 1, -5);
            rc.m_energyAngle = new Vector3(0, 45, 0);
            rc.m_racePos = new Vector3(6, 1, -4);
            rc.m_raceAngle = new Vector3(10, -30, 0);
            // One frame so that RotateControl's start-up lookups run before the tests drive it.
            EngineHost.Step();
            return rc;
        }

        LuaTool Tool()
        {
            LuaTool tool = Add<LuaTool>("LuaTool");
            L["tool"] = tool;
            return tool;
        }

        /// <summary>
        /// Walks a slash-separated path from root, reusing existing children and adding
        /// RectTransforms for missing ones, so several calls can share a prefix such as
        /// VehicleShow/ShowPlat.
        /// </summary>
        static RectTransform Node(Transform root, string path)
        {
            Transform t = root;
            foreach (string part in path.Split('/')) t = t.Find(part) ?? Add<RectTransform>(part, t);
            return (RectTransform)t;
        }

        static T Asset<T>(string name) where T : UnityEngine.Object
        {
            // The non-public constructor yields a named object, which is enough for lookups by
            // name, without loading a real asset.
            T a = (T)Activator.CreateInstance(typeof(T), true);
            a.name = name;
            return a;
        }

        [Fact]
        public void Menu_LoadGarage_ClonesCarEnvironmentAndUiUnderTheMenu()
        {
            Menu menu = Add<Menu>("Menu", Top);
            foreach (string n in new[] { "VehicleShow", "Enviroment", "UI" }) EngineHost.RegisterResource("menu/" + n, new GameObject(n));
            new GameObject("ShowPlat").transform.SetParent(GameObject.Find("VehicleShow").transform);
            menu.LoadGarage();
            // The parts are cloned under the menu in the order VehicleShow, Enviroment, UI, with
            // their children included.
            Assert.Equal(new[] { "VehicleShow", "Enviroment", "UI" }, Enumerable.Range(0, 3).Select(i => menu.transform.GetChild(i).name));
            Assert.NotNull(menu.transform.Find("VehicleShow/ShowPlat"));
        }

        [Fact]
        public void RotateControl_SlidesBetweenViews_AndOnlyTheRaceViewRendersForLua()
        {
            RotateControl rc = Garage();
            Transform cam = rc.transform, render = GameObject.Find("RenderCamera").transform;
            Vector3 startPos = cam.position;
            // The callback counts its calls and keeps both the transform it was passed and
            // LuaTool.m_show_time at that moment.
            Lua("shown = 0 function show_rendertexture(t) shown = shown + 1 shot = t at = LuaTool.m_show_time end", null);
            // Argument 3 sends the camera to the energy view; m_moveFixed serves as the arrival
            // distance.
            rc.CamMoveRight(3);
            Assert.True(EngineHost.RunUntil(() => Vector3.Distance(cam.position, rc.m_energyPos) < rc.m_moveFixed, 600));
            EngineHost.RunFrames(2);
            rc.CamMoveLeft();
            Assert.True(EngineHost.RunUntil(() => Vector3.Distance(cam.position, startPos) < rc.m_moveFixed, 600));
            EngineHost.Step();
            // Back at the start, the rotation is identity again and no render has been shown yet.
            Assert.Equal(0f, Quaternion.Angle(cam.rotation, Quaternion.identity), 3);
            Assert.Equal(0.0, L["shown"]);
            // Argument 5 heads for the race view, the only view that calls show_rendertexture. It
            // passes the RenderCamera transform, moved onto the garage camera, with m_show_time
            // set to the current time, and five more frames add no second call.
            rc.CamMoveRight(5);
            Assert.True(EngineHost.RunUntil(() => (double)L["shown"] > 0, 600));
            Assert.Same(render, L["shot"]);
            Assert.Equal(cam.position, render.position);
            Assert.Equal(Time.time, (double)L["at"], 3);
            EngineHost.RunFrames(5);
            Assert.Equal(1.0, L["shown"]);
        }

        [Fact]
        public void RotateControl_SwipesFromTouchStart_CallLuaOncePerDirection()
        {
            Garage();
            // Each listed function appends its own name, so log shows which callbacks fired and in
            // what order.
            Lua(@"log = {}
                for _, f in ipairs({'close_suit_info', 'handle_click_down', 'handle_click_up', 'show_deform'}) do
                  _G[f] = function() log[#log + 1] = f end
                end", null);
            // Measured from the 500 start, 515 is the one rightward swipe, and 480 and 470 are
            // both leftward. Even so, the log expects each direction once: close_suit_info, then
            // handle_click_up, then handle_click_down, and never show_deform.
            foreach (var (phase, x) in new[] { (TouchPhase.Began, 500f), (TouchPhase.Moved, 495f), (TouchPhase.Moved, 515f), (TouchPhase.Moved, 480f), (TouchPhase.Moved, 470f), (TouchPhase.Ended, 470f) })
            {
                EngineHost.SetTouches(new Touch { phase = phase, position = new Vector2(x, 300) });
                EngineHost.Step();
            }
            Assert.Equal("close_suit_info,handle_click_up,handle_click_down", Lua("r = table.concat(log, ',')"));
        }

        [Theory]
        [InlineData("1.0.3", 0)]
        [InlineData("1.0.4", 1)]
        [InlineData("1.0.3\n", 1)]
        public void RotateControl_CheckVersion_CallsLuaWhenServerTextDiffers(string served, int calls)
        {
            RotateControl rc = Garage();
            Lua("updates = 0 function update_new_version() updates = updates + 1 end", null);
            // The served text is compared as-is with the local 1.0.3. Equal text gives no call,
            // while another version, or even a trailing newline, gives one call.
            rc.CheckVersion("ignored", "1.0.3", new Uri(WriteFile("cdn/version.txt", served)).AbsoluteUri);
            EngineHost.RunFrames(3);
            Assert.Equal((double)calls, L["updates"]);
        }

        [Fact]
        public void RotateControl_TokenFile_WrittenFromLuaTable_ReadBackIntoLua()
        {
            RotateControl rc = Garage();
            string path = Application.persistentDataPath + "/user/token.txt";
            // read_token_file gets a .NET string array, and the callback logs its length plus the
            // first two lines when there are any.
            Lua(@"got = {} t = {'abc123', 42}
                function read_token_file(lines) got[#got + 1] = lines.Length .. (lines.Length > 0 and ':' .. lines[0] .. '|' .. lines[1] or '') end", null);
            // Reading before the file exists passes an empty array, logged as 0. The write stores
            // each table entry as a line, with 42 as text, so the second read logs 2:abc123|42.
            rc.ReadFromTokenFile(path);
            rc.WriteToTokenFile(path, (LuaTable)L["t"]);
            rc.ReadFromTokenFile(path);
            Assert.Equal(new[] { "abc123", "42" }, File.ReadAllLines(path));
            Assert.Equal("0,2:abc123|42", Lua("r = table.concat(got, ',')"));
        }

        [Fact]
        public void CenterOnChild_WidensAndCentresTheChosenLevel_TellsLua_AndSnapsAfterDrag()
        {
            RectTransform view = Add<RectTransform>("levels");
            view.sizeDelta = new Vector2(800, 200);
            ScrollRect scroll = view.gameObject.AddComponent<ScrollRect>();
            CenterOnChild centre = view.gameObject.AddComponent<CenterOnChild>();
            centre.m_max_width = 300;
            centre.m_min_width = 200;
            scroll.content = Add<RectTransform>("content", view);
            scroll.content.gameObject.AddComponent<HorizontalLayoutGroup>().spacing = 10;
            LayoutElement[] levels = Enumerable.Range(1, 4).Select(i => Add<LayoutElement>("level" + i, scroll.content)).ToArray();
            L["c"] = centre;
            // change_level_width receives 1-based level ids, with -1 when none was set, plus the
            // tween time. SetMaxId(2) centres the second level, levels[1].
            Lua(@"widths = {}
                function change_level_width(old, new, time) widths[#widths + 1] = ('%d>%d@%.1f'):format(old, new, time) end
                c:InitData()
                c.onCenter = c.onCenter + function(go) centred = go end
                c:SetMaxId(2)", null);
            EngineHost.RunFrames(20);
            Assert.Equal(40f, scroll.content.localPosition.x, 2);   // 400 - 100 - (150 + 100 + 10)
            Assert.Equal(300f, levels[1].preferredWidth);
            Lua("c:MoveRight()", null);
            EngineHost.RunFrames(20);
            // Content x is 400, half the view, minus the chosen level's centre within the content.
            // With level 3 now 300 wide and level 2 back to 200, that centre is 200+10+200+10+150
            // = 570, so x = -170.
            Assert.Equal(-170f, scroll.content.localPosition.x, 2);
            Assert.Equal(new[] { 200f, 300f }, new[] { levels[1].preferredWidth, levels[2].preferredWidth });
            // At x 280 the view centre falls 120 into the content, inside the 200-wide first
            // level. The snap widens that level to 300 and centres it at 400 - 150 = 250, and
            // onCenter reports it.
            scroll.content.localPosition = new Vector3(280, 0, 0);
            centre.OnDrag(null);
            centre.OnEndDrag(null);
            EngineHost.RunFrames(25);
            Assert.Same(levels[0].gameObject, L["centred"]);
            Assert.Equal(250f, scroll.content.localPosition.x, 2);
            Assert.True(scroll.inertia);
            // One width change per selection: none to 2, then 2 to 3, then 3 to 1, each with time
            // 0.2.
            Assert.Equal("-1>2@0.2,2>3@0.2,3>1@0.2", Lua("r = table.concat(widths, ',')"));
        }

        [Theory]
        [InlineData(1002, "front2")]
        [InlineData(3001, "battery1")]
        [InlineData(6001, "money1")]
        [InlineData(1003, null)]
        [InlineData(7001, null)]
        public void PartIcon_SpriteByCategoryThousandsAndOneBasedIndex(int id, string sprite)
        {
            PartIcon icons = Add<PartIcon>("PartIcon");
            Set(icons, "m_front", new[] { Asset<Sprite>("front1"), Asset<Sprite>("front2") });
            Set(icons, "m_battery", new[] { Asset<Sprite>("battery1") });
            Set(icons, "m_money", new[] { Asset<Sprite>("money1") });
            // Ids read as a category in the thousands plus a 1-based index: 1002 is the second
            // front sprite, and 3001 and 6001 are the first battery and money sprites. 1003 runs
            // past the two front sprites and category 7 has no array, so both give null. A bare
            // RotateControl still reaches the PartIcon added above.
            Sprite got = new GameObject().AddComponent<RotateControl>().GetSprite(id);
            Assert.Equal(sprite, got == null ? null : got.name);
        }

        [Fact]
        public void SkillSuit_IconByName_ThroughLuaTool()
        {
            Sprite teleport = Asset<Sprite>("teleport");
            Set(Add<SkillSuit>("SkillSuit", Top), "m_all_icons", new[] { Asset<Sprite>("shield"), teleport });
            Tool();
            // Repeated lookups by name return the same sprite; an unknown name gives nil, which
            // reads back as null.
            Lua("a, b, c = tool:GetLevelIcon('teleport'), tool:GetLevelIcon('teleport'), tool:GetLevelIcon('nitro')", null);
            Assert.Same(teleport, L["a"]);
            Assert.Same(teleport, L["b"]);
            Assert.Null(L["c"]);
        }

        [Theory]
        [InlineData(0.75, 7)]
        [InlineData(1.4, 10)]
        [InlineData(-0.2, 0)]
        public void BatteryShow_FromLua_LightsOneImagePerTenth(double ratio, int lit)
        {
            BatteryShow show = Add<BatteryShow>("battery");
            // Ten child images give one cell per tenth: 0.75 lights 7, 1.4 is capped at all 10,
            // and -0.2 lights none.
            Image[] images = Enumerable.Range(0, 10).Select(i => Add<Image>("cell" + i, show.transform)).ToArray();
            L["bs"] = show;
            L["ratio"] = ratio;
            Lua("bs:ShowBatteryValue(ratio)", null);
            Assert.Equal(Enumerable.Range(0, 10).Select(i => i < lit), images.Select(i => i.enabled));
        }

        [Fact]
        public void LuaTool_MD5Encrypt_GivesLowercaseHexWithLeadingZeros()
        {
            Tool();
            // This is the standard MD5 digest of abc. Its second byte is 0x01, so each byte has to
            // be written as two lowercase hex digits.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Lua("r = tool:MD5Encrypt('abc')"));
        }

        [Theory]
        [InlineData(true, "cached")]
        [InlineData(false, "zero")]
        public void LuaTool_ReadFromPb_ReadsTheCacheFile_ElseTheZeroNetResource(bool cached, string expected)
        {
            // The cached copy sits under the persistent folder at the requested relative path;
            // without it, the ZeroNet resource bytes come back instead.
            if (cached) WriteFile("persistent/abc/proto/game.pb", "cached");
            WriteFile("Resources/ZeroNet.bytes", "zero");
            Tool();
            Assert.Equal(expected, Encoding.UTF8.GetString(((ByteBuffer)Lua("r = tool:ReadFromPb('proto/game.pb')")).ToBytes()));
        }

        [Fact]
        public void LuaTool_ChangeCarMat_FlashesOnePart_RestartsOnTheNext_AndRestoresAfterTenSeconds()
        {
            Menu.M_Inst = Add<Menu>("Menu", Top);
            Texture tex = new Texture2D(4, 4);
            // FrontWheel holds the tyre and Drive holds the motor; the tyre's texture must survive
            // the flash.
            MeshRenderer tyre = Add<MeshRenderer>("tyre", Node(Menu.M_Inst.transform, "VehicleShow/ShowPlat/FrontWheel"));
            MeshRenderer motor = Add<MeshRenderer>("motor", Node(Menu.M_Inst.transform, "VehicleShow/ShowPlat/Drive"));
            Material tyreMat = new Material(Asset<Shader>("std")) { mainTexture = tex }, motorMat = new Material(Asset<Shader>("std"));
            tyre.sharedMaterial = tyreMat;
            motor.sharedMaterial = motorMat;
            Tool().m_change_shader = Asset<Shader>("flash");
            // A part index with no node flashes nothing, and the next flash still works.
            Lua("tool:ChangeCarMat(7, 10)", null);
            EngineHost.Step();
            // Part 1 swaps only the tyre to a flash-shader material that keeps its main texture.
            Lua("tool:ChangeCarMat(1, 10)", null);
            Assert.Equal("flash", tyre.sharedMaterial.shader.name);
            Assert.Same(tex, tyre.sharedMaterial.mainTexture);
            Assert.Same(motorMat, motor.sharedMaterial);
            EngineHost.RunFrames(120);
            // Flashing part 4 restores the tyre's own material at once, then flashes the motor.
            Lua("tool:ChangeCarMat(4, 10)", null);
            Assert.Same(tyreMat, tyre.sharedMaterial);
            Assert.Equal("flash", motor.sharedMaterial.shader.name);
            // The motor gets its material back 10 s after its flash began, at about 12 s of game
            // time, so that flash started near 2 s.
            Assert.True(EngineHost.RunUntil(() => motor.sharedMaterial == motorMat, 900));
            Assert.Equal(12f, Time.time, 1);
        }

        [Fact]
        public void LuaTool_RegisterBagBtn_RegistersTheIndexedSlotsWithTheTutorial()
        {
            Menu.M_Inst = Add<Menu>("Menu", Top);
            TutorialMaster.M_Inst = Add<TutorialMaster>("TutorialMaster", Top);
            string bag = "UI/UILayer/NormalRoot/ui_storehouse/design/bag/";
            // front_1 exists so that index 2 must pick front_2 rather than simply the first slot.
            Node(Menu.M_Inst.transform, bag + "frontbag/contents/front_1");
            RectTransform front = Node(Menu.M_Inst.transform, bag + "frontbag/contents/front_2");
            RectTransform rear = Node(Menu.M_Inst.transform, bag + "rearbag/contents/rear_3");
            RectTransform rearBtn = Node(Menu.M_Inst.transform, bag + "rearbtn/rear");
            Tool();
            // Expected registrations: front_2 as btn_front2, rear_3 as btn_rear2, and the rear bag
            // button as btn_rearbag.
            Lua("tool:RegisterBagBtn(2, 3)", null);
            Assert.Same(front, TutorialMaster.M_Inst.getButton("btn_front2").m_transform);
            Assert.Same(rear, TutorialMaster.M_Inst.getButton("btn_rear2").m_transform);
            Assert.Same(rearBtn, TutorialMaster.M_Inst.getButton("btn_rearbag").m_transform);
        }

        [Theory]
        [InlineData(true, false, 1, 0, 45)]
        [InlineData(true, true, 1, 0, 315)]
        [InlineData(false, false, 0.7071, 0.7071, 45)]
        public void UIRotate_SpinsInPlaceOrOrbitsTheParent(bool self, bool clockwise, float x, float y, float angle)
        {
            UIRotate spin = Add<UIRotate>("spinner", new GameObject("hub").transform);
            spin.transform.localPosition = new Vector3(1, 0, 0);
            spin.m_speed = 90;
            spin.m_rotateSelf = self;
            spin.m_rotateShun = clockwise;
            // The spinner sits one unit right of a hub at the origin, and the expected 45 degrees
            // is 90 per second over the half second these frames span. Self-spin keeps the
            // position at (1,0) and reads 315 when clockwise; orbiting carries it to (cos 45, sin
            // 45).
            EngineHost.RunFrames(30);
            Assert.Equal(x, spin.transform.position.x, 3);
            Assert.Equal(y, spin.transform.position.y, 3);
            Assert.Equal(angle, spin.transform.eulerAngles.z, 1);
        }

        [Theory]
        [InlineData(700, 350)]
        [InlineData(580, 10)]
        public void PanelRotate_ClickOnOneHalf_SnapsToTheOtherSide(float mouseX, float yaw)
        {
            PanelRotate panel = Add<PanelRotate>("panel");
            // The panel centre is at x 640. A click at 700, on the right half, snaps to yaw 350; a
            // click at 580, on the left half, snaps to 10.
            panel.transform.position = new Vector3(640, 360, 0);
            panel.mLoopOnceTime = 100;
            EngineHost.Step();
            EngineHost.MousePosition = new Vector3(mouseX, 360, 0);
            panel.GetComponent<Button>().onClick.Invoke();
            EngineHost.Step();
            Assert.True(EngineHost.RunUntil(() => Quaternion.Angle(panel.transform.rotation, Quaternion.Euler(0, yaw, 0)) < 0.01f, 60));
        }

        // The boot finds a Menu and loads the garage instead of a race; StartGame in the garage then drops
        // the menu and races the asked level (level 0 cannot load) with the garage's result listener.
        [Fact]
        public void RotateControl_StartGame_InTheBootedGarage_LoadsTheAskedLevel()
        {
            SharedMasters shared = RaceFixture.Scene();
            // TopRoot points at the shared masters' parent so that node lookups resolve inside the
            // race fixture.
            CYBEVIK_NodeUtil.TopRoot = shared.transform.parent;
            // Level 1 is named Ring, so the loaded map name shows which level StartGame picked.
            RaceFixture.Set(RaceFixture.Store.Find("LevelsMaster").GetComponent<LevelMaster>(), "m_AllLevelNames", new[] { new LevelName("Gone", "", 0), new LevelName("Ring", "", 0) });
            RaceFixture.Prefab("Masters/GameStarter");
            new GameObject("ShowPlat").transform.SetParent(RaceFixture.Prefab("menu/VehicleShow").transform);
            Transform env = RaceFixture.Prefab("menu/Enviroment").transform;
            Add<Camera>("RenderCamera", env);
            Add<Camera>("GarageCamera", env).gameObject.AddComponent<RotateControl>();
            Add<EventSystem>("EventSystem", RaceFixture.Prefab("menu/UI").transform);
            Menu menu = Add<Menu>("Menu", shared.transform.parent);
            LevelMaster.M_CurrentLevelID = 0;
            // Boot is done once the menu has initialised and the loading screen is hidden, with no
            // level loaded yet.
            Assert.True(EngineHost.RunUntil(() => menu.IsAllInited && !shared.transform.Find("LoadMaster/Loading").gameObject.activeSelf, 100));
            RotateControl garage = menu.GetComponentInChildren<RotateControl>();
            Assert.False(RacingMasters.ReachState(RacingState.LevelLoaded));

            garage.StartGame(1);
            Assert.True(EngineHost.RunUntil(() => RacingMasters.ReachState(RacingState.AllLoaded), 300));
            Assert.True(menu == null && Menu.M_Inst == null);
            Assert.Equal(1, LevelMaster.M_CurrentLevelID);
            Assert.Equal("Ring", LevelMaster.M_Inst.CurrentLevelConfig.m_mapName);
            Assert.Equal(2, VehicleMaster.M_Inst.AllVehicles.Count);
            Assert.Equal("LvResultListener", typeof(SharedMasters).GetField("M_LevelResultListener", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null).GetType().Name);
        }
    }
}
