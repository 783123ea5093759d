/*
 * Builds a small race scene out of registered templates and runs it frame by frame for end-to-end
 * race tests. Scene clears static caches, sets a 0.02 s frame step, registers the masters, the
 * level, the car and the UI pages as templates under one inactive holder, and only then creates
 * TopRoot with the app and SharedMasters, whose LoadMaster starts with uis/Loading. Loaded, RunTo
 * and Shown poll EngineHost.RunUntil with frame limits and throw once a limit is hit, while Press
 * and Click feed input to the running scene. Listener records the result calls SharedMasters
 * makes, and the holder behind Store is shared by every template.
 */
using System;
using System.Reflection;
using CYBEVIK.App;
using CYBEVIK.Asset;
using CYBEVIK.Data;
using CYBEVIK.UserInterface;
using Pro.Effects;
using FluffyUnderware.Curvy;
using Pro.Datas;
using Pro.Drive;
using Pro.Level;
using Pro.Masters;
using Pro.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Tests.Support
{
    /// <summary>
    /// The race's prefabs as small stand-ins: TopRoot/SharedMasters, the masters, a level "Ring" (square closed
    /// spline, 400 m lap; the player and AI cars in vehiclesConfig), the car "vehicle_car" and the uis/Page_* pages
    /// (plus uis/Loading). Templates sit under an inactive holder and are registered with EngineHost.RegisterResource.
    /// </summary>
    public static class RaceFixture
    {
        /// <summary>Builds the scene and runs frames until the race has loaded (AllLoaded) and the loading page is gone.</summary>
        public static SharedMasters Loaded(int aiCars = 1)
        {
            var shared = Scene(aiCars);
            // Both conditions must hold: RacingMasters at AllLoaded and the loading page inactive.
            // At 0.02 s a frame, 300 frames is 6 s of race time. The Find has no null check, so
            // LoadMaster/Loading must already exist on every polled frame.
            if (!EngineHost.RunUntil(() => RacingMasters.ReachState(RacingState.AllLoaded) && !shared.transform.Find("LoadMaster/Loading").gameObject.activeSelf, 300))
                throw new Exception("race did not load");
            return shared;
        }

        /// <summary>Runs frames until the state is reached (the camera orbit and the countdown take about 5 s).</summary>
        public static void RunTo(RacingState state)
        {
            // 600 frames at Scene's 0.02 s step is 12 s, more than the roughly 5 s the orbit and
            // countdown take.
            if (!EngineHost.RunUntil(() => RacingMasters.ReachState(state), 600)) throw new Exception("race did not reach " + state);
        }

        /// <summary>Presses a virtual button for the next frame.</summary>
        public static void Press(string button)
        {
            // The down event is raised first. The value is then cleared before it is set, so each
            // Press starts from a released button even when an earlier Press left it held.
            CYBEVIK.CrossPlatformInput.CrossPlatformInputManager.OnButtonDown(button);
            var b = CYBEVIK.CrossPlatformInput.CrossPlatformInputManager.VirtualButtonOfName(button);
            b.SetValue(false);
            b.SetValue(true);
        }

        /// <summary>Runs frames until the page is the current one and has been shown.</summary>
        public static void Shown(Page_Base page)
        {
            // Needs both: the page is the current one and isShown reports true. 30 frames is 0.6 s
            // at Scene's step.
            if (!EngineHost.RunUntil(() => Page_Base.M_PageCurrent == page && page.isShown(), 30)) throw new Exception(page.name + " not shown");
        }

        /// <summary>Clicks the Button at path under root (only an active, interactable one reacts).</summary>
        public static void Click(Component root, string path) => root.transform.Find(path).GetComponent<Button>().OnPointerClick(null);

        /// <summary>Records the listener calls of SharedMasters; each finishes at once.</summary>
        public class Listener : Pro.LevelResultListener
        {
            /// <summary>
            /// Call names in the order they were made: "submit", "end" or "battery".
            /// </summary>
            public readonly System.Collections.Generic.List<string> Calls = new System.Collections.Generic.List<string>();
            /// <summary>
            /// Holds the last result passed in. A "battery" call sets it back to null.
            /// </summary>
            public LevelResult Result;
            /// <summary>
            /// Records the call and sets any given progress to full. The yield break ends the
            /// coroutine on its first step, so the caller sees each call finish at once.
            /// </summary>
            System.Collections.IEnumerator Done(string call, LevelResult r, Pro.Asset.CYBEVIK_LoadPercent p)
            {
                Calls.Add(call); Result = r; p?.set(1); yield break;
            }
            public System.Collections.IEnumerator SubmitLevelResult(LevelResult r, Pro.Asset.CYBEVIK_LoadPercent p) => Done("submit", r, p);
            public System.Collections.IEnumerator LevelEnd(LevelResult r, Pro.Asset.CYBEVIK_LoadPercent p) => Done("end", r, p);
            public System.Collections.IEnumerator SubmitBatteryAndDiamond() => Done("battery", null, null);
        }

        /// <summary>
        /// Static, so the holder outlives a single Scene call and every Prefab call puts its
        /// template under the same one.
        /// </summary>
        static Transform s_store;

        public static Transform Store
        {
            get
            {
                // UnityEngine.Object's equality also treats a destroyed holder as null, so a new
                // inactive holder is made after one is destroyed. Keeping it inactive stops the
                // templates' components from starting while they sit there.
                if (s_store == null) { var g = new GameObject("_prefabs_"); g.SetActive(false); s_store = g.transform; }
                return s_store;
            }
        }

        public static GameObject Node(Transform parent, string name, params Type[] comps)
        {
            // Every node gets a RectTransform. The casts at 608 and 697 and the Get<RectTransform>
            // at 719 rely on this and would throw without it. SetParent(parent, false) keeps the
            // node's local position rather than its world position.
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var t in comps) go.AddComponent(t);
            return go;
        }

        public static GameObject Node(GameObject parent, string name, params Type[] comps) => Node(parent.transform, name, comps);

        /// <summary>A template under the holder, registered at path; named after the path's last part.</summary>
        public static GameObject Prefab(string path, params Type[] comps)
        {
            // The name is the text after the last slash; a path with no slash keeps its whole
            // text, since LastIndexOf gives -1. For example "uis/Page_Win" gives "Page_Win", which
            // is how Store.Find reaches templates at 712 and 714.
            var go = Node(Store, path.Substring(path.LastIndexOf('/') + 1), comps);
            EngineHost.RegisterResource(path, go);
            return go;
        }

        public static void Set(object o, string field, object value) => Fields.Set(o, field, value);
        public static T Get<T>(object o, string field) => Fields.Get<T>(o, field);

        /// <summary>Resets the game's static caches that outlive an engine reset.</summary>
        public static void ResetStatics()
        {
            // Each line clears state that EngineHost.Reset does not: cached resources, the
            // combined vehicle table, the race state, the result listener, the app's clock values
            // and the tutorial progress.
            CYBEVIK_Resource.ClearCachedResources();
            Vehicle.ClearCombinedTable();
            RacingMasters.SetState(RacingState.NotReady);
            SharedMasters.SetResultListener(null);
            // The chained assignment sets all four clock values to 0.
            CYBEVIK_App.deltaTime = CYBEVIK_App.fixedDeltaTime = CYBEVIK_App.realDeltaTime = CYBEVIK_App.realtimeSinceStartup = 0;
            LevelMaster.M_TurorialProcess = 0;
        }

        /// <summary>
        /// TopRoot with the app and SharedMasters (its LoadMaster showing uis/Loading), every race prefab registered;
        /// one frame per fixed step. The player starts at z=10, the AI cars 10 m apart ahead of it.
        /// </summary>
        public static SharedMasters Scene(int aiCars = 1)
        {
            // Runs before anything is registered, so cached resources from an earlier test cannot
            // hand back old templates.
            ResetStatics();
            // A 0.02 s frame gives 50 frames per simulated second. The frame limits in Loaded,
            // RunTo and Shown are counted at this step.
            EngineHost.FrameDeltaTime = 0.02f;
            Masters();
            Level(aiCars);
            Car();
            Pages();
            // The loading page: an indicator with a tip text and a loadingBar holding loadingPct.
            var loading = Prefab("uis/Loading");
            var ind = Node(loading, "indicator", typeof(UIIndicator));
            Node(ind, "tip", typeof(Text));
            Node(Node(ind, "loadingBar"), "loadingPct");
            // Made only after every template is registered, so SharedMasters and LoadMaster start
            // with all race paths already in place.
            var top = new GameObject("TopRoot", typeof(RectTransform));
            top.AddComponent<CYBEVIK_App>();
            var shared = Node(top.transform, "SharedMasters", typeof(SharedMasters));
            Node(shared, "LoadMaster", typeof(LoadMaster)).GetComponent<LoadMaster>().m_paths = new[] { "uis/Loading" };
            return shared.GetComponent<SharedMasters>();
        }

        static void Masters()
        {
            Data();
            Tutorial();
            Prefab("Masters/Audio/AudioMaster", typeof(AudioMaster));
            Prefab("Masters/EconomyMaster", typeof(EconomyMaster));
            Prefab("Masters/PhysicsMaster", typeof(PhysicsMaster));
            var lm = Prefab("Masters/LevelsMaster", typeof(LevelMaster)).GetComponent<LevelMaster>();
            // A single level name. Map "Ring" with config ID 0 matches the template path
            // Levels/Ring/LvConfig_0 registered in Level.
            Set(lm, "m_AllLevelNames", new[] { new LevelName { m_mapName = "Ring", m_chineseName = "环", m_configID = 0 } });
            Prefab("Masters/TaskMaster", typeof(TaskMaster));
            // RacingMasters sits on its own template at Top/Masters, apart from the other masters.
            Prefab("Top/Masters", typeof(RacingMasters));
            var cam = Prefab("Masters/MainCamera", typeof(CameraControl));
            Node(cam, "near", typeof(Camera));
            Prefab("Masters/EffectsMaster", typeof(EffectsMaster));
            Prefab("Masters/WeaponsMaster", typeof(WeaponsMaster));
            Prefab("Masters/VehiclesMaster", typeof(VehicleMaster));
            Prefab("effects/Explosion_Mass", typeof(Pro.Effects.SoloEffect));
            // Eight weapons, each registered at props/weapons/weapon_<name> with its weapon
            // component on the root.
            var weapons = new[] { ("missle", typeof(Pro.Prop.Missle)), ("rush", typeof(Pro.Prop.Rush)), ("hood", typeof(Pro.Prop.Hood)),
                ("flyBug", typeof(Pro.Prop.FlyBug)), ("ballastic", typeof(Pro.Prop.Ballastic)), ("diamond", typeof(Pro.Prop.Diamond)),
                ("tornado", typeof(Pro.Prop.Tornado)), ("mine", typeof(Pro.Prop.Mine)) };
            foreach (var (name, type) in weapons) Prefab("props/weapons/weapon_" + name, type);
        }

        /// <summary>DataRoot with one part of each kind, all named "car" (the shell names the model), and the pack.</summary>
        static void Data()
        {
            var root = Prefab("Masters/DataMaster", typeof(DataRoot));
            var parts = Node(root, "VehicleParts", typeof(DataHolder_VehicleParts));
            var kinds = new[] { ("Front", typeof(DataHolder_Front)), ("Rear", typeof(DataHolder_Rear)), ("Battery", typeof(DataHolder_Battery)),
                ("Motor", typeof(DataHolder_Motor)), ("Shell", typeof(DataHolder_Shell)) };
            // Motor's container gets MotorUpgrade and Shell's gets ShellUpgrade; the other three
            // get empty holders. Each container then has a child "car" with that kind's part
            // holder.
            foreach (var (kind, holder) in kinds)
                Node(Node(parts, kind, kind == "Motor" ? typeof(DataHolder_MotorUpgrade) : kind == "Shell" ? typeof(DataHolder_ShellUpgrade) : typeof(CYBEVIK_DataHolderEmpty)), "car", holder);
            // includeInactive is true because the template sits under the inactive holder. Without
            // it the lookup would skip the battery holder.
            var battery = root.GetComponentInChildren<DataHolder_Battery>(true).m_data;
            battery.m_Battery = new CYBEVIK_DataValue(100);
            battery.m_Speed = new CYBEVIK_DataValue(100);
            var pack = Node(root, "Pack", typeof(DataHolder_Pack)).GetComponent<DataHolder_Pack>().m_data;
            // One entry, level 0, for each kind's single part. These are set through Fields, which
            // also reaches non-public fields.
            foreach (var f in new[] { "m_frontLevels", "m_rearLevels", "m_batteryLevels", "m_motorLevels", "m_shellLevels" }) Set(pack, f, new int[1]);
            // One battery power and one shell durability value, both full at 100, for the one car.
            pack.m_batteryPower = new[] { 100f };
            pack.m_shellDurability = new[] { 100f };
        }

        static void Tutorial()
        {
            var tm = Prefab("Masters/TutorialMaster", typeof(TutorialMaster));
            var ui = Node(tm, "UI");
            Node(ui, "BG");
            Node(Node(ui, "FG", typeof(Image)), "round", typeof(MoveAnim));
            // A right-side dialog with two icon children and a talk box that holds the upper text
            // and the typed text.
            var d = Node(tm, "dialog_right", typeof(Dialog)).GetComponent<Dialog>();
            d.m_child = new[] { Node(d.gameObject, "icon0"), Node(d.gameObject, "icon1") };
            d.m_talk = (RectTransform)Node(d.gameObject, "talk").transform;
            d.m_up_text = Node(d.m_talk, "up", typeof(Text)).GetComponent<Text>();
            d.m_text = Node(d.m_talk, "text", typeof(TypewriterEffect)).GetComponent<Text>();
            Node(tm, "pieces");
        }

        /// <summary>Level "Ring": a closed square spline 100 m a side, a cross whose segments start 12 m apart, config 0 (2 laps).</summary>
        static void Level(int aiCars)
        {
            var path = Prefab("Levels/Ring/LvPath");
            // MainRoad/Path_MainRoad is a closed square. Its four corners are 100 m apart, so one
            // lap is 4 × 100 = 400 m.
            var road = Node(Node(path, "MainRoad"), "Path_MainRoad", typeof(CurvySpline));
            road.GetComponent<CurvySpline>().Closed = true;
            foreach (var p in new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 100), new Vector3(100, 0, 100), new Vector3(100, 0, 0) })
                Node(road, "cp", typeof(CurvySplineSegment)).transform.position = p;
            // Finds the MainRoad node made at 618, so the cross sits beside the road under the
            // same parent.
            var cross = Node(path.transform.Find("MainRoad"), "Cross_MainRoad", typeof(CurvySpline));
            // Cross points at x = −12, 0 and 12, so each segment starts 12 m after the one before.
            foreach (var x in new[] { -12f, 0, 12 }) Node(cross, "cp", typeof(CurvySplineSegment)).transform.position = new Vector3(x, 0, 0);
            Node(path, "navi", typeof(CYBEVIK.Util.Curcy.NaviPath));
            // Only plain holders: kept active (as a prefab asset is) so lookups on the asset itself find its children.
            var cfg = Prefab("Levels/Ring/LvConfig_0", typeof(LevelConfigEx));
            // Detached from the holder, the config is no longer reachable through Store.Find, only
            // through its registered path.
            cfg.transform.SetParent(null);
            // Two laps of 400 m make an 800 m race.
            cfg.GetComponent<LevelConfigEx>().m_data.m_loopCount = 2;
            cfg.GetComponent<LevelConfigEx>().m_data.m_gold_rank = new[] { 300, 200, 100 };
            Node(cfg, "ai", typeof(AIAdjustment));
            Node(cfg, "FinishLine");
            var cars = Node(cfg, "vehiclesConfig");
            // The player's config sets no model name, only m_isAI false and a start at z = 10, 0.5
            // m up.
            var player = Node(cars, "player", typeof(VehicleConfig)).GetComponent<VehicleConfig>();
            player.m_isAI = false;
            player.transform.position = new Vector3(0, 0.5f, 10);
            // AI car i starts at z = 10 + 10·i: with aiCars = 2 they stand at 20 and 30. With
            // aiCars = 0 the loop adds none.
            for (int i = 1; i <= aiCars; i++)
            {
                var ai = Node(cars, "ai" + i, typeof(VehicleConfig)).GetComponent<VehicleConfig>();
                ai.m_modelName = "car";
                ai.transform.position = new Vector3(0, 0.5f, 10 + 10 * i);
            }
            // Both map templates are empty nodes; the level only needs the paths to resolve.
            Prefab("Levels/Ring/Map");
            Prefab("Levels/Ring/Map_static");
        }

        /// <summary>The car "vehicle_car" and the shared sounds/colliders/effects holders the car loads.</summary>
        static void Car()
        {
            // Unlike DriveFixture's car, this one has a plain Motor and no wheels or transmission.
            var car = Prefab("Vehicles/vehicle_car", typeof(Rigidbody), typeof(Vehicle), typeof(VehicleAssist), typeof(CYBEVIK.Util.CYBEVIK_LodIOC));
            Node(car, "body");
            Node(car, "motor", typeof(Motor));
            Node(car, "nitro_bar");
            Node(car, "weapon", typeof(Pro.Prop.WeaponOperator));
            Node(Prefab("Vehicles/sounds"), "crash", typeof(AudioSource));
            var cols = Prefab("Vehicles/colliders");
            // Three MeshColliders named front, mid and rear, loaded from the shared colliders
            // template.
            foreach (var c in new[] { "frontcollider", "midcollider", "rearcollider" }) Node(cols, c, typeof(MeshCollider));
            var fx = Prefab("Vehicles/effects");
            Node(fx, "Enviro");
            var lines = Node(fx, "speedLines", typeof(SpeedLineControler));
            Node(lines, "common"); Node(lines, "rush");
        }

        /// <summary>UIPages and the uis/Page_* pages with the child nodes each page looks up.</summary>
        static void Pages()
        {
            Prefab("Top/UIPages", typeof(UIPages), typeof(Canvas));
            var pp = Prefab("uis/Page_Playing", typeof(Page_Playing)).GetComponent<Page_Playing>();
            // Local helper: makes a node carrying T under parent and returns that component.
            T N<T>(GameObject parent, string name) where T : Component => Node(parent, name, typeof(T)).GetComponent<T>();
            var g = pp.gameObject;
            pp.m_speedNumber = N<Text>(g, "speed");
            pp.m_timeNum_minute = N<Text>(g, "min");
            pp.m_timeNum_second = N<Text>(g, "sec");
            pp.m_timeNum_millisecond = N<Text>(g, "ms");
            pp.m_batteryBar = N<PicBar>(g, "battery");
            pp.m_batteryBarBg = N<Image>(g, "batteryBg");
            pp.m_batteryBarBg_Low = N<Image>(g, "batteryBgLow");
            pp.m_batteryLowFlasher = N<PicFlasher>(g, "low");
            pp.m_batteryVeryLowFlasher = N<PicFlasher>(g, "veryLow");
            pp.m_rankNumber = N<PicNumber>(g, "rank");
            pp.m_rankTotal = N<PicNumber>(g, "rankTotal");
            pp.m_loopCurrent = N<PicNumber>(g, "loop");
            pp.m_loopCountNumber = N<PicNumber>(g, "loopCount");
            pp.m_revertedFlag = N<Image>(g, "reverted");
            pp.m_stuckedFlag = N<Image>(g, "stucked");
            pp.m_aimer_green = N<Image>(g, "aimGreen");
            pp.m_aimer_red = N<Image>(g, "aimRed");
            pp.m_aiTotalAdjustSlider = N<Slider>(g, "aiSlider");
            pp.m_aiTotalAdjustTxt = N<Text>(g, "aiText");
            pp.m_weaponIcon = N<RollImage>(g, "WeaponView");
            // Eight null sprites, so icon lookups by index from 0 to 7 stay in range.
            pp.m_weaponIcon.m_spriteIcons = new Sprite[8];
            pp.m_nitroBarView = N<NitroBarView>(g, "NitroBarView");
            // The nitro bar view also gets a Button, so it can be pressed like the other controls.
            pp.m_nitroBarView.gameObject.AddComponent<Button>();
            Node(pp.m_nitroBarView.gameObject, "bar", typeof(Image));
            Node(pp.m_nitroBarView.gameObject, "bar_fg", typeof(Image));
            pp.m_accountDown = N<AccountDown>(g, "account");
            // Three countdown digit images, inactive until the countdown turns them on.
            for (int i = 0; i < 3; i++) Node(pp.m_accountDown.gameObject, "n" + i, typeof(Image)).SetActive(false);
            pp.m_pathTrendView = (RectTransform)Node(g, "trend").transform;
            for (int i = 0; i < 3; i++) Node(pp.m_pathTrendView, "t" + i, typeof(Image));
            Node(g, "Ctrl_Pause", typeof(Button));
            var icons = Node(g, "awatars", typeof(AwatarIcons));
            var template = Node(icons, "IconTemplate");
            foreach (var n in new[] { "frontConnect", "behindConnect" }) Node(template, n);
            Node(template, "Icon", typeof(Image));
            var portraits = Node(icons, "portraits");
            Node(portraits, "p0", typeof(Image));
            // m_portraitList takes the portraits GameObject itself, set through Fields.
            Set(icons.GetComponent<AwatarIcons>(), "m_portraitList", portraits);

            var paused = Prefab("uis/Page_Paused", typeof(Page_Paused));
            // Path reuses All/Panel/Panel_buttons after the first button, so all three buttons
            // share one panel.
            foreach (var b in new[] { "button_continue", "button_restart", "button_exit" })
                Path(paused, "All/Panel/Panel_buttons/" + b, typeof(Button));
            foreach (var d in new[] { "uis/Dialog_Restart", "uis/Dialog_ExitGame" })
                Prefab(d, typeof(Page_Dialog)).GetComponent<Page_Dialog>().m_buttonConfirm = N<Button>(Store.Find(d.Substring(4)).gameObject, "ok");
            EndPage<Page_Win>("uis/Page_Win");
            var win = Store.Find("Page_Win").GetComponent<Page_Win>();
            Set(win, "m_stars", N<PicBar>(win.gameObject, "stars"));
            var fail = EndPage<Page_Fail>("uis/Page_Fail");
            // Each field gets a child node named after it, and the field is set to that node's
            // transform.
            foreach (var f in new[] { "m_StaightPerform", "m_TurnPerform", "m_RampPerform", "m_SpeedPerform", "m_upgradeInto" })
                Set(fail, f, Node(fail.gameObject, f).transform);
            // Read back as RectTransform, which works because Node gave the child one. "need" and
            // "fine" then go under it.
            var upgrade = Get<RectTransform>(fail, "m_upgradeInto");
            Node(upgrade, "need"); Node(upgrade, "fine");
            Node(fail.gameObject, "Btn_Restart", typeof(Button));
            var prize = Prefab("uis/Page_Prize", typeof(Page_Prize)).GetComponent<Page_Prize>();
            Set(prize, "m_gold_rank", N<Text>(prize.gameObject, "goldRank"));
            Set(prize, "m_gold_sum", N<PicNumberGroup>(prize.gameObject, "goldSum"));
            Node(prize.gameObject, "Btn_Next", typeof(Button));
            var empty = Prefab("uis/Page_BatteryEmpty", typeof(Page_BatteryEmpty)).GetComponent<Page_BatteryEmpty>();
            Set(empty, "m_diamondCost", N<PicNumberGroup>(empty.gameObject, "cost"));
            Path(empty.gameObject, "All/Buttons/btn_charge", typeof(Button));
        }

        /// <summary>
        /// Shared by Page_Win and Page_Fail: a rank list with one row as its first-row template, a
        /// 50-unit row span and a Btn_Next button.
        /// </summary>
        static T EndPage<T>(string path) where T : Page_End
        {
            var page = Prefab(path, typeof(T)).GetComponent<T>();
            var list = Node(page.gameObject, "ranks", typeof(RankList)).GetComponent<RankList>();
            var row = Node(list.gameObject, "row", typeof(RankListItem)).GetComponent<RankListItem>();
            row.m_bg = Node(row.gameObject, "bg", typeof(Image)).GetComponent<Image>();
            row.m_rankID = Node(row.gameObject, "rank", typeof(PicNumber)).GetComponent<PicNumber>();
            row.m_portrait = Node(row.gameObject, "portrait", typeof(PicNumber)).GetComponent<PicNumber>();
            row.m_medal = Node(row.gameObject, "medal", typeof(PicNumber)).GetComponent<PicNumber>();
            row.m_nickName = Node(row.gameObject, "nick", typeof(Text)).GetComponent<Text>();
            row.m_time = Node(row.gameObject, "time", typeof(Text)).GetComponent<Text>();
            // The row is assigned after all its parts exist, so the list's first row is complete
            // when it is set.
            Set(list, "m_firstRow", row);
            list.m_rowSpan = 50;
            Set(page, "m_rankList", list);
            Node(page.gameObject, "Btn_Next", typeof(Button));
            return page;
        }

        /// <summary>Creates the nodes of a slash path under parent (reusing existing ones); the last gets comps.</summary>
        public static GameObject Path(GameObject parent, string path, params Type[] comps)
        {
            Transform t = parent.transform;
            var parts = path.Split('/');
            // Each part is looked up before it is made, so existing nodes are reused. Only a newly
            // made last node gets comps: if the last node already exists, it is returned as is and
            // comps are not added.
            for (int i = 0; i < parts.Length; i++)
                t = t.Find(parts[i]) ?? Node(t, parts[i], i == parts.Length - 1 ? comps : Type.EmptyTypes).transform;
            return t.gameObject;
        }
    }
}
