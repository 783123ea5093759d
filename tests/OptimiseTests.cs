/*
 * Tests engine-side optimisations on small hand-built scenes: distance, view and ray culling
 * through the LOD components; merging child meshes by material or into one; packing same-shader
 * textures into an atlas; removing objects and capping the frame rate by OptimizeLevel; swapping
 * material views; copying part meshes and physic materials; restoring baked lightmaps; and the FPS
 * overlay. CYBEVIK_Lod.IsRunning and CYBEVIK_App.Optimize_Level are static and shared between
 * tests, so Dispose puts them back after each one. Geometry comes from Quad, which makes vertex
 * counts and uvs easy to predict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYBEVIK.App;
using CYBEVIK.Lightmap;
using CYBEVIK.Util;
using CYBEVIK.Util.Debuger;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>LOD, mesh combining, capability filter, frame-rate cap, material views, model parts, lightmaps, FPS.</summary>
    public class OptimiseTests : EngineTest
    {
        public override void Dispose()
        {
            // These are reset before base.Dispose so the next test starts with LOD stopped and the
            // level at Middle.
            CYBEVIK_Lod.IsRunning = false;
            CYBEVIK_App.Optimize_Level = OptimizeLevel.Middle;
            base.Dispose();
        }

        /// <summary>
        /// Shader has no public constructor. Activator with nonPublic set to true builds one, so
        /// materials can be made without loading assets.
        /// </summary>
        static Shader NewShader() => (Shader)Activator.CreateInstance(typeof(Shader), true);

        /// <summary>A unit quad (uv 0..1) under parent at a position, drawn with material.</summary>
        static MeshRenderer Quad(string name, Transform parent, Vector3 position, Material material)
        {
            var go = TTrack.Node(name, parent, typeof(MeshFilter), typeof(MeshRenderer));
            go.transform.position = position;
            // Four local vertices from (0,0,0) to (1,1,0) with uvs on the matching corners, drawn
            // as two triangles. Each Quad adds exactly 4 vertices.
            go.GetComponent<MeshFilter>().sharedMesh = new Mesh
            {
                vertices = new[] { Vector3.zero, Vector3.right, Vector3.up, Vector3.right + Vector3.up },
                uv = new[] { Vector2.zero, new Vector2(1, 0), new Vector2(0, 1), Vector2.one },
                triangles = new[] { 0, 2, 1, 1, 2, 3 },
            };
            var r = go.GetComponent<MeshRenderer>();
            r.sharedMaterial = material;
            return r;
        }

        [Fact]
        public void Lod_toggles_renderers_as_the_prop_leaves_the_view_and_the_near_range()
        {
            CYBEVIK_Lod.IsRunning = false;
            var camera = TTrack.Node("camera", null, typeof(Camera));
            // The MainCamera tag is what makes Camera.main return this camera.
            camera.tag = "MainCamera";
            CYBEVIK_Lod.SetLodCamera(Camera.main);
            var prop = Quad("barrier", null, new Vector3(0, 0, 500), new Material(NewShader()));
            var far = Quad("car", null, new Vector3(0, 0, 500), new Material(NewShader()));
            // As LevelMaster.addLod and Vehicle (visible far away) set them up.
            var lod = prop.gameObject.AddComponent<CYBEVIK_Lod>();
            lod.addHighLevelRenders(prop);
            // The prop at z 500 is beyond this 300-unit near range, so its first state once
            // running is FarAway.
            lod.m_faraway = 300;
            var farLod = far.gameObject.AddComponent<CYBEVIK_Lod>();
            farLod.addHighLevelRenders(far);
            // This flag keeps the far car's renderer enabled even though its state is FarAway.
            farLod.m_visibleFaraway = true;
            var changes = new List<CYBEVIK_LodState>();
            lod.OnViewStateChanged += changes.Add;

            EngineHost.RunFrames(2);
            Assert.Equal(CYBEVIK_LodState.Nearby, lod.m_lodState); // not running before the race
            CYBEVIK_Lod.IsRunning = true;
            EngineHost.Step();
            Assert.Equal(CYBEVIK_LodState.FarAway, farLod.m_lodState);
            Assert.True(far.enabled);
            // The camera sits at the origin looking along +z. Steps at z 50 give Nearby, 200 to
            // the side gives OutOfView, and behind at -50 is still OutOfView, so no event fires.
            // Back at z 50 gives Nearby. The event fires only on a change, which is why four
            // states come from five steps.
            foreach (var pos in new[] { new Vector3(0, 0, 50), new Vector3(200, 0, 50), new Vector3(0, 0, -50), new Vector3(0, 0, 50) })
            {
                prop.transform.position = pos;
                EngineHost.Step();
            }
            Assert.Equal(new[] { CYBEVIK_LodState.FarAway, CYBEVIK_LodState.Nearby, CYBEVIK_LodState.OutOfView, CYBEVIK_LodState.Nearby }, changes);
            Assert.True(prop.enabled);
            // Turning the camera to face -z puts the prop behind it, and its renderer is switched
            // off.
            camera.transform.rotation = Quaternion.LookRotation(Vector3.back);
            EngineHost.Step();
            Assert.False(prop.enabled);
        }

        [Fact]
        public void LodIOC_ray_tests_only_objects_not_nearby()
        {
            CYBEVIK_Lod.SetLodCamera(TTrack.Node("camera", null, typeof(Camera)).GetComponent<Camera>());
            CYBEVIK_Lod.IsRunning = true;
            var body = Quad("car", null, new Vector3(0, 0, 50), new Material(NewShader()));
            var lod = body.gameObject.AddComponent<CYBEVIK_LodIOC>();
            lod.addHighLevelRenders(body);
            lod.addCollider(body.gameObject.AddComponent<MeshCollider>());
            // At z 50 the body is within the near range and stays Nearby, with no ray test
            // deciding its state.
            EngineHost.RunFrames(2);
            Assert.Equal(CYBEVIK_LodState.Nearby, lod.m_lodState);
            body.transform.position = new Vector3(0, 0, 500);
            EngineHost.Step();
            // No ray reaches the car's own collider (the physics stand-in hits nothing): occluded.
            Assert.Equal(CYBEVIK_LodState.Occluded, lod.m_lodState);
            Assert.False(body.enabled);
        }

        [Theory]
        [InlineData(false, 2)]
        [InlineData(true, 1)]
        public void CombineMeshes_merges_a_car_body_by_material(bool allInOne, int groups)
        {
            Material paint = new Material(NewShader()), tyre = new Material(NewShader());
            var car = TTrack.Node("car", null);
            car.transform.position = new Vector3(10, 0, 0);
            var shell = Quad("shell", car.transform, new Vector3(10, 1, 0), paint);
            Quad("wheelL", car.transform, new Vector3(9, 0, 0), tyre);
            Quad("wheelR", car.transform, new Vector3(11, 0, 0), tyre);
            // As Vehicle does for an AI car's first combine.
            var cm = car.AddComponent<CYBEVIK_CombineMeshes>();
            cm.m_allInOneMesh = allInOne;
            // Removing the merged filters empties the car's direct children of MeshFilters and
            // destroys the shell.
            cm.m_removeCombinededMeshFilter = true;
            // An empty list is passed for objects the combine creates.
            GameObject combined = cm.Combine(new List<UnityEngine.Object>());

            Assert.Same(car.transform, combined.transform.parent);
            Assert.Empty(car.GetComponentsInChildren<MeshFilter>().Where(f => f.transform.parent == car.transform));
            // Unity's == returns true for a destroyed object, which is how the shell's removal is
            // checked.
            Assert.True(shell == null);
            var parts = combined.GetComponentsInChildren<MeshFilter>();
            // Without all-in-one the parts split by material into paint and tyre, giving 2. With
            // it there is 1.
            Assert.Equal(groups, parts.Length);
            // Three quads of 4 vertices each give 12 vertices in total.
            Assert.Equal(12, parts.Sum(f => f.sharedMesh.vertexCount));
            Assert.Same(paint, parts[0].GetComponent<MeshRenderer>().sharedMaterial);
            // The shell's first vertex is drawn where the shell was.
            Assert.Equal(new Vector3(10, 1, 0), parts[0].transform.TransformPoint(parts[0].sharedMesh.vertices[0]));
            // The second group exists only when meshes are split by material.
            if (!allInOne) Assert.Same(tyre, parts[1].GetComponent<MeshRenderer>().sharedMaterial);
        }

        [Fact]
        public void CombineObjects_packs_textures_of_a_shader_into_an_atlas_and_remaps_uvs()
        {
            Shader lit = NewShader(), glass = NewShader();
            // Red and blue share the lit shader and both have 64x64 textures, so they can share an
            // atlas. The window uses another shader and is kept apart.
            Material red = new Material(lit) { mainTexture = new Texture2D(64, 64) }, blue = new Material(lit) { mainTexture = new Texture2D(64, 64) };
            var body = TTrack.Node("body", null);
            Quad("door", body.transform, Vector3.zero, red);
            Quad("roof", body.transform, Vector3.up, blue);
            Quad("window", body.transform, Vector3.right, new Material(glass) { mainTexture = new Texture2D(32, 32) });
            // As Vehicle combines the player's body: in place, no colliders.
            var co = body.AddComponent<CYBEVIK_CombineObjects>();
            co.m_combineToNewGO = false;
            co.m_combineColliders = false;
            co.m_recursiveCleanInvisible = false;
            co.m_maxTextureSize = 512;
            var created = new List<UnityEngine.Object>();
            // New objects such as the atlas material are appended to created.
            GameObject combined = co.Combine(created);

            Assert.Equal(2, combined.transform.childCount);
            var atlasPart = combined.transform.GetChild(0).GetComponent<MeshRenderer>();
            Assert.Contains(atlasPart.sharedMaterial, created);
            Assert.NotSame(red.mainTexture, atlasPart.sharedMaterial.mainTexture);
            Vector2[] uv = atlasPart.GetComponent<MeshFilter>().sharedMesh.uv;
            // Two equal-width textures sit side by side, so the red quad's u runs 0 to 0.5 and the
            // blue quad's 0.5 to 1.
            Assert.Equal(new[] { 0, 0.5f, 0, 0.5f, 0.5f, 1, 0.5f, 1 }, uv.Select(v => v.x));
            // The glass part keeps its original unit uvs because nothing was packed for it.
            Assert.Equal(new Vector2[] { Vector2.zero, new Vector2(1, 0), new Vector2(0, 1), Vector2.one },
                combined.transform.GetChild(1).GetComponent<MeshFilter>().sharedMesh.uv);
            // Combining in place strips the source child's MeshFilter.
            Assert.Null(body.transform.Find("door").GetComponent<MeshFilter>());
        }

        [Theory]
        [InlineData(OptimizeLevel.Middle, "tree_high,tree_deep", 56)]
        [InlineData(OptimizeLevel.High, "tree_deep", 52)]
        [InlineData(OptimizeLevel.Deep, "", 48)]
        public void Capability_filter_and_frame_rate_follow_the_optimize_level(OptimizeLevel level, string kept, int fps)
        {
            var map = TTrack.Node("map", null, typeof(CYBEVIK_CapabilityFilter));
            // Builds children tree_middle, tree_high and tree_deep, each tagged with its own
            // level.
            var items = new[] { OptimizeLevel.Middle, OptimizeLevel.High, OptimizeLevel.Deep }.Select(l => new CYBEVIK_FilterItem
            {
                m_gameObject = TTrack.Node("tree_" + l.ToString().ToLower(), map.transform),
                m_optimizeLevel = l,
            }).ToArray();
            // Sets the filter's m_filterItems field through the TTrack helper.
            TTrack.Set(map.GetComponent<CYBEVIK_CapabilityFilter>(), "m_filterItems", items);
            CYBEVIK_App.Optimize_Level = level;

            CYBEVIK_Optimize.DoOptimize();
            map.GetComponent<CYBEVIK_CapabilityFilter>().doOptimize(CYBEVIK_App.Optimize_Level);
            // The rows show an item removed once the current level reaches its own level in the
            // order Middle, High, Deep. The names left under map are the ones kept.
            Assert.Equal(kept, string.Join(",", map.transform.Cast<Transform>().Select(t => t.name)));
            Assert.Equal(fps, Application.targetFrameRate);
            // vSync is expected off, so the target frame rate is what sets the pace.
            Assert.Equal(0, QualitySettings.vSyncCount);
        }

        [Fact]
        public void MaterialHandler_shows_the_ghost_view_and_restores_the_original()
        {
            Material paint = new Material(NewShader()), tyre = new Material(NewShader()), ghost = new Material(NewShader());
            var car = TTrack.Node("car", null);
            var shell = Quad("shell", car.transform, Vector3.zero, paint);
            var wheel = Quad("wheel", car.transform, Vector3.zero, tyre);
            // As Vehicle.loadMaterials and the virtual (ghost) state use it.
            var handler = new CYBEVIK_MaterialHandler();
            // The original view records each renderer's material under the car before any swap.
            CYBEVIK_MaterialView org = handler.createOrgView(car);
            CYBEVIK_MaterialView virt = handler.createView(ghost);
            // Showing the ghost view puts the ghost material on every renderer, and hiding it puts
            // the recorded originals back.
            virt.show();
            Assert.Same(ghost, shell.sharedMaterial);
            Assert.Same(ghost, wheel.sharedMaterial);
            virt.hide();
            Assert.Same(paint, shell.sharedMaterial);
            Assert.Same(tyre, wheel.sharedMaterial);
        }

        [Fact]
        public void ModelProcessor_replaces_part_views_and_sets_physic_materials_by_layer()
        {
            Material batteryPaint = new Material(NewShader());
            var donor = TTrack.Node("motor_battery", null);
            var motor = Quad("motor", donor.transform, Vector3.zero, batteryPaint);
            var car = TTrack.Node("car", null);
            var carMotor = Quad("motor", TTrack.Node("body", car.transform).transform, Vector3.zero, new Material(NewShader()));
            // Copies the donor's "motor" mesh and material onto the car's "body/motor" child.
            CYBEVIK_ModelProcessor.ReplaceView(donor, "motor", car, "body/motor");
            Assert.Same(batteryPaint, carMotor.sharedMaterial);
            Assert.Same(motor.GetComponent<MeshFilter>().sharedMesh, carMotor.GetComponent<MeshFilter>().sharedMesh);

            var road = TTrack.Node("road", car.transform, typeof(MeshCollider));
            road.layer = 8;
            var wall = TTrack.Node("wall", car.transform, typeof(MeshCollider));
            wall.layer = 9;
            var tight = new PhysicMaterial();
            // The mask 1 << 8 selects layer 8 only, so the road collider gets the material and the
            // layer-9 wall is left untouched.
            CYBEVIK_ModelProcessor.SetPhysicMaterial(car, 1 << 8, tight);
            Assert.Same(tight, road.GetComponent<Collider>().material);
            Assert.Null(wall.GetComponent<Collider>().material);
        }

        [Fact]
        public void Lightmap_info_is_restored_to_the_scene_and_to_renderers_by_name()
        {
            var baked = Quad("rock", null, Vector3.zero, new Material(NewShader()));
            baked.lightmapIndex = 1;
            baked.lightmapScaleOffset = new Vector4(0.5f, 0.5f, 0.25f, 0);
            Texture2D far0 = new Texture2D(8, 8), far1 = new Texture2D(8, 8), near1 = new Texture2D(8, 8);
            var holder = new CYBEVIK_LightmapDataHolder
            {
                lightmapFar = new[] { far0, far1 }, lightmapNear = new[] { null, near1 },
                fogColor = Color.red, fogDensity = 0.05f,
            };
            // Stores the baked rock's lightmap index and scale offset, keyed to a renderer named
            // "rock".
            holder.content.Add(new CYBEVIK_LightmapData(baked));

            var level = TTrack.Node("map", null);
            var rock = Quad("rock", level.transform, Vector3.zero, new Material(NewShader()));
            var tree = Quad("tree", level.transform, Vector3.zero, new Material(NewShader()));
            CYBEVIK_Lightmap.RestoreLightmapInfoToScene(holder);
            // The first call sets fog and the scene lightmap array from the far and near pairs.
            // The second matches renderers under level by name.
            CYBEVIK_Lightmap.RestoreLightmapInfoToGoNode(level, holder);
            Assert.Equal(Color.red, RenderSettings.fogColor);
            Assert.Equal(0.05f, RenderSettings.fogDensity);
            Assert.Same(far1, LightmapSettings.lightmaps[1].lightmapFar);
            Assert.Same(near1, LightmapSettings.lightmaps[1].lightmapNear);
            // The new rock gets the stored values because its name matches. The tree, with no
            // stored entry, ends at -1.
            Assert.Equal(1, rock.lightmapIndex);
            Assert.Equal(new Vector4(0.5f, 0.5f, 0.25f, 0), rock.lightmapScaleOffset);
            Assert.Equal(-1, tree.lightmapIndex);
        }

        [Fact]
        public void Stats_overlay_shows_the_frames_counted_in_each_second()
        {
            // Resets the static frame counter and timer so frames from earlier tests don't carry
            // into this count.
            TTrack.Set(typeof(CYBEVIK_Debug), "m_time", 0f);
            TTrack.Set(typeof(CYBEVIK_Debug), "m_frameCount", 0);
            var top = TTrack.Node("TopRoot", null, typeof(CYBEVIK_App));
            var stats = TTrack.Node("stats", top.transform, typeof(CYBEVIK_Stats)).GetComponent<CYBEVIK_Stats>();
            TTrack.Set(stats, "m_showFPS", true);
            // 185 frames at the host's 60 per second cover three whole seconds, so the last full
            // second reports 60.
            EngineHost.RunFrames(60 * 3 + 5);
            Assert.Equal(60, CYBEVIK_Debug.CurrentFPS);
            Assert.Equal("FPS:60\nScreen:" + Screen.width + "x" + Screen.height + "\n", TTrack.Get<string>(stats, "m_txt"));
        }
    }
}
