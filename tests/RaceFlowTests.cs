/*
 * Runs the whole race lifecycle on the RaceFixture scene: boot and loading, the racing state
 * machine from camera orbit through countdown to finish, tearing a race down or restarting it and
 * passing the LevelResult to a listener, the loading indicator, spawning and ranking cars, the
 * effect and weapon pools, and the chase camera. Most tests start from Loaded() and advance with
 * RunTo or a set number of EngineHost frames, so each assertion describes the state after that
 * many simulated frames. RunUntil returns false once its frame limit runs out.
 */
using System.Collections;
using System.Linq;
using CYBEVIK.Struct.Base;
using Pro;
using Pro.Asset;
using Pro.Datas;
using Pro.Drive;
using Pro.Effects;
using Pro.Masters;
using Pro.Prop;
using Pro.UI;
using Tests.Support;
using UnityEngine;
using Xunit;
using static Tests.Support.RaceFixture;

namespace Tests
{
    public class RaceFlowTests : EngineTest
    {
        [Fact]
        public void Boot_LoadsTheMastersUnderSharedMasters_ThenStartsTheLevel()
        {
            var shared = Scene();
            // One step is enough for LoadMaster under the shared root to become the Inst
            // singleton.
            EngineHost.Step();
            var loading = shared.transform.Find("LoadMaster/Loading").gameObject;
            Assert.Same(shared.GetComponentInChildren<LoadMaster>(), LoadMaster.Inst);
            Assert.True(EngineHost.RunUntil(() => loading.activeSelf, 10));

            Assert.True(EngineHost.RunUntil(() => RacingMasters.ReachState(RacingState.AllLoaded), 300));
            // These masters must sit under the shared root.
            foreach (Component master in new Component[] { DataRoot.M_Inst, TutorialMaster.M_Inst, AudioMaster.M_Inst, EconomyMaster.M_Inst,
                PhysicsMaster.M_Inst, LevelMaster.M_Inst, TaskMaster.M_Inst })
                Assert.Same(shared.transform, master.transform.parent);
            // The UI pages and the racing masters go under TopRoot instead, and the per-race
            // masters sit under RacingMasters.
            Transform top = CYBEVIK_NodeUtil.TopRoot;
            Assert.Same(top, UIPages.M_Inst.transform.parent);
            Assert.Same(top, RacingMasters.M_Inst.transform.parent);
            foreach (Component master in new Component[] { CameraControl.M_Inst, EffectsMaster.M_Inst, WeaponsMaster.M_Inst, VehicleMaster.M_Inst })
                Assert.Same(RacingMasters.M_Inst.transform, master.transform.parent);
            var level = LevelMaster.M_Inst;
            Assert.Equal("Ring", level.CurrentLevelConfig.m_mapName);
            // The Ring map has a path length of 400 and a half road width of 6.
            Assert.Equal(400f, level.CurvyPath.m_pathLen, 3);
            Assert.Equal(6f, PhysicsMaster.M_Inst.HalfRoadWidth, 3);
            // The finish line starts inactive and the distant camera starts enabled.
            Assert.False(level.m_level_finishLine.gameObject.activeSelf);
            Assert.True(CameraControl.M_Inst.m_cameraDistant.enabled);
            Assert.True(EngineHost.RunUntil(() => !loading.activeSelf, 30));
        }

        [Fact]
        public void RacingState_CountsDownAfterTheCameraOrbit_ThenRacesUntilFinished()
        {
            Loaded();
            var account = UIPages.M_Inst.m_playingUI.m_accountDown;
            // Right after loading, the camera orbit is still running, so the countdown hasn't
            // started yet.
            Assert.False(RacingMasters.ReachState(RacingState.BeginAccount));
            RunTo(RacingState.BeginAccount);
            float begin = Time.time;
            Assert.False(RacingMasters.RacingStarted());
            RunTo(RacingState.Racing);
            // The countdown lasts about 2 seconds of game time, checked to one decimal place.
            Assert.Equal(2f, Time.time - begin, 1);
            Assert.True(account.accountToEnd());
            // Every car is Bursting as the race starts.
            foreach (var car in VehicleMaster.M_Inst.AllVehicles) Assert.Equal(Motor.DriveState.Bursting, car.m_motor.getDriveState());

            // GameEnd finishes the race on the next step, and both cars are then in the record
            // list.
            Press("GameEnd");
            EngineHost.Step();
            Assert.True(RacingMasters.AtState(RacingState.Finished));
            Assert.Equal(2, VehicleMaster.M_Inst.m_recordList.Count);
        }

        [Fact]
        public void FinishPlaying_TearsDownTheRace_AndHandsTheResultToLevelEnd()
        {
            Loaded();
            var listener = new Listener();
            SharedMasters.SetResultListener(listener);
            var pages = UIPages.M_Inst;
            var racing = RacingMasters.M_Inst;
            // Finishing tears the race down across frames, so the test waits until the listener is
            // called.
            SharedMasters.FinishPlaying();
            Assert.True(EngineHost.RunUntil(() => listener.Calls.Count > 0, 60));
            Assert.Equal(new[] { "end" }, listener.Calls);
            Assert.Same(Pro.Level.LevelResult.Inst, listener.Result);
            // The race never reached the finish, and the result is expected with rank -1.
            Assert.Equal(-1, listener.Result.m_RankID);
            // Unity's == is true for destroyed objects, so both cached masters must be gone.
            Assert.True(pages == null && racing == null);
            Assert.True(RacingMasters.AtState(RacingState.NotReady));
            // The level's path is cleared along with the state going back to NotReady.
            Assert.Null(LevelMaster.M_Inst.m_level_path);
        }

        [Fact]
        public void RestartPlaying_SubmitsTheResult_ThenLoadsTheLevelAgain()
        {
            Loaded();
            var listener = new Listener();
            SharedMasters.SetResultListener(listener);
            var pages = UIPages.M_Inst;
            SharedMasters.RestartPlaying();
            // One step is enough to destroy the old UI.
            EngineHost.Step();
            Assert.True(pages == null);
            Assert.True(EngineHost.RunUntil(() => RacingMasters.ReachState(RacingState.AllLoaded), 300));
            // A restart passes the result only to submit, not to end.
            Assert.Equal(new[] { "submit" }, listener.Calls);
            Assert.NotNull(UIPages.M_Inst);
            // The reloaded level spawns its two cars again.
            Assert.Equal(2, VehicleMaster.M_Inst.AllVehicles.Count);
        }

        [Fact]
        public void LoadMaster_ShowsItsQueuesProgressOnTheIndicator_AndHidesWhenAllAreDone()
        {
            Prefab("uis/Loading");
            // Builds the Loading page with an indicator, a bar at loadingBar/loadingPct and a tip
            // text.
            var ind = Node(Store.Find("Loading"), "indicator", typeof(UIIndicator));
            Path(ind, "loadingBar/loadingPct");
            Node(ind, "tip", typeof(UnityEngine.UI.Text));
            var lm = Node((Transform)null, "LoadMaster", typeof(LoadMaster)).GetComponent<LoadMaster>();
            lm.m_paths = new[] { "uis/Loading" };
            EngineHost.RunFrames(2);
            bool doneA = false, doneB = false;
            IEnumerator A(CYBEVIK_LoadPercent p) { p.set(0.5f); while (!doneA) yield return null; p.set(1); }
            IEnumerator B(CYBEVIK_LoadPercent p) { while (!doneB) yield return null; p.set(1); }
            lm.waitForLoading(A);
            var page = lm.transform.Find("Loading").gameObject;
            var bar = (RectTransform)page.transform.Find("indicator/loadingBar/loadingPct");
            EngineHost.Step();
            Assert.True(page.activeSelf);
            Assert.NotEqual("", page.GetComponentInChildren<UnityEngine.UI.Text>().text);
            // With A alone at 0.5, the bar is half of its full 558 width.
            Assert.Equal(0.5f * 558, bar.sizeDelta.x, 2);
            lm.waitForLoading(B);
            doneA = true;
            EngineHost.RunFrames(2);
            // Adding B at 0 while A reaches 1 leaves the bar at half. That fits an average over
            // the queue: (1 + 0) / 2 = 0.5.
            Assert.Equal(0.5f * 558, bar.sizeDelta.x, 2);
            doneB = true;
            EngineHost.RunFrames(2);
            // With both done the bar reaches full width, and the page hides within 10 frames.
            Assert.Equal(558f, bar.sizeDelta.x, 2);
            Assert.True(EngineHost.RunUntil(() => !page.activeSelf, 10));
        }

        [Fact]
        public void VehicleMaster_SpawnsTheConfiguredCars_RanksThemByPathDistance_AndKeepsFinishRecords()
        {
            Loaded();
            var vm = VehicleMaster.M_Inst;
            Vehicle player = vm.UserVehicle, ai = vm.EnemyCars.Single();
            Assert.Equal(new[] { player, ai }, vm.AllVehicles);
            Assert.False(player.m_isAI);
            Assert.Equal("vehicle_car", player.m_modelName);
            // The AI spawns at z 20, ahead of the player, so it holds rank 1 at first.
            Assert.Equal(new Vector3(0, 0.5f, 20), ai.transform.position);
            Assert.Equal(1, ai.GetComponent<AIController>().m_aiNumber);
            Assert.Null(LevelMaster.M_Inst.m_level_config.Find("vehiclesConfig/player"));
            EngineHost.RunFrames(3);
            Assert.Equal(new[] { 1, 2 }, new[] { ai.m_weaponOperator.m_atRank, player.m_weaponOperator.m_atRank });

            // Moving the player to z 60 puts it ahead on the path, so the order and ranks swap
            // within a few frames.
            player.transform.position = new Vector3(0, 0.5f, 60);
            EngineHost.RunFrames(3);
            Assert.Same(player, vm.m_orderedVehilces[0]);
            Assert.Equal(1, player.m_weaponOperator.m_atRank);
            UIPages.M_Inst.m_playingUI.m_timeShow = 42f;
            var record = vm.genFinishedRecord(player);
            Assert.Equal(1, record.m_rank);
            Assert.Equal(42f, record.m_time);
            // A second call for a car that is already recorded returns the same record rather than
            // adding another.
            Assert.Same(record, vm.genFinishedRecord(player));
            EngineHost.RunFrames(2);
            Assert.Equal(2, ai.m_weaponOperator.m_atRank);
            // The AI never finished, yet it still gets a record with rank 2 and a time a little
            // above the player's 42.
            vm.generateAllRecord();
            Assert.Equal(2, vm.m_recordTable[ai].m_rank);
            Assert.InRange(vm.m_recordTable[ai].m_time, 43f, 45f);
        }

        [Fact]
        public void Pools_HandBackPrecachedAndStoredUnits_AndLoadNewOnesWhenEmpty()
        {
            Loaded();
            var em = EffectsMaster.M_Inst;
            var wm = WeaponsMaster.M_Inst;
            // Eight weapons are precached into the store when loading.
            Assert.Equal(8, wm.m_StoredWeapons.childCount);
            var stored = em.m_StoredEffects.GetChild(0).gameObject;
            // The first request hands out the stored effect, activated and moved under
            // m_UsingEffects. With the store then empty, the next request makes a fresh one.
            var fx = em.getEffect(EffectType.Explosion);
            Assert.Same(stored, fx);
            Assert.True(fx.activeSelf && fx.transform.parent == em.m_UsingEffects);
            var fresh = em.getEffect(EffectType.Explosion);
            Assert.NotSame(fx, fresh);
            // Storing deactivates the effect so it can be handed out again.
            em.Store(fx.GetComponent<SoloEffect>());
            Assert.False(fx.activeSelf);
            Assert.Same(fx, em.getEffect(EffectType.Explosion));

            var mine = wm.getWeapon(WeaponType.Mine).GetComponent<WeaponSystem>();
            mine.m_weaponType = WeaponType.Mine;
            mine.setState(WeaponSystem.LaunchState.chaos);
            mine.setIntact(false);
            // Storing the same mine twice still leaves it under the store.
            wm.Store(mine);
            wm.Store(mine);
            Assert.Same(wm.m_StoredWeapons, mine.transform.parent);
            // A mine that isn't intact stays in the store while another one is handed out.
            Assert.NotSame(mine.gameObject, wm.getWeapon(WeaponType.Mine));
            mine.setIntact(true);
            // Once intact it is handed out. The next request gets a different unit because this
            // one is now in use.
            Assert.Same(mine.gameObject, wm.getWeapon(WeaponType.Mine));
            Assert.NotSame(mine.gameObject, wm.getWeapon(WeaponType.Mine));
        }

        [Fact]
        public void CameraControl_OrbitsInFromInFrontOfTheCar_ThenFollowsItFromBehind()
        {
            Loaded();
            var cam = CameraControl.M_Inst;
            var car = VehicleMaster.M_Inst.UserVehicle;
            Assert.Same(car.transform, cam.m_target);
            EngineHost.Step();
            // During the orbit the camera sits more than 10 units ahead of the car.
            Assert.True(cam.transform.position.z > car.transform.position.z + 10);
            RunTo(RacingState.BeginAccount);
            car.transform.position = new Vector3(0, 0.5f, 70);
            EngineHost.RunFrames(60);
            Vector3 offset = car.transform.InverseTransformDirection(cam.transform.position - car.transform.position);
            // After the countdown and 60 frames the camera is 2 to 6 units behind the car and 2 to
            // 6 units above it, in the car's own space, facing within about 60 degrees of the
            // car's heading.
            Assert.InRange(offset.z, -6f, -2f);
            Assert.InRange(offset.y, 2f, 6f);
            Assert.True(Vector3.Dot(cam.transform.forward, car.transform.forward) > 0.5f);
        }
    }
}
