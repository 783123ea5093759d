/*
 * Tests spending diamonds: the battery-empty page refilling the race car's battery and reporting
 * through the result listener, and a payment made with too few diamonds. Economy() builds the
 * masters, makes a new EconomyMaster node the instance and runs three frames before returning it.
 * The result listener is static, so Dispose clears it for the tests that follow.
 */
using System.Collections;
using System.Collections.Generic;
using CYBEVIK.App;
using Pro.Asset;
using Pro;
using Pro.Datas;
using Pro.Drive;
using Pro.Level;
using Pro.Masters;
using Pro.Prop;
using Pro.UI;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EconomyTests : EngineTest
    {
        class Listener : LevelResultListener
        {
            /// <summary>
            /// Counts SubmitBatteryAndDiamond calls; the other hooks end at once.
            /// </summary>
            public int Submits;
            public IEnumerator SubmitBatteryAndDiamond() { Submits++; yield break; }
            public IEnumerator SubmitLevelResult(LevelResult r, CYBEVIK_LoadPercent p) { yield break; }
            public IEnumerator LevelEnd(LevelResult r, CYBEVIK_LoadPercent p) { yield break; }
        }

        static PackData Pack => DataRoot.M_Inst.m_data.m_PackData;

        public override void Dispose()
        {
            SharedMasters.SetResultListener(null);
            base.Dispose();
        }

        static EconomyMaster Economy()
        {
            TData.Masters();
            EconomyMaster.M_Inst = TData.Node<EconomyMaster>(null, "EconomyMaster");
            EngineHost.RunFrames(3);
            return EconomyMaster.M_Inst;
        }

        [Fact]
        public void ChargeButtonSpendsDiamondsRefillsTheCarsBatteryAndSubmits()
        {
            Economy();
            // Battery slot 1 is emptied; after charging, the pack is expected to read 50 then 200,
            // so only that slot is refilled.
            Pack.m_batteryPower[1] = 0;
            Vehicle car = TData.Race(1)[0];
            car.m_motor.m_playerData = new VehicleData();
            car.m_motor.m_playerData.initVehicleData();
            car.m_weaponOperator = TData.Node<WeaponOperator>(car.transform, "weapon");
            TData.Set(car.m_weaponOperator, "m_weaponType", WeaponType.Missle);
            new GameObject("TopRoot").AddComponent<CYBEVIK_App>();
            var listener = new Listener();
            SharedMasters.SetResultListener(listener);
            LevelResult.Init();

            TData.Node<Page_BatteryEmpty>(UIPages.M_Inst.transform, "Page_BatteryEmpty").doCharge();
            // 19 diamonds less a 10-diamond charge.
            Assert.Equal(19 - 10, Pack.m_Diamond);
            Assert.Equal(200f, car.m_motor.m_playerData.m_BatteryPower);
            Assert.Equal(new[] { 50f, 200f }, Pack.m_batteryPower);
            Assert.Equal(1, listener.Submits);
        }

        [Fact]
        public void ShortOfDiamondsThePlaceholderPaymentBuysThemThenSpendsThem()
        {
            var results = new List<EconomyMaster.CostResut>();
            EconomyMaster economy = Economy();
            Pack.m_Diamond = 3;
            // With 3 diamonds against a cost of 10, the callback is expected to report success
            // once and the count to end where it began.
            economy.doCostDiamond(10, results.Add);
            EngineHost.RunFrames(2);
            Assert.Equal(new[] { EconomyMaster.CostResut.success }, results);
            Assert.Equal(3, Pack.m_Diamond);
        }
    }
}
