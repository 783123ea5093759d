using System;
using System.Reflection;
using CYBEVIK.Data;
using Pro.Datas;
using Pro.Drive;
using Pro.Level;
using Pro.Masters;
using Pro.UI;
using UnityEngine;

namespace Tests.Support
{
    /// <summary>Objects the DataMaster, PhysicsMaster, LevelsMaster and level-config prefabs hold (t-data).</summary>
    public static class TData
    {
        /// <summary>Sets a (private, inherited) field; o may be a Type for a static field.</summary>
        public static void Set(object o, string field, object value) => Fields.Set(o, field, value);

        public static T Node<T>(Transform parent, string name) where T : Component
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        public static CYBEVIK_DataValue V(float b) => new CYBEVIK_DataValue(b);

        /// <summary>One segment for levels 1..99: base + (level-1)*step.</summary>
        public static CYBEVIK_UpgradeSubFunction Steps(float b, float step) => new CYBEVIK_UpgradeSubFunction
        { m_sub_func = new[] { new SubFunction { m_sub_base = b, m_add_value = step, m_start_level = 1, m_end_level = 99 } } };

        static D Part<H, D>(Transform kind, string name) where H : CYBEVIK_DataHolderExtern<D> where D : CYBEVIK_Data => Node<H>(kind, name).m_data;

        /// <summary>
        /// DataMaster: Weapons/Missle; VehicleParts with front (straight 6, curve 100, ramp 4, weight 10), rear (4, 60, 4, 10),
        /// batteries bat_a (100) and bat_b (200), motor (speed 200 +20 a level, accel 250), shell car_a (speed 40, straight 2,
        /// weight 20, durability 100); Pack: all parts level 1, bat_b equipped, charges {50,250}, shell durability {80}.
        /// </summary>
        public static DataRoot DataMaster()
        {
            var root = Node<DataRoot>(null, "DataMaster");
            DataRoot.M_Inst = root;
            var weapons = Node<CYBEVIK_DataHolderEmpty>(root.transform, "Weapons");
            Node<DataHolder_Missle>(weapons.transform, "Missle");
            var parts = Node<DataHolder_VehicleParts>(root.transform, "VehicleParts").transform;
            var front = Part<DataHolder_Front, FrontData>(Node<DataHolder_FrontUpgrade>(parts, "Front").transform, "front_a");
            front.m_Straight = V(6); front.m_Curve = V(100); front.m_Ramp = V(4); front.m_Weight = V(10);
            var rear = Part<DataHolder_Rear, RearData>(Node<DataHolder_RearUpgrade>(parts, "Rear").transform, "rear_a");
            rear.m_Straight = V(4); rear.m_Curve = V(60); rear.m_Ramp = V(4); rear.m_Weight = V(10);
            var bats = Node<DataHolder_BatteryUpgrade>(parts, "Battery").transform;
            Part<DataHolder_Battery, BatteryData>(bats, "bat_a").m_Battery = V(100);
            Part<DataHolder_Battery, BatteryData>(bats, "bat_b").m_Battery = V(200);
            var motor = Part<DataHolder_Motor, MotorData>(Node<DataHolder_MotorUpgrade>(parts, "Motor").transform, "motor_a");
            motor.m_upgrade_property.m_SpeedUpgrade = Steps(200, 20);
            motor.m_Accel = V(250);
            var shell = Part<DataHolder_Shell, ShellData>(Node<DataHolder_ShellUpgrade>(parts, "Shell").transform, "car_a");
            shell.m_Speed = V(40); shell.m_Straight = V(2); shell.m_Weight = V(20); shell.m_Duarability = V(100);
            var pack = Node<DataHolder_Pack>(root.transform, "Pack").m_data;
            foreach (var f in new[] { "m_frontLevels", "m_rearLevels", "m_motorLevels", "m_shellLevels" }) Set(pack, f, new[] { 1 });
            Set(pack, "m_batteryLevels", new[] { 1, 1 });
            pack.m_usingVehicleParts = new[] { 0, 0, 1, 0, 0 };
            pack.m_batteryPower = new[] { 50f, 250f };
            pack.m_shellDurability = new[] { 80f };
            return root;
        }

        /// <summary>The masters a race reads: the data tree (inited over frames), PhysicsMaster and LevelsMaster with level 0
        /// (map "Ring", config 0: needs 10/10/10/240, battery cost 2 a second, default AI table).</summary>
        public static LevelConfig Masters()
        {
            var root = DataMaster();
            PhysicsMaster.M_Inst = Node<PhysicsMaster>(null, "PhysicsMaster");
            var cfg = Node<LevelConfigEx>(null, "LvConfig_0");
            cfg.m_data.m_BatteryCost = 2;
            Node<AIAdjustment>(cfg.transform, "ai");
            EngineHost.RegisterResource("levels/Ring/LvConfig_0", cfg.gameObject);
            LevelMaster.M_Inst = Node<LevelMaster>(null, "LevelsMaster");
            Set(LevelMaster.M_Inst, "m_AllLevelNames", new[] { new LevelName { m_mapName = "Ring", m_configID = 0 } });
            if (!EngineHost.RunUntil(() => root.IsAllInited && LevelMaster.M_Inst.IsAllInited, 20)) throw new TimeoutException("masters init");
            LevelMaster.M_CurrentLevelID = 0;
            return LevelMaster.M_Inst.CurrentLevelConfig;
        }

        /// <summary>Race objects under an inactive holder (their own start-up needs a whole race): UIPages with its playing
        /// page, VehicleMaster, and cars (a Vehicle with its Motor), the first the player's.</summary>
        public static Vehicle[] Race(int cars)
        {
            var holder = new GameObject("race");
            holder.SetActive(false);
            UIPages.M_Inst = Node<UIPages>(holder.transform, "UIPages");
            UIPages.M_Inst.m_playingUI = Node<Page_Playing>(UIPages.M_Inst.transform, "Page_Playing");
            VehicleMaster.M_Inst = Node<VehicleMaster>(holder.transform, "VehiclesMaster");
            var all = new Vehicle[cars];
            for (int i = 0; i < cars; i++)
            {
                all[i] = Node<Vehicle>(holder.transform, "car" + i);
                all[i].m_motor = Node<Motor>(all[i].transform, "motor");
                all[i].m_isAI = i > 0;
                VehicleMaster.M_Inst.AllVehicles.Add(all[i]);
                VehicleMaster.M_Inst.m_orderedVehilces.Add(all[i]);
            }
            VehicleMaster.M_Inst.UserVehicle = all[0];
            return all;
        }
    }
}
