using CYBEVIK.CrossPlatformInput;
using Pro;
using Pro.Drive;
using Pro.Masters;
using Tests.Support;
using UnityEngine;
using Xunit;
using static Tests.Support.DriveFixture;
using PathTrend = CYBEVIK.Util.Curcy.PathTrend;

namespace Tests
{
    public class DrivingTests : EngineTest
    {
        public override void Dispose() { Race(RacingState.NotReady); CrossPlatformInputManager.ClearAllInput(); base.Dispose(); }

        static void Straight() => Level(PathTrend.Straight, PathTrend.Straight, PathTrend.Straight);

        // The start burst RacingMasters hands every car runs Motor's burst state until its fuel is burnt.
        [Fact]
        public void RaceStartBurstPushesEachCarUntilItsFuelIsBurnt()
        {
            Straight();
            var car = Car();
            Race(RacingState.BeginAccount);
            RacingMasters.SetState(RacingState.Racing);
            float start = Time.time;
            Assert.Equal(Motor.DriveState.Bursting, car.m_motor.getDriveState());
            Assert.Equal(PhysicsMaster.M_Inst.m_startBurstTime * PhysicsMaster.M_Inst.m_nitroBurnRate, car.m_motor.m_nitroBar.m_nitroFuelSaved, 3);
            EngineHost.RunFrames(30);
            Assert.True(car.m_velocity.z > Speed + 1);
            Assert.True(EngineHost.RunUntil(() => car.m_motor.getDriveState() == Motor.DriveState.Driving, 400));
            Assert.InRange(Time.time - start, 2.9f, 3.1f);
        }

        // A stage-two tank turns the burst flame to the stage-two colour, and back to stage one once the burn takes it below the base capacity.
        [Fact]
        public void StageTwoBurstFlameTurnsBackBelowTheBaseCapacity()
        {
            Straight();
            var car = Car();
            var bar = car.m_motor.m_nitroBar;
            var flame = Node("Outer", car.transform, typeof(ParticleSystem), typeof(CYBEVIK.Effects.CYBEVIK_ParticleSystemMultiplier));
            Set(bar, "m_burstTrailColor", flame.GetComponent<CYBEVIK.Effects.CYBEVIK_ParticleSystemMultiplier>());
            EngineHost.Step();
            bar.advanceBurstFull(1);
            car.m_motor.startBurst(1.2f);
            var ps = flame.GetComponent<ParticleSystem>();
            Assert.Equal(Fields.Get<Color>(bar, "m_burstColor2"), ps.startColor);
            Assert.True(EngineHost.RunUntil(() => bar.m_nitroFuelSaved <= bar.m_nitroFuelBaseFull, 100));
            Assert.Equal(Motor.DriveState.Bursting, car.m_motor.getDriveState());
            Assert.Equal(Fields.Get<Color>(bar, "m_burstColor1"), ps.startColor);
        }

        // Drifting builds nitro; once it passes the threshold, letting go of the steering fires a burst with it.
        [Theory]
        [InlineData(0.5f, Motor.DriveState.Driving)]
        [InlineData(1.5f, Motor.DriveState.Bursting)]
        public void DriftFiresABurstOnlyPastTheNitroThreshold(float drift, Motor.DriveState after)
        {
            Straight();
            var car = Car(assist: false);
            var bar = car.m_motor.m_nitroBar;
            car.m_sideSlipping = true;
            float start = Time.time;
            EngineHost.RunFrames(2);
            Assert.Equal(Motor.DriveState.Drifting, car.m_motor.getDriveState());
            EngineHost.RunUntil(() => Time.time - start >= drift || bar.m_nitroFuelSaved > 0, 200);
            float gened = bar.m_nitroFuelGened;
            car.m_sideSlipping = false;
            EngineHost.RunFrames(2);
            Assert.Equal(after, car.m_motor.getDriveState());
            Assert.Equal(after == Motor.DriveState.Bursting ? gened : 0f, bar.m_nitroFuelSaved, 1);
            Assert.True(bar.m_rushFuelGened > 0);
        }

        // A car put back over a segment boundary mid-lap (its path point looked up afresh, as an outer space asks)
        // keeps its lap: only crossing the start line begins a new one.
        [Fact]
        public void LapCountsOnlyAtTheStartLine()
        {
            Straight();
            var car = Car(z: 150);
            EngineHost.RunFrames(2);
            Assert.Equal(1, car.m_atLoop);
            car.transform.position = new Vector3(0, 0, 92);
            car.RefreshPathPos();
            EngineHost.RunFrames(2);
            Assert.Equal(1, car.m_atLoop);
            Assert.InRange(car.m_pathDisTotal, 805, 825);
        }

        // A rush lasts its time plus the weapon upgrade; a knock-down hides the car and stops it, then restores it at top speed.
        [Fact]
        public void RushAndKnockDownRunOutTheirTime()
        {
            Straight();
            var car = Car();
            car.m_weaponOperator.advanceWeapon(WeaponType.SuperRush, 0.5f);
            car.m_motor.startRush(0.5f);
            float start = Time.time;
            Assert.Equal(Motor.DriveState.Rushing, car.m_motor.getDriveState());
            EngineHost.RunUntil(() => car.m_motor.getDriveState() != Motor.DriveState.Rushing, 200);
            Assert.InRange(Time.time - start, 0.95f, 1.1f);
            Assert.True(car.m_velocity.z > Speed + 1);

            car.m_motor.startBallastic(0.5f);
            EngineHost.RunFrames(5);
            Assert.False(car.m_trans_body.gameObject.activeSelf);
            Assert.True(car.m_rigidBody.velocity.magnitude < 1f);
            Assert.True(EngineHost.RunUntil(() => car.m_motor.getDriveState() == Motor.DriveState.Driving, 60));
            Assert.True(car.m_trans_body.gameObject.activeSelf);
            Assert.Equal(car.m_motor.m_MaxSpeed, car.m_rigidBody.velocity.z, 2);
        }

        // Missiles, tornadoes and mines wipe the nitro and stop a burst; bugs wipe the nitro only; a hood hit does neither.
        [Theory]
        [InlineData(WeaponType.Missle, Motor.DriveState.Driving, 0f)]
        [InlineData(WeaponType.FlyBug, Motor.DriveState.Bursting, 0f)]
        [InlineData(WeaponType.Hood, Motor.DriveState.Bursting, 4f)]
        public void AttacksClearNitroAndSomeStopTheBurst(WeaponType weapon, Motor.DriveState after, float fuel)
        {
            Straight();
            var car = Car();
            car.m_motor.startBurst(2);
            car.m_weaponOperator.onAttacked(weapon);
            Assert.Equal(after, car.m_motor.getDriveState());
            Assert.Equal(fuel, car.m_motor.m_nitroBar.m_nitroFuelSaved, 3);
        }

        // The player's top speed follows the trend of the segment the car is on; a tactical bonus adds on top.
        [Fact]
        public void PlayerTopSpeedFollowsTheRoadTrend()
        {
            Level(PathTrend.Straight, PathTrend.LeftTurn, PathTrend.Slope);
            Data(); Hud();
            var car = Player();
            var data = car.m_motor.m_playerData;
            Assert.True(data.SpeedMax_Straight > data.SpeedMax_Curve && data.SpeedMax_Curve > data.SpeedMax_Ramp);
            Assert.Equal(data.SpeedMax_Straight, car.m_motor.m_MaxSpeed_KPH);
            car.transform.position = new Vector3(0, 0, 150);
            EngineHost.RunFrames(2);
            Assert.Equal(data.SpeedMax_Curve, car.m_motor.m_MaxSpeed_KPH);
            car.transform.position = new Vector3(0, 0, 250);
            EngineHost.RunFrames(2);
            Assert.Equal(data.SpeedMax_Ramp, car.m_motor.m_MaxSpeed_KPH);
            car.m_motor.addMaxSpeed(10);
            Assert.Equal(data.SpeedMax_Ramp + 10, car.m_motor.m_MaxSpeed_KPH, 3);
            Assert.Equal(car.m_motor.m_MaxSpeed_KPH / 3.6f, car.m_motor.m_MaxSpeed, 2);
        }

        // A full rush tank locks the weapon slot while the bar moves, then gives a SuperRush the player fires with "Submit".
        [Fact]
        public void FullRushTankGivesASuperRush()
        {
            Straight(); Data(); Hud();
            RushWeapon();
            var car = Player();
            var bar = car.m_motor.m_nitroBar;
            var op = car.m_weaponOperator;
            bar.addGendFuel(bar.m_rushFuelFull);
            Assert.Equal(bar.m_rushFuelFull, bar.m_rushFuelGened);
            EngineHost.RunFrames(2);
            Assert.True(op.ReceivingLocked);
            Assert.False(op.ReceiveWeapon(WeaponType.Hood, Pro.Prop.WeaponSource.PropBox));
            float moving = Time.time;
            Assert.True(EngineHost.RunUntil(() => !op.ReceivingLocked, 60));
            Assert.InRange(Time.time - moving, bar.m_prizeMoveTime - 0.05f, bar.m_prizeMoveTime + 0.05f);
            Assert.Equal(0f, bar.m_rushFuelGened);
            Assert.True(EngineHost.RunUntil(() => op.getSettledWeapon() != null, 200));
            Assert.Equal(WeaponType.SuperRush, op.getSettledWeapon().m_weaponType);
            EngineHost.RunFrames(3);
            CrossPlatformInputManager.SetButtonPressed("Submit", true);
            EngineHost.RunFrames(3);
            Assert.Equal(Motor.DriveState.Rushing, car.m_motor.getDriveState());
        }

        // VehicleAssist puts a stuck, toppled or off-track car back on the road at half its top speed; a car driving on is left alone.
        [Theory]
        [InlineData("stuck", true)]
        [InlineData("toppled", true)]
        [InlineData("offTrack", true)]
        [InlineData("driving", false)]
        public void AssistResetsACarThatCannotGoOn(string cause, bool reset)
        {
            Straight();
            var car = Car(z: 50);
            Vector3 at = Vector3.zero, vel = Vector3.zero;
            car.OnResetPosition += () => { at = car.transform.position; vel = car.m_rigidBody.velocity; };
            if (cause == "stuck") car.m_rigidBody.velocity = Vector3.zero;
            if (cause == "offTrack") car.transform.position = new Vector3(30, 0, 50);
            if (cause == "toppled")
            {
                car.transform.rotation = Quaternion.Euler(0, 0, 90);
                var wall = Node("wall", null, typeof(Collider));
                wall.layer = PhysicsMaster.M_Inst.m_layer_wall;
                car.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = wall.GetComponent<Collider>() });
            }
            EngineHost.RunFrames(12);
            Assert.Equal(reset, at != Vector3.zero);
            if (!reset) return;
            Assert.Equal(new Vector3(0, 3, 50), at);
            Assert.Equal(new Vector3(0, 0, car.m_motor.m_MaxSpeed * 0.5f), vel);
        }

        // No ground under the wheels: they hang at full stretch and spin up to the rotor's rate unless braking; the gearbox shifts up.
        [Theory]
        [InlineData(RacingState.Racing, true)]
        [InlineData(RacingState.BeginAccount, false)]
        public void AirborneWheelsHangAndSpinUnlessBraking(RacingState state, bool spinning)
        {
            Straight();
            var car = Car();
            Race(state);
            var gearbox = (GearboxTransmission)car.m_transmission;
            EngineHost.RunFrames(3);
            Assert.False(car.m_atGround);
            Assert.All(car.m_wheels, w => Assert.True(!w.m_grounded && w.m_contactPoint.m_collider == null && w.m_contactPoint.m_distance == float.MaxValue));
            var wheel = car.m_wheels[0];
            Assert.Equal(1f, wheel.m_Suspension.m_stretch);
            Assert.Equal(wheel.m_Suspension.m_position + car.m_downDir * car.m_motor.m_suspensionDistance, wheel.m_tirePosition);
            EngineHost.RunFrames(60);
            float full = car.m_motor.m_rotorFullRpm;
            if (!spinning) { Assert.True(gearbox.m_rawRPM < 1f); Assert.Equal(0, gearbox.m_currentGear); return; }
            Assert.InRange(gearbox.m_rawRPM, 0.9f * full, full);
            Assert.Equal(2, gearbox.m_currentGear);
            Assert.Equal(gearbox.m_rawRPM * gearbox.m_gears[2].m_ratio / full, gearbox.m_gearRPMRate, 3);
            Assert.Equal(gearbox.m_gearRPMRate, car.m_motor.m_sndPitchLerp, 2);
        }

        // A continuous transmission keeps its lowest ratio off the ground and turns it negative when the car brakes while nearly stopped.
        [Theory]
        [InlineData(10f, 1f)]
        [InlineData(0.5f, -1f)]
        public void ContinuousTransmissionReversesOnlyWhenBrakingNearlyStopped(float speed, float ratio)
        {
            Straight();
            var car = Car(transmission: typeof(ContinuousTransmission));
            Race(RacingState.BeginAccount);
            car.m_rigidBody.velocity = new Vector3(0, 0, speed);
            EngineHost.RunFrames(5);
            Assert.True(car.m_accelInput < 0);
            Assert.Equal(ratio, car.m_transmission.m_currentRatio);
            Assert.Equal(car.m_transmission.m_rawRPM * Mathf.Abs(ratio), car.m_transmission.m_gearRPM, 3);
        }

        // The player always throttles and steers from the virtual axis while racing, and brakes with the wheel straight otherwise.
        [Fact]
        public void PlayerSteersFromTheVirtualAxis()
        {
            Straight();
            Data(); Hud();
            var car = Player();
            CrossPlatformInputManager.SetAxis(Def.Key_Horizontal, -0.5f);
            EngineHost.RunFrames(2);
            Assert.Equal((1f, -0.5f, -0.5f), (car.m_accelInput, car.m_steerInput, car.m_yawInput));
            Race(RacingState.Finished);
            EngineHost.RunFrames(2);
            Assert.True(car.m_accelInput < 0);
            Assert.Equal(0f, car.m_steerInput);
        }

        // The AI steers towards the navigator's target and brakes when it runs too far ahead of the player.
        [Fact]
        public void AISteersToItsTargetAndHoldsBackWhenFarAhead()
        {
            Straight();
            Data(); Hud();
            Player(z: 10);
            var ai = Car(z: 60);
            var ctrl = ai.GetComponent<AIController>();
            var nav = ai.GetComponent<CYBEVIK.Util.Curcy.Navigator>();
            nav.m_naviTarget.m_position = new Vector3(-10, 0, 70);
            EngineHost.RunFrames(2);
            Assert.Equal(-1f, ai.m_steerInput);
            Assert.Equal(1f, ai.m_accelInput);
            ctrl.m_aiNumber = 6;
            ai.m_rigidBody.velocity = new Vector3(0, 0, ai.m_motor.m_MaxSpeed * 0.9f);
            EngineHost.RunFrames(3);
            Assert.Equal(-1f, ctrl.m_accDesire);
            Assert.True(ai.m_accelInput < 0);
            Assert.Equal(0f, ai.m_steerInput);
        }

        // In the air FlipControl turns a rolled car back upright.
        [Fact]
        public void AirborneRollIsCorrected()
        {
            Straight();
            var car = Car();
            car.transform.rotation = Quaternion.Euler(0, 0, 30);
            EngineHost.RunFrames(2);
            Assert.True(car.m_rigidBody.angularVelocity.z < 0);
        }
    }
}
