/*
 * Tests of the race UI pages, driven through the engine loop with RaceFixture helpers that load a
 * race, advance its state, press keys, click page elements and read private fields by name. Each
 * test checks page visibility and the current page, the HUD values for the focused car, pause and
 * confirm dialogs that report to a result listener, the win, prize, fail and battery-empty pages,
 * the countdown images, the avatar icons and the FPS counter. Waits on the listener use RunUntil
 * with a frame limit because those reports arrive some frames after the click.
 */
using System.Linq;
using CYBEVIK.App;
using CYBEVIK.UserInterface;
using Pro.Drive;
using Pro.Masters;
using Pro.UI;
using Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Support.RaceFixture;

namespace Tests
{
    public class ScreensTests : EngineTest
    {
        [Fact]
        public void UIPages_LoadsEveryPageHidden_ButOpensPagePlaying()
        {
            Loaded();
            var ui = UIPages.M_Inst;
            // All eight pages must hang directly under the UIPages object; only the playing page
            // starts active.
            Page_Base[] pages = { ui.m_playingUI, ui.m_pausedUI, ui.m_restartDialog, ui.m_exitGameDialog, ui.m_GameWin, ui.m_GamePrize, ui.m_GameFail, ui.m_BatteryEmpty };
            Assert.All(pages, p => Assert.Same(ui.transform, p.transform.parent));
            Assert.Equal(new[] { true, false, false, false, false, false, false, false }, pages.Select(p => p.gameObject.activeSelf));
            Assert.Same(ui.m_playingUI, Page_Base.M_PageCurrent);
            // Number widgets keep their value in a private m_setNumber, which is read by name here
            // and below.
            Assert.Equal(2, Get<int>(ui.m_playingUI.m_loopCountNumber, "m_setNumber"));
        }

        [Fact]
        public void PagePlaying_ShowsTheFocusedCarsSpeedRankLapBatteryAndNitro_AndTheRaceClock()
        {
            Loaded();
            RunTo(RacingState.Racing);
            var pp = UIPages.M_Inst.m_playingUI;
            var car = VehicleMaster.M_Inst.UserVehicle;
            Assert.Same(car, pp.m_vehicleFocused);
            // 10 m/s along z; the HUD shows getShowVelocity times 3.6 truncated to an int, so a
            // show velocity of 10 would read "36".
            car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
            EngineHost.RunFrames(5);
            Assert.Equal(((int)(car.getShowVelocity() * 3.6f)).ToString(), pp.m_speedNumber.text);
            // Rank 2 of 2 and lap 1: the default load has the user and one AI car.
            Assert.Equal(2, Get<int>(pp.m_rankNumber, "m_setNumber"));
            Assert.Equal(2, Get<int>(pp.m_rankTotal, "m_setNumber"));
            Assert.Equal(1, Get<int>(pp.m_loopCurrent, "m_setNumber"));
            var data = car.m_motor.m_playerData;
            // The battery has just started to drain, so its performance sits just under 1, and the
            // battery bar must show the same value to four decimals.
            Assert.InRange(data.m_BatteryPerformance, 0.99f, 0.9999f);
            Assert.Equal(data.m_BatteryPerformance, Get<float>(pp.m_batteryBar, "m_setPercent"), 4);
            Assert.True(pp.m_batteryBarBg.enabled);
            // A battery of 20 must switch the bar from its normal background to the low one after
            // one step.
            data.m_BatteryPower = 20;
            EngineHost.Step();
            Assert.True(pp.m_batteryBarBg_Low.enabled && !pp.m_batteryBarBg.enabled);
            var nitro = car.GetComponentInChildren<NitroBar>();
            // A quarter of the full rush fuel is expected to show as a fill of 0.35 on the bar
            // image, not 0.25.
            nitro.updateUIBar(nitro.m_rushFuelFull / 4);
            Assert.Equal(0.35f, pp.m_nitroBarView.transform.Find("bar").GetComponent<Image>().fillAmount, 3);

            // The clock starts 0.02 s short, so after the step it reads 65.0625 s, shown as minute
            // "01", second "05" and millisecond "062" with the half millisecond dropped.
            pp.m_timeShow = 65.0625f - 0.02f;
            EngineHost.Step();
            Assert.Equal(new[] { "01", "05", "062" }, new[] { pp.m_timeNum_minute.text, pp.m_timeNum_second.text, pp.m_timeNum_millisecond.text });
        }

        [Theory]
        [InlineData("button_restart", "submit")]
        [InlineData("button_exit", "end")]
        public void Pause_OpensPagePaused_WhoseRestartAndExitAskFirst(string button, string call)
        {
            Loaded();
            var listener = new Listener();
            SharedMasters.SetResultListener(listener);
            var ui = UIPages.M_Inst;
            // Pausing must make the paused page current, set timeScale to 0 and hide the playing
            // page; continue must undo all three.
            Click(ui.m_playingUI, "Ctrl_Pause");
            EngineHost.RunFrames(5);
            Assert.Same(ui.m_pausedUI, Page_Base.M_PageCurrent);
            Assert.Equal(0f, Time.timeScale);
            Assert.False(ui.m_playingUI.gameObject.activeSelf);
            Click(ui.m_pausedUI, "All/Panel/Panel_buttons/button_continue");
            EngineHost.Step();
            Assert.Same(ui.m_playingUI, Page_Base.M_PageCurrent);
            Assert.Equal(1f, Time.timeScale);

            Click(ui.m_playingUI, "Ctrl_Pause");
            EngineHost.RunFrames(5);
            Click(ui.m_pausedUI, "All/Panel/Panel_buttons/" + button);
            EngineHost.RunFrames(5);
            // The restart button opens the restart dialog and the exit button the exit dialog;
            // each confirm reports its own call.
            var dialog = button == "button_restart" ? ui.m_restartDialog : ui.m_exitGameDialog;
            Assert.Same(dialog, Page_Base.M_PageCurrent);
            // Nothing is reported before the dialog is confirmed.
            Assert.Empty(listener.Calls);
            // After the confirm, timeScale is restored at once, but the listener call arrives only
            // within the next 60 frames.
            dialog.m_buttonConfirm.OnPointerClick(null);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(EngineHost.RunUntil(() => listener.Calls.Count > 0, 60));
            Assert.Equal(new[] { call }, listener.Calls);
        }

        [Fact]
        public void GameEnd_InTheTopThree_OpensPageWinWithTheRankList_ThenPagePrize()
        {
            Loaded();
            var listener = new Listener();
            SharedMasters.SetResultListener(listener);
            RunTo(RacingState.Racing);
            var ui = UIPages.M_Inst;
            // 125.05 s is 2 minutes, 5 seconds and 50 ms, which is the time text expected in the
            // user's row below.
            ui.m_playingUI.m_timeShow = 125.05f;
            Press("GameEnd");
            Shown(ui.m_GameWin);
            var rows = ui.m_GameWin.GetComponentsInChildren<RankListItem>();
            // Two rows, ranks 1 and 2; row index 1 is the user, which is also the rank list's
            // SelectedID.
            Assert.Equal(new[] { 1, 2 }, rows.Select(r => Get<int>(r.m_rankID, "m_setNumber")));
            Assert.Equal(new[] { "2分5秒050", "小明" }, new[] { rows[1].m_time.text, rows[1].m_nickName.text });
            Assert.Equal(1, Get<RankList>(ui.m_GameWin, "m_rankList").SelectedID);
            // Second place must fill two thirds of the star bar.
            Assert.Equal(2f / 3, Get<float>(Get<PicBar>(ui.m_GameWin, "m_stars"), "m_setPercent"), 4);

            Click(ui.m_GameWin, "Btn_Next");
            Shown(ui.m_GamePrize);
            // The prize page shows 200 gold for the rank and 300 as the sum.
            Assert.Equal("200", Get<Text>(ui.m_GamePrize, "m_gold_rank").text);
            Assert.Equal(300, Get<int>(Get<PicNumberGroup>(ui.m_GamePrize, "m_gold_sum"), "m_setNumber"));
            Click(ui.m_GamePrize, "Btn_Next");
            Assert.True(EngineHost.RunUntil(() => listener.Calls.Count > 0, 60));
            Assert.Equal(new[] { "end" }, listener.Calls);
        }

        [Fact]
        public void GameEnd_BelowThird_OpensPageFailWithTheWeakPerformances_AndItsRestart()
        {
            // Three AI cars make four racers, and the user ends last, at rank 4.
            Loaded(aiCars: 3);
            var listener = new Listener();
            SharedMasters.SetResultListener(listener);
            RunTo(RacingState.Racing);
            var fail = UIPages.M_Inst.m_GameFail;
            Press("GameEnd");
            Shown(fail);
            Assert.Equal(4, VehicleMaster.M_Inst.getUserRecord().m_rank);
            var icons = new[] { "m_StaightPerform", "m_TurnPerform", "m_RampPerform", "m_SpeedPerform" }.Select(f => Get<RectTransform>(fail, f)).ToArray();
            // The four performance icons are laid out 62 units apart, from 143 down to -43.
            Assert.Equal(new[] { 143f, 81f, 19f, -43f }, icons.Select(i => i.anchoredPosition.y));
            Assert.True(Get<RectTransform>(fail, "m_upgradeInto").GetChild(0).gameObject.activeSelf);
            Click(fail, "Btn_Restart");
            // Restart must reload the race back to AllLoaded within 300 frames and report "submit"
            // once.
            Assert.True(EngineHost.RunUntil(() => RacingMasters.ReachState(RacingState.AllLoaded), 300));
            Assert.Equal(new[] { "submit" }, listener.Calls);
        }

        [Fact]
        public void PageBatteryEmpty_PausesTheRace_AndRechargesForDiamondsThroughEconomyMaster()
        {
            // The charge costs 10 diamonds, so 19 diamonds leave 9.
            const int diamonds = 19, left = 9;
            Loaded();
            var listener = new Listener();
            SharedMasters.SetResultListener(listener);
            RunTo(RacingState.Racing);
            var pack = Pro.Datas.DataRoot.M_Inst.m_data.m_PackData;
            pack.m_Diamond = diamonds;
            var car = VehicleMaster.M_Inst.UserVehicle;
            var page = UIPages.M_Inst.m_BatteryEmpty;
            bool audio = AudioMaster.M_Inst.ToogleAudio;
            // A nearly empty battery is enough to open the battery page, which pauses time and
            // turns audio off.
            car.m_motor.m_playerData.m_BatteryPower = 0.001f;
            Shown(page);
            Assert.Equal(0f, Time.timeScale);
            Assert.False(AudioMaster.M_Inst.ToogleAudio);
            Assert.Equal(10, Get<int>(Get<PicNumberGroup>(page, "m_diamondCost"), "m_setNumber"));

            Click(page, "All/Buttons/btn_charge");
            Assert.Equal(left, pack.m_Diamond);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(100f, car.m_motor.m_playerData.m_BatteryPower);
            Assert.Equal(100f, pack.m_batteryPower[0]);
            // After recharging, the car's next weapon is expected to be SuperRush.
            Assert.Equal(Pro.WeaponType.SuperRush, Get<Pro.WeaponType>(car.m_weaponOperator, "m_nextWeaponType"));
            Assert.Equal(new[] { "battery" }, listener.Calls);
            Assert.Same(UIPages.M_Inst.m_playingUI, Page_Base.M_PageCurrent);
            // Audio must come back to the state it had before the page opened.
            Assert.Equal(audio, AudioMaster.M_Inst.ToogleAudio);
        }

        [Fact]
        public void AccountDown_ShowsEachImageForItsSpan_AndReportsTheEndWhenTheLastAppears()
        {
            Loaded();
            RunTo(RacingState.BeginAccount);
            var account = UIPages.M_Inst.m_playingUI.m_accountDown;
            var images = Enumerable.Range(0, 3).Select(i => account.transform.GetChild(i).gameObject).ToArray();
            // Reads the active state of the first three countdown images.
            bool[] Shown() => images.Select(g => g.activeSelf).ToArray();
            // After 25 frames the first image shows, and each following 50 frames moves the
            // countdown on by one image.
            EngineHost.RunFrames(25);
            Assert.Equal(new[] { true, false, false }, Shown());
            EngineHost.RunFrames(50);
            Assert.Equal(new[] { false, true, false }, Shown());
            Assert.False(account.accountToEnd());
            EngineHost.RunFrames(50);
            Assert.Equal(new[] { false, false, true }, Shown());
            // accountToEnd turns true, and the race starts, as soon as the last image appears;
            // isOver is true only once that image is hidden too.
            Assert.True(account.accountToEnd() && RacingMasters.InRacing);
            Assert.False(account.isOver());
            EngineHost.RunFrames(50);
            Assert.True(account.isOver());
            Assert.Equal(new[] { false, false, false }, Shown());
        }

        [Fact]
        public void AwatarIcons_MarkTheAICarsWithinShowingDistance_KeepingEachShownAMoment()
        {
            Loaded();
            RunTo(RacingState.Racing);
            var icons = UIPages.M_Inst.m_playingUI.GetComponentInChildren<AwatarIcons>().transform;
            var container = icons.Find("IconContainer_vehicle_car");
            // Exactly one icon container exists, for the single AI car.
            Assert.Equal(1, Enumerable.Range(0, icons.childCount).Count(i => icons.GetChild(i).name.StartsWith("IconContainer_")));
            Transform icon = container.Find("Icon"), behind = container.Find("behindConnect");
            Assert.False(icon.gameObject.activeSelf);

            // With the user moved ahead to z 60, the AI car is within showing distance behind, so
            // the icon and its behind connector show.
            VehicleMaster.M_Inst.UserVehicle.transform.position = new Vector3(0, 0.5f, 60);
            EngineHost.RunFrames(3);
            Assert.True(icon.gameObject.activeSelf && behind.gameObject.activeSelf);
            Assert.False(container.Find("frontConnect").gameObject.activeSelf);
            // The AI car moves close behind; its icon stays for a few frames and is hidden ten
            // frames later.
            VehicleMaster.M_Inst.EnemyCars[0].transform.position = new Vector3(0, 0.5f, 55);
            EngineHost.RunFrames(3);
            Assert.True(icon.gameObject.activeSelf);
            EngineHost.RunFrames(10);
            Assert.False(icon.gameObject.activeSelf);
        }

        [Fact]
        public void PerformanceStats_ShowsTheFramesCountedOverEachSecond()
        {
            // The test builds a bare TopRoot with CYBEVIK_App and the stats component, with no
            // race loaded.
            ResetStatics();
            var top = Node((Transform)null, "TopRoot", typeof(CYBEVIK_App));
            var stats = Node(top, "stats", typeof(PerformanceStats)).GetComponent<PerformanceStats>();
            stats.fpsText = Node(top, "fps", typeof(Text)).GetComponent<Text>();
            EngineHost.RunFrames(10);
            // The text is cleared after 10 frames; 30 frames later it is still empty because the
            // count covers a whole second, and the next update shows 60 frames.
            stats.fpsText.text = "";
            EngineHost.RunFrames(30);
            Assert.Equal("", stats.fpsText.text);
            EngineHost.RunUntil(() => stats.fpsText.text != "", 60);
            Assert.Equal("FPS: 60", stats.fpsText.text);
        }
    }
}
