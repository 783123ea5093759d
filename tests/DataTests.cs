/*
 * Exercises the data tree and upgradable values inside the engine test host. The tree test builds
 * holders under a root that sets up and inits its data in its init hook. It waits for every holder
 * to finish, then checks lookups by name parts, by slash path and by type, along with child ids
 * and paths. The theory applies two upgrade rules in turn to a speed whose base is 100.
 */
using System;
using System.Collections;
using CYBEVIK.Data;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DataTests : EngineTest
    {
        [Serializable] public class CarData : CYBEVIK_Data { public CYBEVIK_DataValue m_speed = new CYBEVIK_DataValue(100); }
        public class CarHolder : CYBEVIK_DataHolderExtern<CarData> { }

        // Builds its tree at init as the game's DataRoot does.
        public class RootHolder : CYBEVIK_DataHolderExtern<CYBEVIK_Data>
        {
            /// <summary>
            /// SetupData runs before m_data.InitData, so the tree is assembled before it is
            /// initialised; the single yield then hands control back to the host.
            /// </summary>
            protected override IEnumerator OnInitContacts()
            {
                SetupData();
                m_data.InitData();
                yield return null;
            }
        }

        [Fact]
        public void DataTree_LooksUpByPathAfterInit()
        {
            var root = TFrame.Make<RootHolder>("Root", setup: h => h.m_data = new CYBEVIK_Data());
            var cars = TFrame.Make<CYBEVIK_DataHolderEmpty>("Cars", root.transform, h => h.m_data = new CYBEVIK_Data()).transform;
            var red = TFrame.Make<CarHolder>("Red", cars, h => h.m_data = new CarData()).m_data;
            var blue = TFrame.Make<CarHolder>("Blue", cars, h => h.m_data = new CarData()).m_data;
            TFrame.Make<CarHolder>("Hidden", cars, h => h.m_data = new CarData(), active: false);
            Assert.True(EngineHost.RunUntil(() => root.IsAllInited, 10));

            var tree = root.m_data;
            Assert.Same(blue, tree.getData("Cars", "Blue"));
            Assert.Same(red, tree.getData<CarData>("Cars/Red"));
            // Cars exists but holds plain CYBEVIK_Data, so the lookup typed as CarData gives null.
            Assert.Null(tree.getData<CarData>("Cars"));
            Assert.Null(tree.getData("Cars", "Hidden"));
            Assert.Null(tree.getData("Nope", "Red"));
            Assert.Equal("Root/Cars/Blue", blue.getDataPath());
            // Blue is the second car child and gets id 1, the same index that getChildData and
            // getDataChildID use below.
            Assert.Equal(1, blue.m_id);
            var carsData = tree.getData("Cars");
            Assert.Same(blue, carsData.getChildData<CarData>(1));
            Assert.Equal(1, CYBEVIK_Data.getDataChildID(carsData.getChildDatas<CarData>(), "Blue"));
        }

        static CYBEVIK_UpgradeOptBase Rule(string kind, float v)
        {
            switch (kind)
            {
                case "flat": return new CYBEVIK_UpgradeOpt { m_operator = CYBEVIK_UpgradeType.AddValue, m_value = v };
                case "basePct": return new CYBEVIK_UpgradeOpt { m_operator = CYBEVIK_UpgradeType.AddBasePercent, m_value = v };
                case "prePct": return new CYBEVIK_UpgradeOpt { m_operator = CYBEVIK_UpgradeType.AddPrePercent, m_value = v };
                case "clamp": return new CYBEVIK_ClamedUpgrade(0, 110) { m_value = v };
                case "cost": return new CYBEVIK_CostUpgrade { m_cost_upgrade = new[] { new CostUpgrade { m_upgrade_level = 3, m_cost_num = 200 } } };
                default:
                    return new CYBEVIK_UpgradeSubFunction { m_sub_func = new[] {
                        new SubFunction { m_sub_base = 50, m_add_value = 10, m_start_level = 1, m_end_level = 3 },
                        new SubFunction { m_sub_base = 200, m_add_value = v, m_start_level = 4, m_end_level = 10 } } };
            }
        }

        /// <summary>
        /// Each case starts from base 100, and the expected values show that the second upgrade
        /// replaces the earlier flat 30 rather than stacking on it. Flat 5 at level 4 gives
        /// 100+3*5=115, and level 0 keeps 100. basePct 0.1 at level 3 gives 100*(1+2*0.1)=120,
        /// while prePct compounds to 100*1.1*1.1=121. Clamp caps 115 at 110. Cost gives 200 only at
        /// its level 3. Sub at level 6 uses the second band, 200+2*5=210, and level 11 lies outside
        /// both bands.
        /// </summary>
        [Theory]
        [InlineData("flat", 5, 4, 115)]
        [InlineData("flat", 5, 0, 100)]
        [InlineData("basePct", 0.1f, 3, 120)]
        [InlineData("prePct", 0.1f, 3, 121)]
        [InlineData("clamp", 5, 4, 110)]
        [InlineData("cost", 0, 3, 200)]
        [InlineData("cost", 0, 4, 100)]
        [InlineData("sub", 5, 6, 210)]
        [InlineData("sub", 5, 11, 100)]
        public void DataValue_UpgradesFromItsBase(string kind, float v, int level, float expected)
        {
            var speed = new CarData().m_speed;
            speed.upgrade(2, Rule("flat", 30));
            speed.upgrade(level, Rule(kind, v));
            Assert.Equal(expected, speed.Value, 3);
            // A null rule is expected to leave Value as it was, and update() to return it to the
            // base 100.
            speed.upgrade(5, null);
            Assert.Equal(expected, speed.Value, 3);
            speed.update();
            Assert.Equal(100, speed.Value);
        }
    }
}
