/*
 * Checks the game data that the test masters load: part tables, car stats derived from part
 * levels, battery drain and recharge, shell wear, and weapon and ability upgrades. Car() builds a
 * fresh VehicleData from the current pack, so a test that changes part levels builds a new one to
 * see the change. Dispose resets the racing state, since the battery test forces it to Racing.
 */
using System;
using CYBEVIK.Data;
using CYBEVIK.Util;
using Pro;
using Pro.Datas;
using Pro.Level;
using Pro.Masters;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameDataTests : EngineTest
    {
        static PackData Pack => DataRoot.M_Inst.m_data.m_PackData;

        static VehicleData Car()
        {
            var car = new VehicleData();
            car.initVehicleData();
            return car;
        }

        public override void Dispose()
        {
            RacingMasters.SetState(RacingState.NotReady);
            base.Dispose();
        }

        [Fact]
        public void DataMasterBuildsTheTreeAndTheCarStatsFollowPartLevels()
        {
            TData.Masters();
            AllVehicleParts parts = DataRoot.M_Inst.m_data.m_allVehicleParts;
            Assert.Equal(new[] { "bat_a", "bat_b" }, Array.ConvertAll(parts.m_batteries, b => b.m_name));
            Assert.Equal(3002, parts.m_batteries[1].m_partID);
            Assert.Equal(0, parts.getVehicleModelID("car_a"));
            Assert.NotNull(DataRoot.M_Inst.m_data.m_weaponsData.getData<MissleData>("Missle"));
            // Both batteries start at part level 1.
            Assert.Equal(new[] { 1, 1 }, Pack.m_vehiclePartLevels[(int)VehiclePartType.Battery]);

            VehicleData car = Car();
            Assert.Equal(240f, car.m_SpeedBase);
            Assert.Equal(12f, car.m_Straight);
            Assert.Equal(1f + 2f / 30f, car.getPerformance(PathTrend.Straight), 4);
            Assert.Equal(2f, car.getPerformance(PathTrend.Curve));
            Assert.Equal(0.8f, car.getPerformance(PathTrend.Ramp), 4);
            Assert.Equal(0f, car.getPerformance(PathTrend.Flat));
            Assert.Equal(264f, car.SpeedMax_Curve, 3);
            Assert.Equal(0.245f, car.m_CurvePower, 4);
            Assert.Equal(7.5f, car.m_AccelForce, 4);
            Assert.Equal(200f, car.m_BatteryPower);
            Assert.Equal(0.05f, PhysicsMaster.M_Inst.m_batteryVeryLow, 4);
            Assert.Equal(80f, car.m_ShellDuarability);

            // Raising motor part 0 to level 2 and rebuilding the car lifts the base speed from 240
            // to 260.
            Pack.m_vehiclePartLevels[(int)VehiclePartType.Motor][0] = 2;
            car = Car();
            Assert.Equal(260f, car.m_SpeedBase);
            Assert.Equal(1f + 20f / 30f, car.m_SpeedPerformance, 4);
        }

        [Fact]
        public void BatteryDrainsOnlyWhileRacingWarnsOnceWhenLowAndRechargesTheEquippedBattery()
        {
            // With a battery cost of 100 set, ten frames before racing leave the full 200
            // untouched.
            TData.Masters().m_BatteryCost = 100;
            TData.Race(1);
            VehicleData car = Car();
            int warnings = 0;
            car.OnBatteryLow = () => warnings++;
            Action frame = () => { EngineHost.Step(); car.OnUpdate(); };
            for (int i = 0; i < 10; i++) frame();
            Assert.Equal(200f, car.m_BatteryPower);

            LevelResult.Init();
            // The state field is written through reflection, so the racing state changes without a
            // call to SetState.
            TData.Set(typeof(RacingMasters), "M_RacingState", RacingState.Racing);
            // Sixty racing frames take 200 down to 100, and performance reads 100/200=0.5. The
            // next 120 frames empty the battery, and the low-battery warning fires exactly once on
            // the way.
            for (int i = 0; i < 60; i++) frame();
            Assert.Equal(100f, car.m_BatteryPower, 1);
            Assert.Equal(0.5f, car.m_BatteryPerformance, 2);
            Assert.Equal(0, warnings);
            for (int i = 0; i < 120; i++) frame();
            Assert.Equal(0f, car.m_BatteryPower);
            Assert.Equal(1, warnings);

            // Charging restores full performance and writes 200 back to pack slot 1, while slot 0
            // keeps 50.
            car.chargeBattery();
            Assert.Equal(1f, car.m_BatteryPerformance);
            Assert.Equal(new[] { 50f, 200f }, Pack.m_batteryPower);
        }

        [Fact]
        public void ShellDurabilityWearsByTheFixedCostAndStopsAtZero()
        {
            TData.Masters();
            // From 12, one cut leaves 7, so each cut takes 5; two more would reach -3, but the
            // value stops at 0.
            Pack.m_shellDurability[0] = 12;
            VehicleData car = Car();
            car.cutShellDuarability();
            Assert.Equal(7f, car.m_ShellDuarability);
            car.cutShellDuarability();
            car.cutShellDuarability();
            Assert.Equal(0f, car.m_ShellDuarability);
        }

        [Fact]
        public void WeaponAndAbilityDataUpgradeFromTheirBaseValues()
        {
            TData.Masters();
            var missle = DataRoot.M_Inst.m_data.m_weaponsData.getData<MissleData>("Missle");
            var exp = missle.getExpData();
            Assert.Equal(1000f, exp.m_explosionForce);
            missle.m_forceUpgrade = new CYBEVIK_UpgradeOpt { m_value = 100 };
            missle.m_radiusUpgrade = new CYBEVIK_UpgradeOpt { m_operator = CYBEVIK_UpgradeType.AddPrePercent, m_value = 0.5f };
            // Upgrading twice to level 3 leaves the force at 1000+2*100=1200, not 1400, because
            // each call recomputes from the base.
            missle.upgradeValue(3);
            missle.upgradeValue(3);
            // getExpData hands back the same object, updated in place by the upgrades.
            Assert.Same(exp, missle.getExpData());
            Assert.Equal(1200f, exp.m_explosionForce);
            Assert.Equal(22.5f, exp.m_explosionRadius);

            var teleport = new TeleportData { m_coolDownTimeUpgrade = new CYBEVIK_UpgradeOpt { m_value = -2 } };
            teleport.m_teleportDisUpgrade = new CYBEVIK_UpgradeOpt { m_operator = CYBEVIK_UpgradeType.AddBasePercent, m_value = 0.1f };
            // This ability is built by hand, so InitData runs before upgradeValue.
            teleport.InitData();
            teleport.upgradeValue(3);
            Assert.Equal(16f, teleport.m_coolDownTime.Value);
            Assert.Equal(120f, teleport.m_teleportDis.Value);
        }
    }
}
