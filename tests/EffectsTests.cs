/*
 * Tests the visual-effect components one at a time, with no race running. Each test builds a small
 * GameObject tree with Make and Node and sets private fields through Set. It then steps the engine
 * with EngineHost and asserts on particle settings, transforms, mesh buffers, material texture
 * scale and offset, render settings or pooled objects. Ps builds a particle system with a given
 * start size, emission rate and particle limit, which several tests use as the base values that a
 * multiplier scales from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYBEVIK.Anim;
using CYBEVIK.Effects;
using Pro;
using Pro.Datas;
using Pro.Effects;
using Pro.Masters;
using Pro.UI;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EffectsTests : TUiTest
    {
        /// <summary>
        /// Sets startSize, maxParticles and a constant emission rate on a new ParticleSystem node
        /// under parent. By default the size is 2, the rate 10 and the limit 100.
        /// </summary>
        static ParticleSystem Ps(string name, Transform parent, float size = 2, float rate = 10, int max = 100)
        {
            var ps = Node(name, parent, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            ps.startSize = size;
            ps.maxParticles = max;
            var emission = ps.emission;
            emission.rate = new ParticleSystem.MinMaxCurve(rate);
            return ps;
        }

        [Fact]
        public void ParticleMultiplier_ScalesItsSystemsFromTheirBaseAndResets()
        {
            ParticleSystem core = null, sparks = null;
            // The sparks system is a child of core, with size 1, rate 40 and limit 10, so the
            // multiplier must also reach nested systems.
            var fx = Make<CYBEVIK_ParticleSystemMultiplier>("Nitro", setup: m => { core = Ps("core", m.transform); sparks = Ps("sparks", core.transform, 1, 40, 10); });
            EngineHost.Step();
            // The overlay is applied twice with the same factors. The results show it scales the
            // stored base values and not the current ones: core size is 2 × 3 = 6, not 18; its
            // rate is 10 × 0.5 = 5; its limit is 100 × 0.5 = 50.
            for (int i = 0; i < 2; i++)
            {
                fx.ValueParams.startSize = 3;
                fx.ValueParams.emissionRate = 0.5f;
                fx.ValueParams.maxParticles = 0.5f;
                fx.applyOverlay();
            }
            Assert.Equal((6f, 5f, 50), (core.startSize, core.emission.rate.constantMax, core.maxParticles));
            // Sparks get the same factors from their own base: 1 × 3 = 3, 40 × 0.5 = 20 and 10 ×
            // 0.5 = 5.
            Assert.Equal((3f, 20f, 5), (sparks.startSize, sparks.emission.rate.constantMax, sparks.maxParticles));
            // resetOverlay puts the base values back on each system.
            fx.resetOverlay();
            Assert.Equal((2f, 10f, 100), (core.startSize, core.emission.rate.constantMax, core.maxParticles));
            // Pause reaches the nested system too, and isPaused reports it.
            fx.Pause();
            Assert.True(core.isPaused && sparks.isPaused && fx.isPaused());
        }

        [Fact]
        public void ParticleEmitter_EmitsInProportionToItsSpeed()
        {
            // With a fixed step of 0.02 s and moves of 0.1 per step, the emitter moves at 5 units
            // per second. The asserted rate 25 equals the base 10 × 5 / 2, where m_toSpeed is 2.
            EngineHost.FrameDeltaTime = 0.02f;
            var emitter = Make<CYBEVIK_ParticleEmitter>("Dust", setup: e => { var em = e.gameObject.AddComponent<ParticleSystem>().emission; em.rate = new ParticleSystem.MinMaxCurve(10); Set(e, "m_toSpeed", 2f); });
            EngineHost.Step();
            for (int i = 0; i < 10; i++) { emitter.transform.position += new Vector3(0.1f, 0, 0); EngineHost.Step(); }
            Assert.Equal(25f, emitter.GetComponent<ParticleSystem>().emission.rate.constantMax, 2);
            // A step with no movement gives zero speed, which turns emission off entirely.
            EngineHost.Step();
            Assert.Equal(0f, emitter.GetComponent<ParticleSystem>().emission.rate.constantMax);
        }

        [Fact]
        public void SimpleParticleSystem_EmitsAtItsRateAndRecyclesDeadParticles()
        {
            App();
            // The grain node is the particle template. Each particle lives one second, and the
            // emitter spans one unit on x.
            var sand = Make<CYBEVIK_SimpleParticleSystem>("Sand", setup: s => { s.m_particle = Node("grain", s.transform).transform; s.m_life = 1; Set(s, "m_speed", 5); s.m_emitter.m_size = new Vector3(1, 0, 0); });
            // Child 0 is the template, so a second child means the first particle has been cloned.
            // The template itself is kept inactive.
            Assert.True(EngineHost.RunUntil(() => sand.transform.childCount > 1, 60));
            Assert.False(sand.m_particle.gameObject.activeSelf);
            var first = sand.transform.GetChild(1).gameObject;
            Vector3 at = first.transform.localPosition;
            float born = Time.time;
            // The first particle dies about one second after it was seen.
            Assert.True(EngineHost.RunUntil(() => !first.activeSelf, 120));
            Assert.Equal(1f, Time.time - born, 1);
            EngineHost.RunFrames(120);
            // After recycling, five or six particles exist besides the template, and the first
            // dead one is active again because it has been reused.
            Assert.InRange(sand.transform.childCount - 1, 5, 6);
            Assert.True(first.activeSelf);
            // Optimize mode: new particles are spread over the emitter's size, a reused one comes back where it was.
            Assert.Contains(Enumerable.Range(1, sand.transform.childCount - 1), i => sand.transform.GetChild(i).localPosition.x != 0);
            Assert.Equal(at, first.transform.localPosition);
        }

        [Fact]
        public void TrailBuffer_BuildsARibbonBehindItsTargetForItsStayTime()
        {
            App();
            // The mesh comes from the MeshFilter added here. Each line has room for 10 points, a
            // point stays one second, and the ribbon is 0.5 high.
            var trail = Make<CYBEVIK_TrailBuffer>("Skids", setup: t => { t.gameObject.AddComponent<MeshFilter>(); t.m_regionCapacity = 10; t.m_stayTime = 1; t.m_height = 0.5f; });
            Assert.True(EngineHost.RunUntil(() => trail.IsAllInited, 10));
            CYBEVIK_TrailTarget left = new CYBEVIK_TrailTarget(), right = new CYBEVIK_TrailTarget();
            // Only the right line is started. The left line's region is the first 20 vertices and
            // 60 indices of the mesh, which stay zero.
            trail.initLines(new[] { left, right });
            trail.startTrail(right);
            // The point at z 0.05 adds no vertex; only z 0, 1 and 2 appear, each as a bottom
            // vertex and a top vertex 0.5 higher.
            foreach (float z in new[] { 0f, 0.05f, 1f, 2f }) { right.m_position = new Vector3(1, 0, z); EngineHost.Step(); }
            var mesh = trail.GetComponent<MeshFilter>().mesh;
            Assert.Equal(new[] { new Vector3(1, 0, 0), new Vector3(1, 0.5f, 0), new Vector3(1, 0, 1), new Vector3(1, 0.5f, 1), new Vector3(1, 0, 2), new Vector3(1, 0.5f, 2) },
                mesh.vertices.Skip(20).Take(6));
            // Each gap between two points becomes two triangles: 20,21,22 and 22,21,23 join z 0 to
            // z 1. The next index is zero because the following point is unused.
            Assert.Equal(new[] { 20, 21, 22, 22, 21, 23, 22, 23, 24, 24, 23, 25, 0 }, mesh.triangles.Skip(60).Take(13));
            Assert.All(mesh.triangles.Take(60), i => Assert.Equal(0, i));
            // After 30 frames index 25, the top of the newest point, is still in use. Forty frames
            // later every point has outlived its one-second stay and all indices are back to zero.
            EngineHost.RunFrames(30);
            Assert.Contains(25, trail.GetComponent<MeshFilter>().mesh.triangles);
            EngineHost.RunFrames(40);
            Assert.All(trail.GetComponent<MeshFilter>().mesh.triangles, i => Assert.Equal(0, i));
        }

        [Fact]
        public void AutoDestroyer_DestroysItsObjectAfterItsRealTime()
        {
            // With timeScale at 0, scaled time does not advance, yet the object is still destroyed
            // after 32 frames, so the half-second timer runs on unscaled time. Unity's == reports
            // a destroyed object as null.
            Time.timeScale = 0;
            var spark = Make<CYBEVIK_AutoDestroyer>("Spark", setup: d => Set(d, "m_lastTime", 0.5f)).gameObject;
            EngineHost.RunFrames(30);
            Assert.False(spark == null);
            EngineHost.RunFrames(2);
            Assert.True(spark == null);
        }

        [Fact]
        public void UVAnimator_PlaysTheSheetFramesRowByRowFromTheTopThenHides()
        {
            var shield = Make<UVAnimator>("Shield", setup: a =>
            {
                a.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
                // A 2 by 2 sheet at 10 frames per second, played once and hidden at the end.
                a.m_rows = a.m_columns = 2; a.m_fps = 10; a.m_isLoop = false; a.m_autoHide = true;
            });
            // ShowAnimation is called on an inactive object and must activate it itself.
            shield.gameObject.SetActive(false);
            shield.ShowAnimation();
            var mat = shield.GetComponent<MeshRenderer>().material;
            var frames = new List<Vector4> { TexST(mat, "_MainTex") };
            // Records each change of the texture scale and offset until the animator hides its
            // object, with a limit of 60 frames.
            Assert.True(EngineHost.RunUntil(() => { if (!TexST(mat, "_MainTex").Equals(frames.Last())) frames.Add(TexST(mat, "_MainTex")); return !shield.gameObject.activeSelf; }, 60));
            // Scale is 0.5 on both axes. The offsets run across the top row (y 0.5) from left to
            // right, then across the bottom row. Four frames at 10 per second end between 0.3 and
            // 0.4 seconds.
            Assert.Equal(new[] { (0f, 0.5f), (0.5f, 0.5f), (0f, 0f), (0.5f, 0f) }, frames.Select(st => (st.z, st.w)));
            Assert.All(frames, st => Assert.Equal((0.5f, 0.5f), (st.x, st.y)));
            // The bump map ends on the same scale and offset as the main texture.
            Assert.Equal(frames.Last(), TexST(mat, "_BumpMap"));
            Assert.InRange(Time.time, 0.3f, 0.4f);
        }

        [Fact]
        public void SpeedLines_StretchAndFadeWithSpeedAndSwitchToRush()
        {
            ParticleSystem lines = null;
            var speed = Make<SpeedLineControler>("SpeedLine", setup: s =>
            {
                var common = Node("common", s.transform);
                lines = Ps("lines", Make<CYBEVIK_ParticleSystemMultiplier>("mul", common.transform).transform, rate: 20);
                Node("rush", s.transform);
            });
            Transform common = speed.transform.Find("common"), rush = speed.transform.Find("rush");
            // Both line groups start hidden.
            Assert.False(common.gameObject.activeSelf);
            // Speed 75 is set once before a step and again after it; after the second call the
            // common lines show.
            speed.setSpeedLine(75);
            EngineHost.Step();
            speed.setSpeedLine(75);
            Assert.Equal((true, false), (common.gameObject.activeSelf, rush.gameObject.activeSelf));
            // At 75 the z-scale is 2.55, and the nested multiplier halves the base emission rate
            // of 20 to 10.
            Assert.Equal(2.55f, speed.transform.localScale.z, 3);
            Assert.Equal(10f, lines.emission.rate.constantMax, 3);
            // At 40 the common lines are hidden again; asking for the rush type shows the rush
            // group instead.
            speed.setSpeedLine(40);
            Assert.False(common.gameObject.activeSelf);
            speed.setSpeedLine(40, SpeedLineControler.LineType.rush);
            Assert.Equal((false, true), (common.gameObject.activeSelf, rush.gameObject.activeSelf));
        }

        [Fact]
        public void TailFlame_ShowsOneFlameAndScalesItsParticles()
        {
            ParticleSystem drift = null;
            var tail = Make<TailFlameControler>("TailFlame", setup: t =>
            {
                Make<CYBEVIK_ParticleSystemMultiplier>("Normal", t.transform);
                // Normal is child 0 and Drift is child 1. Only Drift holds a particle system, with
                // start speed 10 and lifetime 2.
                drift = Ps("flame", Make<CYBEVIK_ParticleSystemMultiplier>("Drift", t.transform).transform);
                drift.startSpeed = 10;
                drift.startLifetime = 2;
            });
            // After setup only the first flame is active.
            Assert.True(EngineHost.RunUntil(() => tail.IsAllInited, 10));
            Assert.Equal((true, false), (tail.transform.GetChild(0).gameObject.activeSelf, tail.transform.GetChild(1).gameObject.activeSelf));
            tail.setActiveByID(1);
            EngineHost.Step();
            // After these calls the speed reads 10 and the lifetime 1, which is the base 2 × 0.5.
            tail.changeSpeed(5f);
            tail.changeStartLifeTime(0.5f);
            Assert.Equal((10f, 1f), (drift.startSpeed, drift.startLifetime));
            tail.setStartColor(Color.red);
            Assert.Equal(Color.red, drift.startColor);
            // setActiveByID(1) leaves only the second child active.
            Assert.Equal((false, true), (tail.transform.GetChild(0).gameObject.activeSelf, tail.transform.GetChild(1).gameObject.activeSelf));
        }

        [Fact]
        public void Explosion_PlaysItsSoundAndReturnsToThePoolWhenDone()
        {
            App();
            // AudioMaster and EffectsMaster are placed under TopRoot, where the effect pool is
            // built.
            var top = GameObject.Find("TopRoot").transform;
            Node("AudioMaster", top).AddComponent<AudioMaster>();
            var effects = Node("EffectsMaster", Node("Masters", top).transform).AddComponent<EffectsMaster>();
            var prefabs = Node("prefabs", null);
            // The prefab sits under an inactive parent, so its components do not run as a scene
            // object before the pool loads it by resource path.
            prefabs.SetActive(false);
            var prefab = Node("Explosion_Mass", prefabs.transform);
            prefab.AddComponent<AudioSource>();
            Set(prefab.AddComponent<ExplosionTurnMass>(), "m_lifeTime", 0.5f);
            EngineHost.RegisterResource("effects/Explosion_Mass", prefab);
            Assert.True(EngineHost.RunUntil(() => effects.IsAllInited && AudioMaster.Inst.IsAllInited, 10));
            var blast = EffectsMaster.Inst.getEffect(EffectType.Explosion).GetComponent<ExplosionTurnMass>();
            blast.getReady(new Vector3(5, 0, 5));
            var hits = new List<Rigidbody>();
            // The callback collects each rigidbody the blast reports. The list stays empty because
            // no bodies are in the scene.
            blast.setExlosion((body, data, source) => hits.Add(body));
            var sound = blast.GetComponent<AudioSource>();
            Assert.True(sound.isPlaying);
            // Turning audio off drops the volume of the sound that is playing to zero.
            AudioMaster.Inst.ToogleAudio = false;
            Assert.Equal(0f, sound.volume);
            // Forty frames pass the prefab's half-second life, yet the blast stays under the
            // in-use parent while its sound is still playing.
            EngineHost.RunFrames(40);
            Assert.Same(effects.m_UsingEffects, blast.transform.parent);
            sound.Stop(); // the clip has ended
            // Once the sound has stopped, one step returns the blast to the stored parent
            // inactive, and the next request for an explosion gives back the same object.
            EngineHost.Step();
            Assert.Same(effects.m_StoredEffects, blast.transform.parent);
            Assert.False(blast.gameObject.activeSelf);
            Assert.Same(blast.gameObject, EffectsMaster.Inst.getEffect(EffectType.Explosion));
            Assert.Empty(hits);
        }

        [Theory]
        [InlineData(typeof(HdTexiao), "fire")]
        [InlineData(typeof(ObritiaTexiao), "blue_light")]
        public void GarageEffect_DimsTheLightsThenBrightensThemBack(Type effectType, string particlesName)
        {
            // The path Menu/VehicleShow/ShowPlat, the garageShadow control and Enviroment/light
            // form the tree the garage effect works on.
            var menu = Node("Menu", Node("TopRoot", null).transform, typeof(Menu)).transform;
            var show = Node("VehicleShow", menu).transform;
            var plat = Node("ShowPlat", show, typeof(LightContorl)).transform;
            var shadow = Node("garageShadow", show, typeof(UnifiedShaderControl)).GetComponent<UnifiedShaderControl>();
            var lights = Node("light", Node("Enviroment", menu).transform);
            // These are the lit values the effect must come back to: white ambient colour,
            // contrast 0.8 and intensity 1.
            shadow.ambientColor = Color.white;
            shadow.lightShadowsContrast = 0.8f;
            RenderSettings.ambientIntensity = 1f;
            EngineHost.Step();
            var go = Node("car", plat);
            go.SetActive(false);
            var fx = (MonoBehaviour)go.AddComponent(effectType);
            // Dims to intensity 0.2. The lighting fades back over 0.5 seconds, the dark phase
            // lasts 0.3 seconds, and the shadow turns black while dark.
            foreach (var (f, v) in new (string, object)[] { ("m_lightIntensity", 0.2f), ("m_lightTime", 0.5f), ("m_dark_time", 0.3f), ("m_shadow_color", Color.black) }) Set(fx, f, v);
            var particles = Node(particlesName, go.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            particles.Stop();
            go.SetActive(true);
            EngineHost.Step();
            // Activation dims the lighting at once: intensity 0.2, the environment light off, a
            // black shadow with zero contrast, and the named particles playing.
            Assert.Equal((0.2f, false, Color.black, 0f, true), (RenderSettings.ambientIntensity, lights.activeSelf, shadow.ambientColor, shadow.lightShadowsContrast, particles.isPlaying));
            // After 20 frames the light and the contrast are back, while the intensity is partway
            // through its fade. Thirty more frames complete it.
            EngineHost.RunFrames(20);
            Assert.Equal((true, 0.8f), (lights.activeSelf, shadow.lightShadowsContrast));
            Assert.InRange(RenderSettings.ambientIntensity, 0.21f, 0.99f);
            EngineHost.RunFrames(30);
            Assert.Equal((1f, Color.white), (RenderSettings.ambientIntensity, shadow.ambientColor));
            // Reactivating starts the dimming over from 0.2.
            go.SetActive(false);
            go.SetActive(true);
            Assert.Equal(0.2f, RenderSettings.ambientIntensity);
            // Deactivating restores full lighting and stops the particles.
            go.SetActive(false);
            EngineHost.RunFrames(30);
            Assert.Equal((1f, true, false), (RenderSettings.ambientIntensity, lights.activeSelf, particles.isPlaying));
        }

        [Fact]
        public void SmchTexiao_SpinsTheWheelsRaisesSandThenSlowsToAStop()
        {
            var top = Node("TopRoot", null).transform;
            var datas = Make<DataRoot>("Datas", top, d =>
            {
                Node("Pack", d.transform, typeof(DataHolder_Pack));
                var parts = Node("VehicleParts", d.transform, typeof(DataHolder_VehicleParts)).transform;
                Node("sand", Node("Front", parts, typeof(DataHolder_FrontUpgrade)).transform, typeof(DataHolder_Front));
                Node("sand", Node("Rear", parts, typeof(DataHolder_RearUpgrade)).transform, typeof(DataHolder_Rear));
                foreach (var (kind, holder) in new[] { ("Battery", typeof(DataHolder_BatteryUpgrade)), ("Motor", typeof(DataHolder_MotorUpgrade)), ("Shell", typeof(DataHolder_ShellUpgrade)) }) Node(kind, parts, holder);
            });
            Assert.True(EngineHost.RunUntil(() => datas.IsAllInited, 10));
            // initAllConfig(5, 8) is called on the pack data once the data root has finished
            // initialising.
            datas.m_data.m_PackData.initAllConfig(5, 8);
            var plat = Node("ShowPlat", Node("VehicleShow", Node("Menu", top, typeof(Menu)).transform).transform).transform;
            // Each path is walked from the platform, reusing a child that is already there or
            // creating it, so shared parents such as FrontWheel are made only once.
            var wheels = new[] { "FrontWheel/sand_front/tire_bottom_l", "FrontWheel/sand_front/tire_bottom_r", "RearWheel/sand_rear/tire_bottom_l", "RearWheel/sand_rear/tire_bottom_r" }
                .Select(path => path.Split('/').Aggregate(plat, (parent, name) => parent.Find(name) ?? Node(name, parent).transform)).ToArray();
            ParticleSystem[] sand = null;
            Make<SmchTexiao>("smch", plat, s =>
            {
                // The wheels speed up by 60 and slow down by 120, with a one-second slow-down time
                // and a sand threshold of 0.5.
                s.m_decreaseTime = 1; s.m_acc = 60; s.m_decrease = 120; s.m_showSand = 0.5f;
                sand = new[] { "sand_l", "sand_r" }.Select(n => Node(n, s.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>()).ToArray();
                foreach (var ps in sand) ps.Stop();
            });
            // After 24 frames the four wheels share one nonzero angle and no sand is playing yet.
            // Twelve frames later both sand systems play.
            EngineHost.RunFrames(24);
            Assert.False(sand[0].isPlaying || sand[1].isPlaying);
            Assert.Single(wheels.Select(w => Math.Round(w.localEulerAngles.x, 2)).Distinct());
            Assert.NotEqual(0f, wheels[0].localEulerAngles.x);
            EngineHost.RunFrames(12);
            Assert.True(sand[0].isPlaying && sand[1].isPlaying);
            // Sixty more frames stop the sand, and the rear-right wheel no longer turns.
            EngineHost.RunFrames(60);
            Assert.False(sand[0].isPlaying || sand[1].isPlaying);
            var stopped = wheels[3].localRotation;
            EngineHost.RunFrames(5);
            Assert.Equal(stopped, wheels[3].localRotation);
        }

        [Fact]
        public void Animation_PlaysAClipLoadedByName()
        {
            // The clip is registered under "anims/open_door". Play looks it up by that name, adds
            // it to the Animation component, and starts at normalized time 0.
            Asset<AnimationClip>("anims/open_door", ".anim");
            var door = Node("Door", null);
            var player = CYBEVIK_Animation.CreateAnimationPlayer(door);
            player.Play("anims/open_door");
            Assert.StartsWith("name:anims/open_door, normalizedTime:0", player.Info);
            Assert.NotNull(door.GetComponent<Animation>().GetClip("anims/open_door"));
        }
    }
}
