/*
 * Runs race scenarios to check that passive and active abilities take effect. Each test builds a
 * three-segment straight level and gets ability data from DataHolder types, then tunes that data
 * before the HUD and the player car are created. It then steps the engine and asserts on the car's
 * motor, weapon operator and ability operator, and on LevelResult. Dispose puts the race back to
 * NotReady and clears all virtual input, so a race state or a held button cannot carry into the
 * next test. Press taps the "Ability" button over four frames.
 */
using System.IO;
using CYBEVIK.CrossPlatformInput;
using CYBEVIK.Data;
using Pro;
using Pro.Datas;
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
    public class AbilitiesTests : EngineTest
    {
        /// <summary>
        /// The race is reset before input is cleared and before the base disposal.
        /// </summary>
        public override void Dispose() { Race(RacingState.NotReady); CrossPlatformInputManager.ClearAllInput(); base.Dispose(); }

        /// <summary>
        /// Casts the holder's data to T, so T must match the holder's data type or the cast throws.
        /// It then sets the trigger condition, its parameter and the trigger cap, and returns the
        /// same object so callers can go on setting fields. When not given, param is 0 and max is
        /// -1.
        /// </summary>
        static T Passive<T>(CYBEVIK_Data data, AbilityWorkCondition when, float param = 0, int max = -1) where T : Data_PassiveAbility
        {
            var d = (T)data;
            d.m_condition = when; d.m_conditionParams = param; d.m_maxTriggerTime = max;
            return d;
        }

        // The pack's abilities fire: a burst at the start, coins and top speed for the first prop box only (at most once each), a blinking icon each.
        [Fact]
        public void PackAbilitiesFireOnTheirTriggers()
        {
            Level(PathTrend.Straight, PathTrend.Straight, PathTrend.Straight);
            var data = Data(typeof(DataHolder_BurstDrive), typeof(DataHolder_GotCoin), typeof(DataHolder_AddMaxSpeed));
            // The two seconds of burst are added to the race-start burst, so the saved fuel
            // checked below is (m_startBurstTime + 2) × m_nitroBurnRate.
            Passive<BurstDriveData>(data[0], AbilityWorkCondition.OnRacingStart).m_burstTime = new CYBEVIK_DataValue(2);
            // With max 1, the coin ability may fire on the first prop box only, so the second box
            // below must not add three more coins.
            var coins = Passive<GotCoinData>(data[1], AbilityWorkCondition.OnGotPropBox, max: 1);
            Passive<AddMaxSpeedData>(data[2], AbilityWorkCondition.OnGotPropBox, max: 1).m_addedValue = new CYBEVIK_DataValue(10);
            coins.m_coinCount = new CYBEVIK_DataValue(3);
            coins.m_abilityIcon = "coins";
            Hud();
            // An empty file at the resources path lets Resources.Load return a sprite named
            // "coins", which is then put into SkillSuit's private icon list for the blinking icon.
            File.WriteAllText(Path.Combine(EngineHost.ResourcesPath, "coins.png"), "");
            Set(SkillSuit.Inst, "m_all_icons", new[] { Resources.Load<Sprite>("coins") });
            // The player is created during BeginAccount, and only then is the state switched to
            // Racing, so the OnRacingStart burst fires on a car that exists.
            Race(RacingState.BeginAccount);
            var car = Player();
            RacingMasters.SetState(RacingState.Racing);
            var bar = car.m_motor.m_nitroBar;
            Assert.Equal((PhysicsMaster.M_Inst.m_startBurstTime + 2) * bar.m_nitroBurnRate, bar.m_nitroFuelSaved, 3);
            // Top speed is read before the prop box so the +10 can be checked against it.
            float plain = car.m_motor.m_MaxSpeed_KPH;
            car.m_weaponOperator.ReceiveWeapon(WeaponType.Hood, WeaponSource.PropBox);
            Assert.Equal(3, LevelResult.Inst.m_gold_pick);
            Assert.Equal(plain + 10, car.m_motor.m_MaxSpeed_KPH, 3);
            // After two frames the ability operator holds five sprite renderers; the first has no
            // sprite and the second shows the coin icon.
            EngineHost.RunFrames(2);
            var blink = car.m_abilityOperator.GetComponentsInChildren<SpriteRenderer>();
            Assert.Equal(5, blink.Length);
            Assert.Null(blink[0].sprite);
            Assert.Equal("coins", blink[1].sprite.name);
            // One picked coin raises gold from 3 to 4. A second prop box that fired the coin
            // ability again would have given 7.
            car.m_weaponOperator.PickCoin(1);
            // Waits up to 300 frames for the weapon slot to accept a new weapon before the second
            // box is received.
            EngineHost.RunUntil(() => car.m_weaponOperator.couldReceiveWeapon(), 300);
            car.m_weaponOperator.ReceiveWeapon(WeaponType.Hood, WeaponSource.PropBox);
            Assert.Equal(4, LevelResult.Inst.m_gold_pick);
            Assert.Equal(plain + 10, car.m_motor.m_MaxSpeed_KPH, 3);
        }

        // Each passive condition fires its ability on the event the race raises for it, and not before.
        [Theory]
        [InlineData(AbilityWorkCondition.OnRacingStart, 0)]
        [InlineData(AbilityWorkCondition.OnVehilceReset, 0)]
        [InlineData(AbilityWorkCondition.OnVehilceLoaded, 0)]
        [InlineData(AbilityWorkCondition.OnRankNotAt, 1)]
        [InlineData(AbilityWorkCondition.OnLoopNew, 0)]
        [InlineData(AbilityWorkCondition.OnLoopLeft, 1)]
        [InlineData(AbilityWorkCondition.OnPassedTime, 0.1f)]
        [InlineData(AbilityWorkCondition.OnGotCoin, 0)]
        [InlineData(AbilityWorkCondition.OnGotPropBox, 0)]
        [InlineData(AbilityWorkCondition.OnRankForward, 0)]
        [InlineData(AbilityWorkCondition.OnTornadoHit, 0)]
        [InlineData(AbilityWorkCondition.OnMineBombed, 0)]
        public void PassiveFiresOnItsCondition(AbilityWorkCondition when, float param)
        {
            Level(PathTrend.Straight, PathTrend.Straight, PathTrend.Straight);
            // A coin rate of 0.5 moves m_gold_rate from 1 to 1.5 once the ability fires, which is
            // the only value the test checks.
            Passive<AddCoinRateData>(Data(typeof(DataHolder_AddCoinRate))[0], when, param).m_coinRate = new CYBEVIK_DataValue(0.5f);
            Hud();
            Race(RacingState.BeginAccount);
            var car = Player(z: 120);
            var op = car.m_weaponOperator;
            // OnVehilceLoaded fires while Player builds the car, so that case goes straight to the
            // final check.
            if (when != AbilityWorkCondition.OnVehilceLoaded)
            {
                // OnRacingStart must still be in BeginAccount here, because its trigger is the
                // switch to Racing further down.
                if (when != AbilityWorkCondition.OnRacingStart) Race(RacingState.Racing);
                // The rank starts at 2, so the later move to 1 counts as moving forward.
                if (when == AbilityWorkCondition.OnRankForward) op.setRank(2, 2);
                EngineHost.RunFrames(2);
                // The rate is still 1 two frames into the race, which shows that the ability has
                // not fired before its event.
                Assert.Equal(1f, LevelResult.Inst.m_gold_rate);
                switch (when)
                {
                    case AbilityWorkCondition.OnRacingStart: RacingMasters.SetState(RacingState.Racing); break;
                    case AbilityWorkCondition.OnVehilceReset: car.ResetPosition(); break;
                    case AbilityWorkCondition.OnRankNotAt: op.setRank(3, 3); break;
                    case AbilityWorkCondition.OnLoopNew:
                    case AbilityWorkCondition.OnLoopLeft:
                        // These positions take the car from z 120 around the track and back past
                        // the start line, two frames at each point, so the lap count reaches 2.
                        foreach (var (x, z) in new[] { (0, 280), (30, 300), (60, 280), (60, 150), (60, 20), (30, 0), (0, 10) })
                        {
                            car.transform.position = new Vector3(x, 0, z);
                            EngineHost.RunFrames(2);
                        }
                        Assert.Equal(2, car.m_atLoop);
                        break;
                    case AbilityWorkCondition.OnPassedTime: EngineHost.RunFrames(6); break;
                    case AbilityWorkCondition.OnGotCoin: op.PickCoin(1); break;
                    case AbilityWorkCondition.OnGotPropBox: op.ReceiveWeapon(WeaponType.Hood, WeaponSource.PropBox); break;
                    case AbilityWorkCondition.OnRankForward: op.setRank(1, 1); break;
                    // OnTornadoHit and OnMineBombed have no event raised here, so the check is
                    // called directly with a null argument.
                    default: car.m_abilityOperator.checkPassiveAbilities(when, null); break;
                }
                EngineHost.RunFrames(3);
            }
            Assert.Equal(1.5f, LevelResult.Inst.m_gold_rate);
        }

        // A weapon advance lengthens a prop-box SuperRush only while it is owned (taken back once fired); other sources get none.
        [Theory]
        [InlineData(WeaponSource.PropBox, 2f)]
        [InlineData(WeaponSource.Ability, 0f)]
        public void OwnedPropBoxWeaponIsAdvanced(WeaponSource source, float bonus)
        {
            Level(PathTrend.Straight, PathTrend.Straight, PathTrend.Straight);
            // The passive fires on owning a weapon. The SuperRush advance is 2, and the data says
            // it only grants the advance for prop-box weapons.
            var advance = Passive<AdvanceWeaponData>(Data(typeof(DataHolder_AdvanceWeapon))[0], AbilityWorkCondition.OnOwnWeapon, (int)WeaponType.SuperRush - 1);
            advance.m_weaponType = WeaponType.SuperRush;
            advance.m_weaponAdvance = new CYBEVIK_DataValue(2);
            Hud();
            RushWeapon();
            var car = Player();
            var op = car.m_weaponOperator;
            op.ReceiveWeapon(WeaponType.SuperRush, source);
            // Waits up to 200 frames for the received weapon to settle in the slot before the
            // advance is read.
            Assert.True(EngineHost.RunUntil(() => op.getSettledWeapon() != null, 200));
            Assert.Equal(bonus, op.getWeaponAdvanced(WeaponType.SuperRush));
            EngineHost.RunFrames(3);
            // "Submit" fires the settled SuperRush. Its rush time then lies between 4.9 and 5
            // seconds plus the bonus, so a prop-box rush runs about 7 seconds.
            CrossPlatformInputManager.SetButtonPressed("Submit", true);
            EngineHost.RunFrames(2);
            Assert.True(car.m_motor.isRushing());
            Assert.InRange(car.m_motor.m_superRushTime, 4.9f + bonus, 5f + bonus);
            // Firing the weapon takes the advance back, leaving 0.
            Assert.Equal(0f, op.getWeaponAdvanced(WeaponType.SuperRush));
        }

        // The "Ability" button raises the shield (no attack gets through) and does nothing again until the cool-down has passed.
        [Fact]
        public void ShieldGuardsTheCarAndCoolsDown()
        {
            Level(PathTrend.Straight, PathTrend.Straight, PathTrend.Straight);
            var shield = (ShieldData)Data(typeof(DataHolder_Shield))[0];
            // The shield lasts 0.5 seconds and then needs 1.5 seconds to cool down.
            shield.m_duration = new CYBEVIK_DataValue(0.5f);
            shield.m_coolDownTime = new CYBEVIK_DataValue(1.5f);
            Node("uv", Prefab("props/abilities/hd_shield").transform, typeof(UVAnimator));
            Hud();
            var car = Player();
            // One hundred frames pass before the first press.
            EngineHost.RunFrames(100);
            Press();
            Assert.True(car.Invincible);
            // While the shield is up, tryAttack with a missile returns false.
            Assert.False(car.m_weaponOperator.tryAttack(WeaponType.Missle));
            // Forty frames outlast the shield, but the press that follows still falls within the
            // cool-down, so the car stays exposed.
            EngineHost.RunFrames(40);
            Assert.False(car.Invincible);
            Press();
            Assert.False(car.Invincible);
            // Fifty more frames clear the cool-down, and the next press raises the shield again.
            EngineHost.RunFrames(50);
            Press();
            Assert.True(car.Invincible);
        }

        // Teleport carries the car its distance down the road as an untouchable ghost, then hands it back at top speed.
        [Fact]
        public void TeleportCarriesTheCarDownTheRoad()
        {
            Level(PathTrend.Straight, PathTrend.Straight, PathTrend.Straight);
            var tp = (TeleportData)Data(typeof(DataHolder_Teleport))[0];
            tp.m_coolDownTime = new CYBEVIK_DataValue(0.5f);
            tp.m_teleportDis = new CYBEVIK_DataValue(100);
            tp.m_teleportSpeed = new CYBEVIK_DataValue(100);
            Prefab("props/abilities/obritia_teleport", typeof(CYBEVIK.Asset.CYBEVIK_AssetLinker));
            Hud();
            // Starting at z 20 with a teleport distance of 100 should end near z 120. The check
            // allows a range of 118 to 124.
            var car = Player(z: 20);
            EngineHost.RunFrames(40);
            Press();
            Assert.True(car.Invincible);
            // The car is invincible for the whole teleport; its end is detected by invincibility
            // dropping, within 90 frames.
            Assert.True(EngineHost.RunUntil(() => !car.Invincible, 90));
            Assert.InRange(car.transform.position.z, 118f, 124f);
            Assert.Equal(car.m_motor.m_MaxSpeed, car.m_rigidBody.velocity.z, 2);
        }

        /// <summary>
        /// Holds "Ability" for two frames, then releases it and runs two more frames, so each call
        /// leaves the button up for the next press.
        /// </summary>
        static void Press()
        {
            CrossPlatformInputManager.SetButtonPressed("Ability", true);
            EngineHost.RunFrames(2);
            CrossPlatformInputManager.SetButtonPressed("Ability", false);
            EngineHost.RunFrames(2);
        }
    }
}
