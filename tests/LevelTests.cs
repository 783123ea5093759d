/*
 * Checks level rules read from the test master data. It covers how the AI rubber band turns an
 * AI's lead over the player and its speed into a desired input, how one global factor scales every
 * cap, and how LevelResult adds up rank, time, gold, diamonds and battery after a finished race.
 * Each test edits the LevelConfig returned by TData.Masters() directly before calling the code
 * under test.
 */
using Pro;
using Pro.Datas;
using Pro.Drive;
using Pro.Level;
using Pro.Masters;
using Tests.Support;
using Xunit;

namespace Tests
{
    public class LevelTests : EngineTest
    {
        /// <summary>
        /// A row is AI index, lead, speed fraction and expected input. The result is 1 while the
        /// speed is at or under the cap and -1 once it is above it. At a 200 lead the cap is 0.9,
        /// so 0.89 gives 1; at 300 it is 0.85, so 0.86 gives -1.
        /// </summary>
        [Theory]
        [InlineData(0, 400f, 1f, 1)]      // the best AI is never limited
        [InlineData(2, 150f, 1f, 1)]      // not yet far enough ahead
        [InlineData(2, 200f, 0.89f, 1)]   // at the near distance the cap is the near speed, 0.9
        [InlineData(2, 300f, 0.86f, -1)]  // at the far distance the cap is the far speed, 0.85
        [InlineData(8, 900f, 1f, 1)]      // no row for this AI
        public void AIRubberBandCapsAnAIByItsLeadOverThePlayer(int ai, float lead, float speedPct, float expected)
        {
            LevelConfig cfg = TData.Masters();
            Assert.Equal(expected, cfg.getAIDesiredInput(ai, lead, speedPct));
        }

        [Fact]
        public void AITotalAdjustScalesEveryCap()
        {
            LevelConfig cfg = TData.Masters();
            // Halving the total adjust brings caps of about 0.85 to 0.9 down to about 0.43 to
            // 0.45. A speed of 0.44 at a lead of 250 must be above the scaled cap, so the expected
            // input is -1.
            cfg.m_AIAdjustment.m_aiTotalAdjust = 0.5f;
            Assert.Equal(-1f, cfg.getAIDesiredInput(2, 250f, 0.44f));
        }

        [Fact]
        public void LevelResultPaysTheFinishedRace()
        {
            LevelConfig cfg = TData.Masters();
            cfg.m_gold_rank = new[] { 300, 200, 100 };
            cfg.m_gold_prop_add = 30;
            cfg.m_CurveNeed = 165;
            cfg.m_SpeedNeed = 245;
            Vehicle[] cars = TData.Race(3);
            // The player car gets fresh vehicle data so the result can read its battery fields.
            cars[0].m_motor.m_playerData = new VehicleData();
            cars[0].m_motor.m_playerData.initVehicleData();
            LevelResult.Init();
            LevelResult r = LevelResult.Inst;
            for (int i = 0; i < 3; i++) r.cutPrize_Drive();
            r.useWeapon(WeaponType.Missle);
            for (int i = 0; i < 4; i++) r.useWeaponSuccess(WeaponType.Missle);
            r.addGold_Pick(15);
            r.addDiamond_Pick(2);
            r.m_gold_rate = 1.5f;
            VehicleMaster vm = VehicleMaster.M_Inst;
            // The AI car is recorded first, so the player, recorded next, takes rank 2 (m_RankID
            // 2).
            vm.genFinishedRecord(cars[1]);
            // The finish time is taken from the playing UI's clock when the record is made, which
            // is why m_timeRecord is 55.
            Pro.UI.UIPages.M_Inst.m_playingUI.m_timeShow = 55;
            cars[0].m_reachEnd = true;
            vm.genFinishedRecord(cars[0]);

            // cars[2] never finished, yet generateRaceResult gives it rank 3 in the record table.
            r.generateRaceResult();
            Assert.True(r.m_WinOrFail);
            Assert.Equal(2, r.m_RankID);
            Assert.Equal(55f, r.m_timeRecord);
            Assert.Equal(3, vm.m_recordTable[cars[2]].m_rank);
            // The terms include the rank-2 prize of 200 and the picked-up 15. The sum is then
            // scaled by m_gold_rate 1.5 using integer arithmetic: 456 * 3 / 2 = 684.
            Assert.Equal((200 + 70 + 100 + 71 + 15) * 3 / 2, r.m_gold_sum);
            Assert.Equal(2, r.m_diamond_sum);
            Assert.Equal(1, r.m_BatteryID);
            Assert.Equal(200f, r.m_BatteryPower);
        }
    }
}
