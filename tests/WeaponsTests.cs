/*
 * Exercises weapons and track props on a straight three-segment level built by the DriveFixture
 * helpers. Each test registers the weapon prefabs it needs through Weapon and places AI cars or
 * the player with Car and Player. It then hands a weapon to a WeaponOperator and runs EngineHost
 * frames until the effect shows on cars, pools or LevelResult. Trigger and collision handlers are
 * called with SendMessage on a chosen collider, so no physics contact is needed. The player fires
 * with "Submit" through CrossPlatformInputManager; Dispose puts the race back to NotReady and
 * clears input, so one test's button and race state cannot reach the next.
 */
using CYBEVIK.CrossPlatformInput;
using CYBEVIK.Util.Curcy;
using Pro;
using Pro.Drive;
using Pro.Level;
using Pro.Masters;
using Pro.Prop;
using Tests.Support;
using UnityEngine;
using Xunit;
using static Tests.Support.DriveFixture;
using PathTrend = CYBEVIK.Util.Curcy.PathTrend;

namespace Tests
{
    public class WeaponsTests : EngineTest
    {
        /// <summary>
        /// The race and input are reset before the base teardown runs.
        /// </summary>
        public override void Dispose() { Race(RacingState.NotReady); CrossPlatformInputManager.ClearAllInput(); base.Dispose(); }

        static void Road() => Level(PathTrend.Straight, PathTrend.Straight, PathTrend.Straight);
        /// <summary>
        /// The rear collider is the part of a car that prop triggers are handed in most of these
        /// tests.
        /// </summary>
        static Collider Rear(Vehicle car) => car.m_rearCollider;
        /// <summary>
        /// Returns null when no explosion is under the effects root, which several tests use to
        /// show that nothing has blown up yet.
        /// </summary>
        static GameObject Explosion() => EffectsMaster.M_Inst.m_UsingEffects.GetComponentInChildren<Pro.Effects.ExplosionTurnMass>()?.gameObject;

        // A prop-box hood is held, fired with "Submit", keeps the car invincible, and returns to the pool for reuse.
        [Fact]
        public void PlayerFiresAHoodWithSubmitAndItReturnsToThePool()
        {
            Road(); Data(); Hud();
            Weapon("hood", typeof(Hood), null);
            var car = Player();
            var op = car.m_weaponOperator;
            // A prop-box hood is accepted while the operator holds nothing; with one held,
            // couldReceiveWeapon turns false.
            Assert.True(op.ReceiveWeapon(WeaponType.Hood, WeaponSource.PropBox));
            Assert.False(op.couldReceiveWeapon());
            // The weapon settles some frames after it is received, so the test waits for it.
            Assert.True(EngineHost.RunUntil(() => op.getSettledWeapon() != null, 200));
            var hood = op.getSettledWeapon();
            Assert.Equal(WeaponType.Hood, hood.m_weaponType);
            // Three idle frames show the hood does not fire on its own for the player.
            EngineHost.RunFrames(3);
            Assert.False(hood.isFired());
            // The button is held for two frames, then released, so only one shot is taken.
            CrossPlatformInputManager.SetButtonPressed("Submit", true);
            EngineHost.RunFrames(2);
            CrossPlatformInputManager.SetButtonPressed("Submit", false);
            Assert.True(hood.isFired());
            // While the hood is out, a second attack is refused.
            Assert.False(op.tryAttack(WeaponType.Missle));
            // The use logs are indexed by WeaponType minus one; this single use counts as one
            // success.
            Assert.Equal((1, 1), (LevelResult.Inst.m_useWeaponLogs[(int)WeaponType.Hood - 1].usedTime, LevelResult.Inst.m_useWeaponLogs[(int)WeaponType.Hood - 1].successTime));
            Assert.True(EngineHost.RunUntil(() => hood.isRecycled(), 1000));
            // Once the hood is recycled, the operator is free to attack again.
            Assert.True(op.tryAttack(WeaponType.Missle));
            Assert.False(hood.gameObject.activeSelf);
            op.ReceiveWeapon(WeaponType.Hood, WeaponSource.Ability);
            Assert.True(EngineHost.RunUntil(() => op.getSettledWeapon() != null, 200));
            // The same hood instance comes back, showing it was taken from the pool and not
            // created anew.
            Assert.Same(hood, op.getSettledWeapon());
        }

        // An AI missile locks on the car ahead, fires after a second's lock, explodes where that car is, and recycles.
        [Fact]
        public void MissileLocksOnTheCarAheadAndExplodesAtIt()
        {
            Road(); Data(); Hud();
            Weapon("missle", typeof(Missle), typeof(MissleAmmo), ":CYBEVIK.Util.Curcy.Navigator", "Effects/MissleFlame", "Effects/Smoke/smokes:UnityEngine.ParticleSystem");
            // The target is 40 m ahead of the shooter, so it is the car the missile locks on.
            var shooter = Car(z: 20);
            var target = Car(z: 60);
            shooter.m_weaponOperator.ReceiveWeapon(WeaponType.Missle, WeaponSource.PropBox);
            Assert.True(EngineHost.RunUntil(() => shooter.m_weaponOperator.getSettledWeapon() != null, 10));
            var missile = (Missle)shooter.m_weaponOperator.getSettledWeapon();
            Assert.True(EngineHost.RunUntil(() => missile.m_lockedTarget != null, 10));
            Assert.Same(target.m_weaponOperator, missile.m_lockedTarget);
            // The locked car lists the missile among its dangers while it is aimed at.
            Assert.Contains(missile, target.m_weaponOperator.m_dangers);
            // Time.time is read after the lock is seen, so the measured wait runs from lock to
            // fire.
            float locked = Time.time;
            Assert.True(EngineHost.RunUntil(() => missile.isFired(), 80));
            // Firing comes one second after the lock, with 0.1 s allowed for frame steps.
            Assert.InRange(Time.time - locked, 1f, 1.1f);
            Assert.True(EngineHost.RunUntil(() => Explosion() != null, 200));
            // The explosion is placed at the locked car's position, within 1 cm.
            Assert.True((Explosion().transform.position - target.m_position).magnitude < 0.01f);
            Assert.True(EngineHost.RunUntil(() => missile.isRecycled(), 400));
        }

        // A dropped mine lands, arms, and blows up under the next car that runs into it.
        [Fact]
        public void MineArmsOnTheGroundAndBlowsUpUnderACar()
        {
            Road(); Data();
            Weapon("mine", typeof(Mine), typeof(MineAmmo), ":UnityEngine.Collider", "Effects");
            // The dropper is ahead at 60 and the victim behind at 20, the car that would run into
            // a dropped mine.
            var dropper = Car(z: 60);
            var victim = Car(z: 20);
            dropper.m_weaponOperator.ReceiveWeapon(WeaponType.Mine, WeaponSource.PropBox);
            Assert.True(EngineHost.RunUntil(() => dropper.m_weaponOperator.getSettledWeapon() != null, 20));
            var mine = (Mine)dropper.m_weaponOperator.getSettledWeapon();
            // As an AI holder, the dropper lays the mine by itself.
            Assert.True(EngineHost.RunUntil(() => mine.isFired(), 20));
            var ammo = (MineAmmo)mine.Ammo;
            // A node on the road layer stands for the ground the mine lands on.
            var ground = Node("road", null, typeof(Collider));
            ground.layer = PhysicsMaster.M_Inst.m_layer_road;
            // Before landing, a car touching the mine does nothing, as the null explosion after
            // three frames shows.
            ammo.SendMessage("OnTriggerEnter", Rear(victim));
            EngineHost.RunFrames(3);
            Assert.Null(Explosion());
            // Landing on the road layer is what arms the mine; the velocity is zeroed so it comes
            // to rest.
            ammo.SendMessage("OnCollisionEnter", new Collision { collider = ground.GetComponent<Collider>() });
            ammo.GetComponent<Rigidbody>().velocity = Vector3.zero;
            EngineHost.RunFrames(3);
            // Once armed, the mine drops its Rigidbody and its collider becomes a trigger.
            Assert.Null(ammo.GetComponent<Rigidbody>());
            Assert.True(ammo.GetComponent<Collider>().isTrigger);
            ammo.SendMessage("OnTriggerEnter", Rear(victim));
            EngineHost.RunFrames(2);
            Assert.NotNull(Explosion());
            // The explosion is placed exactly at the mine.
            Assert.Equal(ammo.transform.position, Explosion().transform.position);
            Assert.True(EngineHost.RunUntil(() => mine.isRecycled(), 100));
        }

        // A bug fired from behind homes in on the leader and jams it: its nitro is wiped for the bug's working time.
        [Fact]
        public void BugJamsTheLeaderForItsWorkingTime()
        {
            Road(); Data(); Hud();
            Weapon("flyBug", typeof(FlyBug), typeof(FlyBugAmmo), ":CYBEVIK.Util.Curcy.Navigator", ":UnityEngine.AudioSource", "Body", "Effects/EMI", "Effects/TrailFlow/Lines");
            var leader = Car(z: 60);
            var chaser = Car(z: 20);
            // Rank 2 of 2 puts the chaser last, behind the leader at 60.
            chaser.m_weaponOperator.setRank(2, 2);
            chaser.m_weaponOperator.ReceiveWeapon(WeaponType.FlyBug, WeaponSource.PropBox);
            // The FlyBug has reached the leader when its counter becomes 1.
            Assert.True(EngineHost.RunUntil(() => leader.m_weaponOperator.m_attackedTimeByFlyBug == 1, 200));
            // One second of nitro fed in while jammed must leave nothing saved.
            leader.m_motor.m_nitroBar.turnTimeToFuel(1);
            EngineHost.RunFrames(2);
            Assert.Equal(0f, leader.m_motor.m_nitroBar.m_nitroFuelSaved);
            // The counter drops back to 0 when the working time ends.
            Assert.True(EngineHost.RunUntil(() => leader.m_weaponOperator.m_attackedTimeByFlyBug == 0, 400));
            leader.m_motor.m_nitroBar.turnTimeToFuel(1);
            EngineHost.RunFrames(2);
            // After the jam the same one second is saved as 2 units of fuel, so the earlier 0 came
            // from the jam and not from the conversion.
            Assert.Equal(2f, leader.m_motor.m_nitroBar.m_nitroFuelSaved, 3);
        }

        // The player turns into a rolling ball with "Submit": it runs down the road on its own and knocks aside the cars it meets.
        [Fact]
        public void BallRollsDownTheRoadKnockingCarsAside()
        {
            Road(); Data(); Hud();
            var ball = Weapon("ballastic", typeof(Ballastic), null, "Body/Idle", "Body/run/view", "Effects", "Sounds/rotate:UnityEngine.AudioSource", "Sounds/crash:UnityEngine.AudioSource");
            // The crash audio source gets a clip so the crash sound has something to play.
            ball.GetComponentInChildren<AudioSource>(true).clip = AudioMaster.M_Inst.crashClips[0];
            var player = Player(z: 20);
            var ai = Car(z: 35);
            // The AI's nitro is filled so that losing it marks the moment the ball hits it.
            ai.m_motor.m_nitroBar.turnTimeToFuel(1);
            player.m_weaponOperator.ReceiveWeapon(WeaponType.Ballastic, WeaponSource.Ability);
            EngineHost.RunUntil(() => player.m_weaponOperator.getSettledWeapon() != null, 100);
            EngineHost.RunFrames(3);
            // Submit stays held to the end of the test; Dispose clears it.
            CrossPlatformInputManager.SetButtonPressed("Submit", true);
            EngineHost.RunFrames(2);
            // Pressing Submit switches the player's motor into the Ballastic drive state.
            Assert.Equal(Motor.DriveState.Ballastic, player.m_motor.getDriveState());
            Assert.True(EngineHost.RunUntil(() => ai.m_motor.m_nitroBar.m_nitroFuelSaved == 0, 120));
            // The player has rolled forward from z 20 past 30 with no steering input from the
            // test.
            Assert.True(player.transform.position.z > 30);
            // The AI is knocked sideways at more than 1 m/s.
            Assert.True(Mathf.Abs(ai.m_rigidBody.velocity.x) > 1);
        }

        // An AI behind the leader fires its tornado; the car it reaches is thrown up and loses its nitro, the firer is spared.
        [Fact]
        public void TornadoLiftsTheCarItReaches()
        {
            Road(); Data();
            Weapon("tornado", typeof(Tornado), typeof(TornadoAmmo), ":CYBEVIK.Util.Curcy.Navigator", "Effects");
            var firer = Car(z: 20);
            // The victim is 2 m ahead of the firer, within reach of a tornado fired at once.
            var victim = Car(z: 22);
            victim.m_motor.m_nitroBar.turnTimeToFuel(1);
            // Rank 2 of 2 makes the firer the car behind, so the AI fires.
            firer.m_weaponOperator.setRank(2, 2);
            firer.m_weaponOperator.ReceiveWeapon(WeaponType.Tornado, WeaponSource.PropBox);
            // Free motion marks the car being thrown; an upward speed above 10 m/s shows the lift.
            Assert.True(EngineHost.RunUntil(() => victim.m_freeMotion, 20));
            Assert.True(victim.m_rigidBody.velocity.y > 10f);
            Assert.Equal(0f, victim.m_motor.m_nitroBar.m_nitroFuelSaved);
            // The firer itself stays under normal control.
            Assert.False(firer.m_freeMotion);
        }

        // A prop box gives a weapon drawn from the rank band's table (zero weights never come up) and hides until its refresh time.
        [Theory]
        [InlineData(1, WeaponType.Missle)]
        [InlineData(2, WeaponType.Hood)]
        [InlineData(4, WeaponType.Mine)]
        public void PropBoxDrawsFromTheRankBand(int rank, WeaponType expected)
        {
            Road(); Data();
            // Each weapon is registered by prefab name with no ammo type.
            foreach (var (n, t) in new[] { ("missle", typeof(Missle)), ("hood", typeof(Hood)), ("mine", typeof(Mine)) }) Weapon(n, t, null);
            var car = Car();
            // With four vehicles, rank 1 draws from the ahead table, rank 2 from the centre table
            // and rank 4 from the behind table. Each table has exactly one weight above zero, so
            // every draw is fixed: Missle with weight 2, Hood with 1, Mine with 3.
            VehicleMaster.M_Inst.m_vehicleCount = 4;
            car.m_weaponOperator.setRank(rank, rank);
            var boxes = Node("randomBoxes", null, typeof(RandomBox)).GetComponent<RandomBox>();
            PropRate R(WeaponType w, float p) => new PropRate { m_prop = w, m_priority = p };
            boxes.m_props_ahead = new[] { R(WeaponType.Mine, 0), R(WeaponType.Missle, 2) };
            boxes.m_props_center = new[] { R(WeaponType.Hood, 1), R(WeaponType.Missle, 0) };
            boxes.m_props_behind = new[] { R(WeaponType.Hood, 0), R(WeaponType.Mine, 3) };
            boxes.m_refreshTime = 1;
            // The box node carries BoxInst, and its child view is what the car touches.
            var view = Node("view", Node("box", boxes.transform, typeof(BoxInst)).transform);
            // Three frames let the boxes initialise before the touch.
            EngineHost.RunFrames(3);
            view.SendMessage("OnTriggerEnter", Rear(car));
            // The view hides at once, inside the trigger call.
            Assert.False(view.activeSelf);
            EngineHost.RunFrames(2);
            Assert.Equal(expected, car.m_weaponOperator.getSettledWeapon().m_weaponType);
            // With a refresh time of 1 s, the view comes back within 80 frames.
            Assert.True(EngineHost.RunUntil(() => view.activeSelf, 80));
        }

        // Coins fly off when the player touches them and count in the level result; a diamond fired by the player counts too.
        [Fact]
        public void PlayerPickupsCountInTheLevelResult()
        {
            Road(); Data(); Hud();
            Weapon("diamond", typeof(Diamond), null);
            var player = Player();
            var ai = Car(z: 30);
            var golds = Node("golds", null, typeof(GoldsManager)).GetComponent<GoldsManager>();
            var coin = Node("coin", golds.transform, typeof(PropCollider));
            // Rotating 90 degrees about x turns the coin's up vector to +z.
            coin.transform.rotation = Quaternion.Euler(90, 0, 0);
            EngineHost.RunFrames(3);
            // An AI touch collects nothing, and the player's second touch adds nothing either, so
            // the pick equals one big coin.
            coin.SendMessage("OnTriggerEnter", Rear(ai));
            coin.SendMessage("OnTriggerEnter", Rear(player));
            coin.SendMessage("OnTriggerEnter", Rear(player));
            Assert.Equal(LevelMaster.M_Inst.CurrentLevelConfig.m_gold_big_coin, LevelResult.Inst.m_gold_pick);
            // A flying coin spins about its own axis from the pose it was placed in.
            EngineHost.RunFrames(3);
            // After three frames, up is still +z, so the coin spins about that axis and keeps the
            // pose it was placed in.
            Assert.Equal(0f, Vector3.Distance(Vector3.forward, coin.transform.up), 3);
            // The coin deactivates once its flight ends.
            Assert.True(EngineHost.RunUntil(() => !coin.activeSelf, 300));

            player.m_weaponOperator.ReceiveWeapon(WeaponType.Diamond, WeaponSource.Ability);
            EngineHost.RunUntil(() => player.m_weaponOperator.getSettledWeapon() != null, 100);
            CrossPlatformInputManager.SetButtonPressed("Submit", true);
            EngineHost.RunFrames(5);
            // Firing the diamond counts one diamond pick.
            Assert.Equal(1, LevelResult.Inst.m_diamond_pick);
        }

        // A slowing zone drags a car running above its allowed share of top speed and drains its nitro while it is inside.
        [Fact]
        public void SlowingZoneDragsAFastCarWhileInside()
        {
            Road(); Data(); Hud();
            var car = Player();
            var zone = Node("decelerator", null, typeof(Decelerator));
            // The car enters the zone at exactly its top speed.
            car.m_rigidBody.velocity = new Vector3(0, 0, car.m_motor.m_MaxSpeed);
            car.m_motor.m_nitroBar.turnTimeToFuel(1);
            zone.SendMessage("OnTriggerEnter", Rear(car));
            EngineHost.RunFrames(3);
            // Three frames inside take more than 0.5 off its forward speed.
            Assert.True(car.m_rigidBody.velocity.z < car.m_motor.m_MaxSpeed - 0.5f);
            Assert.Equal(0f, car.m_motor.m_nitroBar.m_nitroFuelSaved);
            // The sand dust effect runs while the car is inside.
            Assert.True(car.m_envEffectTrigger.isEffectOn(Pro.EnvEffectType.SandDust));
            zone.SendMessage("OnTriggerExit", Rear(car));
            EngineHost.RunFrames(2);
            Assert.False(car.m_envEffectTrigger.isEffectOn(Pro.EnvEffectType.SandDust));
            // After the exit, the speed is sampled and must hold over two more frames, so the drag
            // ends with the exit.
            float v = car.m_rigidBody.velocity.z;
            EngineHost.RunFrames(2);
            Assert.Equal(v, car.m_rigidBody.velocity.z, 3);
        }

        // A car leaving a boost pad in the air spins freely for the pad's rotate time.
        [Fact]
        public void BoostPadSetsAnAirborneCarSpinning()
        {
            Road(); Data();
            var car = Car();
            var pad = Node("accelerator", null, typeof(Accelerator));
            pad.SendMessage("OnTriggerEnter", Rear(car));
            EngineHost.RunFrames(2);
            // While the car is on the pad, no spin is applied about z.
            Assert.Equal(0f, car.m_rigidBody.angularVelocity.z);
            pad.SendMessage("OnTriggerExit", Rear(car));
            EngineHost.RunFrames(3);
            // Leaving the pad hands the car to free motion and sets it spinning above 0.5 rad/s.
            Assert.True(car.m_freeMotion);
            Assert.True(car.m_rigidBody.angularVelocity.magnitude > 0.5f);
        }

        // Inside an extern space a car far off the road is not out of track; once it leaves, it is put back.
        [Fact]
        public void ExternSpaceKeepsACarOffTheRoadOnTrack()
        {
            Road(); Data();
            var car = Car(z: 50);
            int resets = 0;
            // Each reset of the car's position is counted through OnResetPosition.
            car.OnResetPosition += () => resets++;
            var space = Node("space", null, typeof(ExternSpace));
            car.m_rigidBody.velocity = new Vector3(0, 0, 10);
            // The front collider is used here, not the rear one.
            space.SendMessage("OnTriggerEnter", car.m_frontCollider);
            // The car is moved 30 m to the side of the road while inside the space.
            car.transform.position = new Vector3(30, 0, 50);
            EngineHost.RunFrames(10);
            // Ten frames inside bring no reset.
            Assert.Equal(0, resets);
            space.SendMessage("OnTriggerExit", car.m_frontCollider);
            EngineHost.RunFrames(3);
            // The exit is followed by exactly one reset within three frames.
            Assert.Equal(1, resets);
        }

        // A barrier hit by a car flies off and pushes the car back.
        [Fact]
        public void BarrierFliesOffAndPushesTheCarBack()
        {
            Road(); Data();
            var car = Car(z: 50);
            var barriers = Node("barriers", null, typeof(BarriersManager));
            var block = Node("block", barriers.transform, typeof(PropCollider));
            // The block stands 2 m to the side of the car and 2 m ahead of it.
            block.transform.position = new Vector3(2, 0, 52);
            EngineHost.RunFrames(3);
            car.m_rigidBody.velocity = new Vector3(0, 0, 20);
            EngineHost.RunFrames(2);
            // The sideways speed is sampled after two frames of running, as the baseline for the
            // push.
            float vx = car.m_rigidBody.velocity.x;
            block.SendMessage("OnTriggerEnter", car.m_frontCollider);
            // The push happens inside the trigger call, before any frame runs.
            Assert.True(car.m_rigidBody.velocity.x < vx - 0.1f);
            EngineHost.RunFrames(5);
            // Within five frames, the block has moved more than 1 m from where it was placed.
            Assert.True((block.transform.position - new Vector3(2, 0, 52)).magnitude > 1f);
            // The block deactivates once its flight ends.
            Assert.True(EngineHost.RunUntil(() => !block.activeSelf, 300));
        }

        // A RoadRunner waits for the race, then runs its navi path's lane at its velocity, keeping its height and
        // turning with the road; a flipped velocity sends it back along the path in its lane.
        [Fact]
        public void RoadRunnerFollowsItsNaviPathLaneWhileRacing()
        {
            var road = TTrack.Road(null, 100);
            var cross = TTrack.Cross();
            var volumes = TTrack.Volumes(road, cross, 0f, 0.5f, 0.5f, 0.5f);
            var lane = TTrack.Navi(null, volumes, 0f, 0.5f, 1f);
            // Every point of the lane path is set to cross fraction 0.7, the value the navigator
            // test reads back.
            foreach (var p in lane.GetComponentsInChildren<NaviPoint>()) p.m_CrossF = 0.7f;
            // The level gets a centre navi path and the lane; m_naviPathID 1 is expected to select
            // the lane, as the x of 104 below shows.
            TTrack.Level(road, cross, TTrack.Navi(null, volumes, 0f, 1f), lane);
            var go = TTrack.Node("RoadRunner", null, typeof(Navigator), typeof(RoadRunner));
            Transform t = go.transform;
            // The start is 4 m on the other side of the centre line from the navigator test, yet
            // the run ends in the same lane.
            t.position = new Vector3(10, 1, 4);
            t.rotation = Quaternion.LookRotation(Vector3.right);
            var nav = go.GetComponent<Navigator>();
            var runner = go.GetComponent<RoadRunner>();
            TTrack.Set(nav, "m_lookAhead", 10);
            TTrack.Set(runner, "m_naviPathID", 1);
            TTrack.Set(runner, "m_velocity", 50f);
            // In BeginAccount the runner initialises but must not move, as the unchanged position
            // after five frames shows.
            Race(RacingState.BeginAccount);
            Assert.True(EngineHost.RunUntil(() => runner.IsAllInited, 20));
            EngineHost.RunFrames(5);
            Assert.Equal(new Vector3(10, 1, 4), t.position);

            Race(RacingState.Racing);
            // 200 frames at 50 m/s make the 167 m of the comment below.
            EngineHost.RunFrames(200);
            // 167 m on: on the second side, in the lane 4 m outside, 1 m up, facing along the road.
            Assert.Equal(1, nav.m_atPathSegID);
            Assert.InRange(nav.m_pathDis, 175, 182);
            Assert.Equal(104, t.position.x, 0);
            Assert.Equal(1, t.position.y, 1);
            // A dot product above 0.99 means facing within about 8 degrees of +z, the direction of
            // the second side.
            Assert.True(Vector3.Dot(t.forward, Vector3.forward) > 0.99f);
            float dis = nav.m_pathDis, z = t.position.z;
            // The velocity is flipped while racing, with nothing else changed.
            TTrack.Set(runner, "m_velocity", -50f);
            EngineHost.RunFrames(60);
            // 60 frames at 50 m/s take 50 m off the path distance, give or take 2 m.
            Assert.InRange(nav.m_pathDis, dis - 52, dis - 48);
            // On the second side, moving back along the path means z falls by the same 50 m while
            // x stays in the lane.
            Assert.Equal(z - 50, t.position.z, 0);
            Assert.Equal(104, t.position.x, 0);
        }
    }
}
