using System;
using System.Reflection;
using CYBEVIK.Struct.Base;
using CYBEVIK.Util;
using CYBEVIK.Util.Curcy;
using FluffyUnderware.Curvy;
using CYBEVIK.Data;
using CYBEVIK.UserInterface;
using Pro.Datas;
using Pro.Drive;
using Pro.Level;
using Pro.Masters;
using Pro.Prop;
using Pro.UI;
using UnityEngine;
using PathTrend = CYBEVIK.Util.Curcy.PathTrend;

namespace Tests.Support
{
    /// <summary>
    /// A minimal race for driving, weapon and ability tests: the masters the car code reaches under
    /// TopRoot/Masters, a closed road 12 m wide whose first segments run 100 m each along +z from the origin
    /// (the loop closes 60 m to the side), and cars spawned from a vehicle
    /// prefab through VehicleMaster.LoadVehicle.
    /// </summary>
    public static class DriveFixture
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Set(object target, string field, object value) => Fields.Set(target, field, value);

        /// <summary>Sets the race state as RacingMasters keeps it, without the side effects of SetState.</summary>
        public static void Race(RacingState state) => Set(typeof(RacingMasters), "M_RacingState", state);

        static Transform s_shelf;
        /// <summary>A template named after the path's last part, kept active under an inactive shelf as a prefab
        /// asset is, and registered as a resource.</summary>
        public static GameObject Prefab(string path, params Type[] components)
        {
            if (s_shelf == null) { s_shelf = new GameObject("shelf").transform; s_shelf.gameObject.SetActive(false); }
            var go = Node(path.Substring(path.LastIndexOf('/') + 1), s_shelf, components);
            EngineHost.RegisterResource(path, go);
            return go;
        }

        public static GameObject Node(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent);
            foreach (var c in components) go.AddComponent(c);
            return go;
        }

        /// <summary>A master under TopRoot/Masters, set as its class's M_Inst; run=false keeps it from starting.</summary>
        public static T Master<T>(string name, bool run = false) where T : Component
        {
            Transform top = CYBEVIK_NodeUtil.TopRoot ?? Node(CYBEVIK_NodeUtil.TopRoot_Name, null).transform;
            Transform masters = top.Find(Pro.Def.STR_Masters) ?? Node(Pro.Def.STR_Masters, top).transform;
            var go = masters.Find(name)?.gameObject ?? Node(name, masters);
            T c = go.GetComponent<T>() ?? go.AddComponent<T>();
            if (c is Behaviour b) b.enabled = run;
            var inst = typeof(T).GetField("M_Inst", All | BindingFlags.DeclaredOnly);
            inst?.SetValue(null, c);
            return c;
        }

        /// <summary>The masters and a road whose segments have the given trends; the race state is Racing.</summary>
        public static LevelMaster Level(params PathTrend[] trends)
        {
            CYBEVIK.Asset.CYBEVIK_Resource.ClearCachedResources();
            Vehicle.ClearCombinedTable();
            UIPages.M_Inst = null;
            DataRoot.M_Inst = null;
            Node(CYBEVIK_NodeUtil.TopRoot_Name, null, typeof(CYBEVIK.App.CYBEVIK_App));
            Master<TutorialMaster>(Pro.Def.STR_TutorialMaster);
            Master<PhysicsMaster>(Pro.Def.STR_PhysicsMaster, true).HalfRoadWidth = 6;
            System.IO.File.WriteAllText(System.IO.Path.Combine(EngineHost.ResourcesPath, "crash.wav"), "");
            Master<AudioMaster>(Pro.Def.STR_AudioMaster, true).crashClips = new[] { Resources.Load<AudioClip>("crash") };
            Master<CameraControl>(Pro.Def.STR_MainCamera);
            Master<VehicleMaster>(Pro.Def.STR_VehiclesMaster);
            var level = Master<LevelMaster>(Pro.Def.STR_LevelsMaster, true);
            level.m_currentLevelConfig = new LevelConfig { m_AIAdjustment = new AIAdjustmentData(), m_StraightNeed = 100, m_CurveNeed = 100, m_RampNeed = 100 };
            var spline = Node("road", level.transform, typeof(CurvySpline)).GetComponent<CurvySpline>();
            spline.Closed = true;
            for (int i = 0; i <= trends.Length + 1; i++)
            {
                var cp = Node("cp" + i, spline.transform, typeof(CurvySplineSegment));
                cp.transform.position = i <= trends.Length ? new Vector3(0, 0, 100 * i) : new Vector3(60, 0, 100 * trends.Length);
                if (i < trends.Length) cp.AddComponent<CYBEVIK_PathConfig>().m_configData = new CYBEVIK_PathConfigData { m_pathTrend = trends[i] };
            }
            Node("cp", spline.transform, typeof(CurvySplineSegment)).transform.position = new Vector3(60, 0, 0);
            var cross = Node("cross", level.transform, typeof(CurvySpline)).GetComponent<CurvySpline>();
            Node("l", cross.transform, typeof(CurvySplineSegment)).transform.position = new Vector3(-6, 0, 0);
            Node("r", cross.transform, typeof(CurvySplineSegment)).transform.position = new Vector3(6, 0, 0);
            Node("volume", spline.transform, typeof(FluffyUnderware.Curvy.Generator.Modules.BuildShapeExtrusion))
                .GetComponent<FluffyUnderware.Curvy.Generator.Modules.BuildShapeExtrusion>().Cross = cross;
            level.m_mainPath = spline;
            level.m_mainCross = cross;
            (level.CurvyPath = new CYBEVIK_CurvyUtil()).init(spline);
            (level.CurvyCross = new CYBEVIK_CurvyUtil()).init(cross);
            Master<EffectsMaster>(Pro.Def.STR_EffectsMaster, true);
            Master<WeaponsMaster>(Pro.Def.STR_WeaponsMaster, true);
            LevelResult.Init();
            Race(RacingState.Racing);
            return level;
        }

        /// <summary>The vehicle prefab as the code looks it up: body, motor, transmission (a 3-gear gearbox unless another
        /// is given), weapon slot, nitro bar, four wheels; and the sounds, colliders and effects holders it loads.</summary>
        public static GameObject VehiclePrefab(string model, bool assist, Type transmission = null)
        {
            var root = Prefab(Pro.Def.STR_Vehicles + "/" + Pro.Def.STR_vehicle_ + model, typeof(Rigidbody), typeof(Vehicle), typeof(CYBEVIK_LodIOC), typeof(FlipControl));
            if (assist) root.AddComponent<VehicleAssist>();
            Node("body", root.transform);
            Node("motor", root.transform, typeof(GasMotor));
            var box = Node("transmission", root.transform, transmission ?? typeof(GearboxTransmission)).GetComponent<Transmission>();
            if (box is GearboxTransmission gearbox) gearbox.m_gears = new[] { new Gear { m_ratio = 3 }, new Gear { m_ratio = 2 }, new Gear { m_ratio = 1 } };
            if (box is ContinuousTransmission cvt) { cvt.minRatio = 1; cvt.maxRatio = 3; cvt.canReverse = true; }
            Node("weapons", root.transform, typeof(WeaponOperator));
            Node("nitro_bar", root.transform);
            foreach (var w in new[] { "FL", "FR", "RL", "RR" })
            {
                var susp = Node("suspension" + w, root.transform, typeof(Suspension));
                Node("tire", Node("wheel", susp.transform, typeof(GroundWheel)).transform);
            }
            Node("engine", Prefab(Pro.Def.STR_Vehicles + "/" + Pro.Def.STR_sounds).transform, typeof(AudioSource));
            var colliders = Prefab(Pro.Def.STR_Vehicles + "/" + Pro.Def.STR_colliders).transform;
            foreach (var c in new[] { "frontcollider", "midcollider", "rearcollider" }) Node(c, colliders, typeof(Collider));
            var effects = Prefab(Pro.Def.STR_Vehicles + "/" + Pro.Def.STR_effects);
            Node(Pro.Def.STR_Enviro, effects.transform);
            Node(Pro.Def.STR_TailFlame, effects.transform);
            var lines = Node("speedLines", effects.transform);
            Node("common", lines.transform); Node("rush", lines.transform);
            lines.AddComponent<Pro.Effects.SpeedLineControler>();
            return root;
        }

        /// <summary>The weapon prefab props/weapons/weapon_name: the system on the root, its ammo on "zhuti", and the
        /// given nodes (slash paths under zhuti; "name:Type" adds a component). Also the explosion effect it may use.</summary>
        public static GameObject Weapon(string name, Type system, Type ammo, params string[] nodes)
        {
            var root = Prefab("props/weapons/weapon_" + name, system);
            var zhuti = Node("zhuti", root.transform);
            if (ammo != null) zhuti.AddComponent(ammo);
            foreach (var path in nodes)
            {
                var parts = path.Split(':');
                Transform t = zhuti.transform;
                foreach (var n in parts[0].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)) t = t.Find(n) ?? Node(n, t).transform;
                if (parts.Length > 1) t.gameObject.AddComponent(Type.GetType(parts[1] + ", UnityEngine") ?? Type.GetType(parts[1] + ", Assembly-CSharp"));
            }
            if (Resources.Load<GameObject>("effects/Explosion_Mass") == null) Prefab("effects/Explosion_Mass", typeof(Pro.Effects.ExplosionTurnMass), typeof(AudioSource));
            return root;
        }

        /// <summary>The SuperRush weapon prefab: the spout and the three trail effects Rush looks up.</summary>
        public static GameObject RushWeapon()
        {
            const string fx = "SpoutCenter/Effects/", m = "/Outer:CYBEVIK.Effects.CYBEVIK_ParticleSystemMultiplier";
            return Weapon("rush", typeof(Rush), null, "SpoutCenter/Spout", fx + "FL" + m, fx + "FC" + m, fx + "FR" + m);
        }

        /// <summary>
        /// The data tree under TopRoot/Datas: one part of each kind named after the model "car" (the battery
        /// rates straight 100, curve 95, ramp 92), the pack, the eight weapons in WeaponType order and the
        /// given abilities (their holders' data is returned for the test to fill before the tree starts).
        /// </summary>
        public static CYBEVIK_Data[] Data(params Type[] abilityHolders)
        {
            var root = Node("Datas", CYBEVIK_NodeUtil.TopRoot, typeof(DataRoot));
            DataRoot.M_Inst = root.GetComponent<DataRoot>();
            var parts = Node(Pro.Def.STR_VehicleParts, root.transform, typeof(DataHolder_VehicleParts)).transform;
            foreach (var (h, kind) in new[] { (typeof(DataHolder_Front), typeof(DataHolder_FrontUpgrade)), (typeof(DataHolder_Rear), typeof(DataHolder_RearUpgrade)),
                (typeof(DataHolder_Battery), typeof(DataHolder_BatteryUpgrade)), (typeof(DataHolder_Motor), typeof(DataHolder_MotorUpgrade)), (typeof(DataHolder_Shell), typeof(DataHolder_ShellUpgrade)) })
                Node("car", Node(h.Name.Substring(11), parts, kind).transform, h);
            var battery = root.GetComponentInChildren<DataHolder_Battery>().m_data;
            battery.m_Battery = new CYBEVIK_DataValue(100); battery.m_Speed = new CYBEVIK_DataValue(200);
            battery.m_Straight = new CYBEVIK_DataValue(100); battery.m_Curve = new CYBEVIK_DataValue(95); battery.m_Ramp = new CYBEVIK_DataValue(92);
            var pack = Node(Pro.Def.STR_Pack, root.transform, typeof(DataHolder_Pack)).GetComponent<DataHolder_Pack>().m_data;
            foreach (var f in new[] { "m_frontLevels", "m_rearLevels", "m_batteryLevels", "m_motorLevels", "m_shellLevels" }) Set(pack, f, new int[1]);
            pack.m_batteryPower = new[] { 100f };
            pack.m_shellDurability = new[] { 100f };
            var weapons = Node(Pro.Def.STR_Weapons, root.transform, typeof(CYBEVIK_DataHolderEmpty)).transform;
            foreach (var h in new[] { typeof(DataHolder_Missle), typeof(DataHolder_SuperRush), typeof(DataHolder_Hood), typeof(DataHolder_FlyBug),
                typeof(DataHolder_Ballasitic), typeof(DataHolder_Diamond), typeof(DataHolder_Tornado), typeof(DataHolder_Mine) })
                Node(h.Name.Substring(11), weapons, h);
            var abilities = Node("Abilities", root.transform, typeof(CYBEVIK_DataHolderEmpty)).transform;
            var data = new CYBEVIK_Data[abilityHolders.Length];
            pack.m_usingAbilities = new string[abilityHolders.Length];
            for (int i = 0; i < data.Length; i++)
                data[i] = ((CYBEVIK_DataHolder)Node(pack.m_usingAbilities[i] = "a" + i, abilities, abilityHolders[i]).GetComponent(abilityHolders[i])).getData();
            return data;
        }

        /// <summary>UIPages with the playing page's parts the car code touches: weapon roll icon, ability icon, battery HUD.</summary>
        public static Page_Playing Hud()
        {
            var pages = Master<UIPages>(Pro.Def.STR_UIPages);
            var page = Node("Page_Playing", null);
            page.SetActive(false);
            var pp = pages.m_playingUI = page.AddComponent<Page_Playing>();
            var icon = Node("WeaponView", pages.transform, typeof(RectTransform)).AddComponent<RollImage>();
            icon.m_spriteIcons = new Sprite[8];
            pp.m_weaponIcon = icon;
            pp.m_abilityIcon = (RectTransform)Node("AbilityView", pages.transform, typeof(RectTransform)).transform;
            Node("Icon", pp.m_abilityIcon, typeof(UnityEngine.UI.Image));
            pp.m_batteryBarBg = Node("bg", page.transform, typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>();
            pp.m_batteryBarBg_Low = Node("low", page.transform, typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>();
            pp.m_batteryLowFlasher = Node("lowFlash", page.transform, typeof(PicFlasher)).GetComponent<PicFlasher>();
            pp.m_batteryVeryLowFlasher = Node("veryLowFlash", page.transform, typeof(PicFlasher)).GetComponent<PicFlasher>();
            pp.m_warning = Node("warning", page.transform, typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>();
            Prefab("effects/AbilityIconBlink", typeof(SpriteRenderer), typeof(Animator));
            Node("skills", CYBEVIK_NodeUtil.TopRoot, typeof(SkillSuit));
            return pp;
        }

        /// <summary>The player's car "car" from the pack (Data and Hud first), spawned like Car.</summary>
        public static Vehicle Player(float z = 10)
        {
            if (!EngineHost.RunUntil(() => DataRoot.M_Inst.IsAllInited, 10)) throw new InvalidOperationException("data did not start");
            if (Resources.Load<GameObject>(Pro.Def.STR_Vehicles + "/vehicle_car") == null) VehiclePrefab("car", true);
            return Spawn(false, "car", z);
        }

        /// <summary>Forward speed a car is spawned with (a car standing still is soon reset as stuck).</summary>
        public const float Speed = 10;

        /// <summary>Spawns an AI car at z through VehicleMaster and runs frames until its parts have started;
        /// without the assist the test sets the side slip VehicleAssist would compute from wheel contact.</summary>
        public static Vehicle Car(float z = 10, bool assist = true, Type transmission = null)
        {
            string model = (assist ? "car" : "kart") + transmission?.Name;
            if (Resources.Load<GameObject>(Pro.Def.STR_Vehicles + "/" + Pro.Def.STR_vehicle_ + model) == null) VehiclePrefab(model, assist, transmission);
            return Spawn(true, model, z);
        }

        static Vehicle Spawn(bool ai, string model, float z)
        {
            var cfg = Node("cfg", null, typeof(VehicleConfig)).GetComponent<VehicleConfig>();
            cfg.m_modelName = model;
            cfg.m_isAI = ai;
            cfg.transform.position = new Vector3(0, 0, z);
            VehicleMaster.M_Inst.LoadVehicle(cfg);
            var car = VehicleMaster.M_Inst.AllVehicles[VehicleMaster.M_Inst.AllVehicles.Count - 1];
            car.m_rigidBody.velocity = new Vector3(0, 0, Speed);
            if (!EngineHost.RunUntil(() => car.m_motor.IsAllInited && car.m_motor.m_nitroBar != null && car.m_motor.m_nitroBar.IsAllInited, 20))
                throw new InvalidOperationException("car did not start");
            return car;
        }
    }
}
