using System;
using System.Reflection;
using CYBEVIK.IO;
using CYBEVIK.Struct.Base;
using LuaInterface;
using Pro.Datas;
using Pro.Level;
using Pro.Masters;
using UnityEngine;

namespace Tests.Support
{
    /// <summary>Engine test with a TopRoot and the main Lua state started by LuaClient (LuaBinder inside).</summary>
    public abstract class LuaTest : EngineTest
    {
        protected readonly Transform Top;
        protected readonly LuaState L;

        protected LuaTest()
        {
            Top = new GameObject(CYBEVIK_NodeUtil.TopRoot_Name).transform;
            CYBEVIK_NodeUtil.TopRoot = Top;
            CYBEVIK_IOUtil.InitPaths();
            LuaClient.MainChunk = null;
            new GameObject("Lua").AddComponent<LuaClient>();
            L = LuaClient.GetMainState();
        }

        protected object Lua(string chunk, string result = "r")
        {
            L.DoString(chunk);
            return result == null ? null : L[result];
        }

        protected static T Add<T>(string name, Transform parent = null) where T : Component
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        /// <summary>Sets a (private or inherited) serialized field, as a prefab would.</summary>
        protected static void Set(object o, string field, object value) => Fields.Set(o, field, value);

        /// <summary>A part as its prefab holds it: the JSON's values, every other serialized object present and empty.</summary>
        static T Part<T>(string json)
        {
            T part = JsonUtility.FromJson<T>(json);
            Fill(part);
            return part;
        }

        static void Fill(object o)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (f.IsNotSerialized || f.GetValue(o) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsClass && ft.IsSerializable && !ft.IsAbstract && ft != typeof(string)) { f.SetValue(o, Activator.CreateInstance(ft)); Fill(f.GetValue(o)); }
                }
        }

        /// <summary>
        /// The masters a garage car needs: DataRoot with the pack and one part per slot (front level 3:
        /// straight 10 + 2/level; rear curve 7; battery 100 full, 60 stored, speed 240, accel 250; shell 50
        /// durability), PhysicsMaster with its defaults and LevelMaster with the current level config.
        /// </summary>
        protected LevelConfig GarageData()
        {
            PackData pack = new PackData();
            pack.m_usingVehicleParts = new int[5];
            pack.m_vehiclePartLevels = new[] { new[] { 3 }, new[] { 1 }, new[] { 1 }, new[] { 1 }, new[] { 1 } };
            pack.m_batteryPower = new[] { 60f };
            pack.m_shellDurability = new[] { 30f };
            AllVehicleParts parts = new AllVehicleParts();
            parts.m_AllPartsData = new VehiclePartData[][] {
                new[] { Part<FrontData>("{\"m_Straight\":{\"m_base\":10},\"m_upgrade_property\":{\"m_StraightUpgrade\":{\"m_sub_func\":[{\"m_sub_base\":10,\"m_add_value\":2,\"m_start_level\":1,\"m_end_level\":10}]}}}") },
                new[] { Part<RearData>("{\"m_Curve\":{\"m_base\":7}}") },
                new[] { Part<BatteryData>("{\"m_Battery\":{\"m_base\":100},\"m_Speed\":{\"m_base\":240},\"m_Accel\":{\"m_base\":250}}") },
                new[] { Part<MotorData>("{}") },
                new[] { Part<ShellData>("{\"m_Duarability\":{\"m_base\":50}}") } };
            DataRoot.M_Inst = Add<DataRoot>("Datas", Top);
            DataRoot.M_Inst.m_data = new RootData { m_PackData = pack, m_allVehicleParts = parts };
            PhysicsMaster.M_Inst = Add<PhysicsMaster>("PhysicsMaster", Top);
            LevelMaster.M_Inst = Add<LevelMaster>("LevelMaster", Top);
            return LevelMaster.M_Inst.m_currentLevelConfig = new LevelConfig();
        }
    }
}
