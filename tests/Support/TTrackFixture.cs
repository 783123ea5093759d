using System;
using System.Reflection;
using CYBEVIK.App;
using CYBEVIK.Util.Curcy;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Generator;
using FluffyUnderware.Curvy.Generator.Modules;
using Pro.Masters;
using UnityEngine;

namespace Tests.Support
{
    /// <summary>
    /// Track prefab parts (t-track): a closed square road (100 m sides, XZ plane, 400 m lap), a 20 m wide cross
    /// section, road volumes extruded under the road, a NaviPath with one NaviSegement per volume, and the
    /// LevelMaster fields its loadLevel fills in.
    /// </summary>
    public static class TTrack
    {
        public static readonly Vector3[] Square = { new Vector3(0, 0, 0), new Vector3(100, 0, 0), new Vector3(100, 0, 100), new Vector3(0, 0, 100) };

        public static void Set(object target, string field, object value) => Fields.Set(target, field, value);
        public static T Get<T>(object target, string field) => Fields.Get<T>(target, field);

        public static GameObject Node(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var c in components) go.AddComponent(c);
            return go;
        }

        /// <summary>A spline with one child control point per position.</summary>
        public static CurvySpline Spline(string name, Transform parent, bool closed, int steps, params Vector3[] points)
        {
            var spline = Node(name, parent, typeof(CurvySpline)).GetComponent<CurvySpline>();
            spline.Closed = closed;
            spline.SegmentSteps = steps;
            for (int i = 0; i < points.Length; i++) Node("CP" + i, spline.transform, typeof(CurvySplineSegment)).transform.position = points[i];
            return spline;
        }

        public static CurvySpline Road(Transform parent = null, int steps = 10) => Spline("MainRoad", parent, true, steps, Square);

        public static CurvySpline Cross(Transform parent = null) => Spline("MainCross", parent, false, 10, new Vector3(-10, 0, 0), new Vector3(10, 0, 0));

        /// <summary>Road volumes under road/generator, one per (from, length) pair of path fractions.</summary>
        public static BuildShapeExtrusion[] Volumes(CurvySpline road, CurvySpline cross, params float[] spans)
        {
            var gen = Node("generator", road.transform, typeof(CurvyGenerator));
            var result = new BuildShapeExtrusion[spans.Length / 2];
            for (int i = 0; i < result.Length; i++)
            {
                var bse = Node("volume" + i, gen.transform, typeof(BuildShapeExtrusion)).GetComponent<BuildShapeExtrusion>();
                bse.Cross = cross;
                bse.From = spans[2 * i];
                bse.Length = spans[2 * i + 1];
                result[i] = bse;
            }
            return result;
        }

        /// <summary>A NaviPath with a segment per volume, each with NaviPoints at the given path fractions.</summary>
        public static NaviPath Navi(Transform parent, BuildShapeExtrusion[] volumes, params float[] pointFs)
        {
            var path = Node("navi", parent, typeof(NaviPath)).GetComponent<NaviPath>();
            foreach (var bse in volumes)
            {
                var seg = Node("seg_" + bse.name, path.transform, typeof(NaviSegement)).GetComponent<NaviSegement>();
                Set(seg, "m_buildShapeExtrusion", bse);
                foreach (float f in pointFs) Node("p", seg.transform, typeof(NaviPoint)).GetComponent<NaviPoint>().m_PathF = f;
            }
            return path;
        }

        /// <summary>
        /// LevelMaster with a loaded level as loadLevel leaves it: level map, main road and cross with their
        /// CYBEVIK_CurvyUtil, the navi paths; CYBEVIK_App runs beside it for the frame time.
        /// </summary>
        public static LevelMaster Level(CurvySpline road, CurvySpline cross, params NaviPath[] navis)
        {
            var level = Node("LevelsMaster", null, typeof(CYBEVIK_App), typeof(LevelMaster)).GetComponent<LevelMaster>();
            LevelMaster.M_Inst = level;
            level.m_level_map = Node("map", level.transform).transform;
            level.m_mainPath = road;
            level.m_mainCross = cross;
            level.CurvyPath = new CYBEVIK_CurvyUtil();
            level.CurvyPath.init(road);
            level.CurvyCross = new CYBEVIK_CurvyUtil();
            level.CurvyCross.init(cross);
            Set(level, "m_allNaviPath", navis);
            return level;
        }
    }
}
