/*
 * Checks geometry on a square road built by TTrack.Road with 100 m sides, 400 m round. It covers
 * CYBEVIK_CurvyUtil measuring distances and finding nearest points, PathRunnber stepping along the
 * extruded road volumes, Navigator steering a transform along a navi path, and CYBEVIK_CurvyIniter
 * rebuilding splines and volumes when a prefab is loaded. Each test builds its scene objects and
 * lets EngineHost run frames so components initialise. It then drives the code under test frame by
 * frame and compares positions within a tolerance through Near.
 */
using System.Linq;
using CYBEVIK.Asset;
using CYBEVIK.Util.Curcy;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Generator;
using FluffyUnderware.Curvy.Generator.Modules;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The track geometry service, navigation and the runner on a square 400 m lap (1 m approximation).</summary>
    public class TrackTests : EngineTest
    {
        /// <summary>
        /// Compares the length of the difference, so the tolerance is a radius around the expected
        /// point rather than a per-axis bound.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual, float tolerance)
        {
            Assert.True((expected - actual).magnitude <= tolerance, $"expected ({expected.x}, {expected.y}, {expected.z}) got ({actual.x}, {actual.y}, {actual.z})");
        }

        [Fact]
        public void CurvyUtil_measures_the_road_and_resolves_segment_configs()
        {
            var road = TTrack.Road(null, 100);
            // The control points at child 1 and child 2 get explicit configs; segments 0 and 3 are
            // left without one to test inheritance below.
            road.transform.GetChild(1).gameObject.AddComponent<CYBEVIK_PathConfig>().m_configData = new CYBEVIK_PathConfigData { m_pathTrend = PathTrend.Slope, m_cameraRollDegree = 15 };
            road.transform.GetChild(2).gameObject.AddComponent<CYBEVIK_PathConfig>().m_configData = new CYBEVIK_PathConfigData { m_pathTrend = PathTrend.Decline };
            var util = new CYBEVIK_CurvyUtil();
            // init must run before any query on util.
            util.init(road);
            Assert.Equal(400, util.m_pathLen, 3);

            int seg = -1, point = -1, dir = 0;
            Vector3 at = Vector3.zero;
            // The query point is 3 m up and 2 m sideways from the first side; the nearest 1 m
            // sample is point 53 of segment 0, at (53, 0, 0).
            util.GetNearestPointTF(new Vector3(53.2f, 3, 2), ref seg, ref point, ref at, ref dir);
            Assert.Equal((0, 53), (seg, point));
            Near(new Vector3(53, 0, 0), at, 0.01f);
            // Distance is the segment's start plus the point index, here 0 + 53.
            Assert.Equal(53, util.getDistance(seg, point), 2);
            // 0.1325 is 53 / 400, so 53.5 m is taken at the 53 m sample rather than interpolated
            // to 0.13375.
            Assert.Equal(0.1325f, util.getTF(53.5f), 3);
            // Forward from 380 m across the lap line to 20 m is 20 + 20 = 40; the reverse query
            // gives the same length with a negative sign.
            Assert.Equal(40, util.getDis2Target(380, 20), 2);
            Assert.Equal(-40, util.getDis2Target(20, 380), 2);
            // The road's extent is 100 by 100 in x and z and flat in y.
            Near(new Vector3(100, 0, 100), util.getSpatialSize(), 0.01f);

            // Unset trends and rolls take the previous segment's, wrapping round the lap.
            Assert.Equal(new[] { PathTrend.Decline, PathTrend.Slope, PathTrend.Decline, PathTrend.Decline },
                new[] { 0, 1, 2, 3 }.Select(i => util.getPathConfig(i).m_pathTrend));
            // Segment 0 has no config, so it wraps to segment 3, which in turn inherits segment
            // 2's Decline and segment 1's 15 degree roll.
            Assert.Equal(new[] { 15f, 15f, 15f, 15f }, new[] { 0, 1, 2, 3 }.Select(i => util.getPathConfig(i).m_cameraRollDegree));
        }

        /// <summary>
        /// Each case gives a start distance, a search direction and a query point. With 100 m
        /// sides, 132 is 32 m along the second side and 121 is 21 m along it: the query's 32.2 and
        /// 20.6 are taken at the nearest sample. 40.3 lies behind a forward search from 53, so the
        /// point stays at 53.
        /// </summary>
        [Theory]
        [InlineData(53, 1, 100, 32.2f, 132)]   // forward, round the corner
        [InlineData(140, -1, 100, 20.6f, 121)] // backward
        [InlineData(53, 1, 40.3f, 0, 53)]      // behind the forward search: stays
        public void Tracking_search_walks_from_the_last_point_to_the_nearest_one(int fromDis, int direction, float x, float z, float expectedDis)
        {
            var util = new CYBEVIK_CurvyUtil();
            util.init(TTrack.Road(null, 100));
            // 140 splits into segment 1, point 40; dir is passed by ref and must come back
            // unchanged.
            int seg = fromDis / 100, point = fromDis % 100, dir = direction;
            Vector3 at = Vector3.zero;
            util.GetNearestPointTF(new Vector3(x, 0, z), ref seg, ref point, ref at, ref dir);
            Assert.Equal(expectedDis, util.getDistance(seg, point), 2);
            Assert.Equal(direction, dir);
        }

        // The second volume either ends at the lap line or spans it.
        [Theory]
        [InlineData(0f)]
        [InlineData(0.25f)]
        public void PathRunner_steps_along_the_road_volume_across_the_lap_line(float from)
        {
            var road = TTrack.Road(null, 100);
            var cross = TTrack.Cross();
            // Two volumes of half a lap each; the second starts half a lap after the first, so
            // with from 0.25 it starts at 300 m and runs past the lap line.
            TTrack.Volumes(road, cross, from, 0.5f, from + 0.5f, 0.5f);
            var level = TTrack.Level(road, cross);
            // Frames let the level and volume components initialise before the runner is set up on
            // the path.
            EngineHost.RunFrames(5);
            var runner = new PathRunnber();
            var body = TTrack.Node("teleported", null).transform;
            // The runner starts 380 m along the path, 20 m before the lap line.
            runner.init(body, level.CurvyPath, 380, 0.75f);
            for (int i = 0; i < 40; i++)
            {
                runner.stepForward(60, 2);
                EngineHost.Step();
            }
            // 380 m + 40 frames of 1 m: 20 m into the next lap, 5 m right of the centre line, 2 m up.
            Near(new Vector3(20, 2, -5), body.position, 1.01f);
            // 20 m into the lap is on the first side, which runs along +x.
            Near(Vector3.right, body.forward, 0.01f);
        }

        [Fact]
        public void Navigator_leads_a_runner_round_the_navi_path_in_its_lane()
        {
            var road = TTrack.Road(null, 100);
            var cross = TTrack.Cross();
            var volumes = TTrack.Volumes(road, cross, 0f, 0.5f, 0.5f, 0.5f);
            // The navi path gets segments starting at 0 and at half a lap, as checked below.
            var navi = TTrack.Navi(null, volumes, 0f, 0.5f, 1f);
            TTrack.Level(road, cross, navi);
            var runner = TTrack.Node("runner", null);
            // Starts 10 m along the first side, 1 m up and 4 m off the centre line, facing along
            // the road.
            runner.transform.position = new Vector3(10, 1, -4);
            runner.transform.rotation = Quaternion.LookRotation(Vector3.right);
            var nav = TTrack.Node("navigator", runner.transform, typeof(Navigator)).GetComponent<Navigator>();
            TTrack.Set(nav, "m_lookAhead", 10);
            Assert.True(EngineHost.RunUntil(() => nav.IsAllInited, 20));
            Assert.Equal(400, navi.m_Length, 2);
            Assert.Equal(200, navi.m_segements[1].m_FromDistance, 2);

            // The loop RoadRunner runs each frame, at 50 m/s.
            Transform t = runner.transform;
            // navigate writes the height to keep; it starts at 0 and settles at the runner's 1 m,
            // as asserted after the loop.
            float height = 0;
            for (int i = 0; i < 200; i++)
            {
                // The order matters: the target is taken from the current position, the transform
                // is turned and moved toward it, and updatePath then records where the move ended
                // for the next frame's search.
                nav.navigate(t.position, ref height);
                NaviTarget target = nav.m_naviTarget;
                nav.approchTargetRotation(t, target.m_forward, target.m_upward, 300);
                // The height is added along the target's up vector so the runner stays 1 m above
                // the road.
                nav.approchTargetPosition(t, target.m_position + target.m_upward * height, 50, false, false);
                nav.updatePath(t.position);
                EngineHost.Step();
            }
            Assert.Equal(1, height, 2);
            Assert.Equal(0.7f, nav.m_naviTarget.m_beginCrossF, 2);
            // 167 m on (a little more along the road past the corner cut): on the second side, 4 m right.
            Assert.Equal(1, nav.m_atPathSegID);
            // 200 frames at 50 m/s give the 167 m; from 10 m that is about 177 m along the path,
            // on segment 1, which covers 100 m to 200 m.
            Assert.InRange(nav.m_pathDis, 175, 182);
            // An x of 104 is 4 m outside the second side, which lies at x = 100.
            Assert.Equal(104, t.position.x, 0);
            Assert.Equal(1, t.position.y, 1);
        }

        [Fact]
        public void CurvyIniter_refreshes_splines_and_volumes_from_the_moved_control_points()
        {
            // The initer sits on the root that is registered as a resource, so it runs on the
            // loaded clone.
            var levelPath = TTrack.Node("lv_path", null, typeof(CYBEVIK_CurvyIniter));
            var road = TTrack.Road(levelPath.transform, 100);
            var volume = TTrack.Volumes(road, TTrack.Cross(levelPath.transform), 0f, 0.5f)[0];
            Assert.Equal(400, road.Length, 2);
            Assert.Equal(200, volume.OutVolume.GetData<CGVolume>().Length, 2);

            // Moving the second control point from x 100 to 150 lengthens the first side to 150
            // and turns the next side into a diagonal of sqrt(50² + 100²).
            road.transform.GetChild(1).position = new Vector3(150, 0, 0);
            EngineHost.RegisterResource("levels/Ring/lv_path", levelPath);
            // The clone, not the original, is checked: loading runs the initer on it.
            var clone = CYBEVIK_Resource.LoadGameObject("levels/Ring/lv_path");
            EngineHost.RunFrames(1);
            Assert.Null(clone.GetComponent<CYBEVIK_CurvyIniter>()); // ran on load, then disposed itself
            // 150 + 111.8 + 200 = 461.8 m.
            float lap = 150 + Mathf.Sqrt(50 * 50 + 100 * 100) + 200;
            Assert.Equal(lap, clone.transform.Find("MainRoad").GetComponent<CurvySpline>().Length, 2);
            // The volume still covers half the lap after the move.
            Assert.Equal(lap / 2, clone.transform.Find("MainRoad/generator/volume0").GetComponent<BuildShapeExtrusion>().OutVolume.GetData<CGVolume>().Length, 2);
        }
    }
}
