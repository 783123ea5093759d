/*
 * Samples a closed Curvy spline into one flat ring of cached points and answers lookups on it:
 * stepping by point count or by distance, converting between TF fractions and distances, finding
 * the nearest cached point to a position, and interpolating positions on extruded volumes. init
 * must run first. It reads the spline's segments, then builds the point cache, then the volume
 * list, then the per-segment config with inherited values resolved. The volume list already relies
 * on the cache through getDistance. Lookups turn a (segment, point) pair into a flat index through
 * m_unitIndexTable and map back through the unit's own segment and point IDs. Indices wrap modulo
 * the cache length and distances wrap at m_pathLen, so the path is treated as a loop.
 */
using UnityEngine;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Generator;
using FluffyUnderware.Curvy.Generator.Modules;
using System.Collections;
using System.Collections.Generic;
using CYBEVIK.Struct.Base;
using CYBEVIK.Physical;
using System;

namespace CYBEVIK.Util.Curcy
{
    /// <summary>
    /// Curved描述路径
    /// </summary>
    public class CYBEVIK_CurvyUtil : IComparer<CYBEVIK_VolumeUnit>
    {
        /// <summary>
        /// Set only by init; every other member assumes init has run.
        /// </summary>
        [NonSerialized][Tooltip("路径曲线"), Header("路径相关")]
        protected CurvySpline m_curvySpline;
        /// <summary>
        /// Taken from the spline's Count and used as the bound when walking mSegments,
        /// m_unitIndexTable and mPathConfig.
        /// </summary>
        [NonSerialized][Tooltip("路径分段数目")]
        public int m_SegCount;
        [NonSerialized][Tooltip("路径分段列表")]
        protected CurvySplineSegment[] mSegments;
        /// <summary>
        /// Filled by buildUnitCache in segment order, then point order within each segment. Each
        /// unit's m_toNext points to the following unit, and the last unit's m_toNext points back
        /// to the first.
        /// </summary>
        [NonSerialized][Tooltip("顶点缓冲单元，集合了整个路径中的所有分段下的所有顶点的缓冲数据")]
        protected CYBEVIK_CurvyCacheUnit[] m_cacheUnits;
        /// <summary>
        /// Inverse of the m_segmentID and m_segPointID pair stored in each cache unit.
        /// </summary>
        [NonSerialized][Tooltip("分段单元索引表，[SegID][SegPointID]的数值为对应分段顶点位于单元缓冲中的索引")]
        protected int[][] m_unitIndexTable;
        [NonSerialized][Tooltip("路径配置列表，对应每个路径分段的配置信息")]
        protected CYBEVIK_PathConfigData[] mPathConfig;

        /// <summary>
        /// Replaced at the end of buildUnitCache with the last cached point's global distance,
        /// which all wrapping arithmetic uses.
        /// </summary>
        [NonSerialized][Tooltip("路径长度")]
        public float m_pathLen;
        /// <summary>
        /// Computed in init from the spline's reported length, before buildUnitCache replaces
        /// m_pathLen. getDis2Target uses it to decide which way round the loop is shorter.
        /// </summary>
        [NonSerialized][Tooltip("路径长度一半")]
        public float m_pathLenHalf;

        /// <summary>
        /// Sorted by start TF, with m_ID equal to array position, so getVolume can scan forward
        /// from a hint unit.
        /// </summary>
        [NonSerialized][Tooltip("所有的形体单元"), Header("形体相关")]
        protected CYBEVIK_VolumeUnit[] m_volumeUnits;

        #region init
        public void init(CurvySpline curvySpline)
        {
            m_curvySpline = curvySpline;

            mSegments = m_curvySpline.Segments.ToArray();
            m_SegCount = m_curvySpline.Count;
            m_pathLen = m_curvySpline.Length;
            m_pathLenHalf = m_pathLen / 2;

            // The order matters: buildCGVlumeInfor converts TF to distance through the cache and
            // the m_pathLen that buildUnitCache sets.
            buildUnitCache();
            buildCGVlumeInfor();
            buildConfigData();
        }
        #endregion init

        #region 顶点缓冲构建
        /// <summary>
        /// Flattens every segment's approximation points into m_cacheUnits. For each point it
        /// records a position, a frame, the step to the next point and three distances.
        /// </summary>
        protected virtual void buildUnitCache()
        {
            // The first pass only counts points so the array can be allocated once.
            int len = 0;
            foreach(var seg in mSegments)
            {
                len += seg.Approximation.Length;
            }

            m_cacheUnits = new CYBEVIK_CurvyCacheUnit[len];
            // 路点索引表
            m_unitIndexTable = new int[m_SegCount][];
            int uniIndex = 0;
            float globalDistance = 0;
            for(int segID = 0; segID < m_SegCount; ++segID)
            {
                var seg = mSegments[segID];
                int numPoint = seg.Approximation.Length;
                m_unitIndexTable[segID] = new int[numPoint];
                // The segment's start distance along the spline; adding a point's in-segment
                // distance gives its global distance.
                float segmentDistance = seg.Distance;
                float localDistanceSum = 0;                
                float localDistance = 0;
                for(int pointID = 0; pointID < numPoint; ++pointID)
                {
                    // ==========================================================
                    // 保存缓冲单元
                    // ==========================================================
                    m_cacheUnits[uniIndex].m_segmentID = segID;
                    m_cacheUnits[uniIndex].m_segPointID = pointID;
                    m_cacheUnits[uniIndex].m_position = seg.Approximation[pointID];

                    Vector3 approximationUp = seg.ApproximationUp[pointID];
                    Vector3 approximationT = seg.ApproximationT[pointID];
                    // Re-derives up from the tangent so the stored up is perpendicular to forward
                    // even when the sampled up is not: right = up × T, then up = T × right.
                    Vector3 right = Vector3.Cross(approximationUp, approximationT);
                    approximationUp = Vector3.Cross(approximationT, right);
                    m_cacheUnits[uniIndex].m_forward = approximationT;
                    m_cacheUnits[uniIndex].m_upward = approximationUp;
                    m_cacheUnits[uniIndex].m_downward = -approximationUp;

                    // The current point's position completes the previous unit's step vector; the
                    // last unit gets its step after the loop.
                    if(uniIndex >= 1)
                    {
                        m_cacheUnits[uniIndex - 1].m_toNext = m_cacheUnits[uniIndex].m_position - m_cacheUnits[uniIndex - 1].m_position;
                    }
                    // ==========================================================

                    localDistance = seg.ApproximationDistances[pointID];
                    // m_localDistance is the gap to the previous point in the same segment.
                    // localDistanceSum holds that previous distance and restarts at 0 for each
                    // segment, so the first point of a segment gets its own in-segment distance.
                    // Example: in-segment distances 0, 2.5 and 5.1 give gaps 0, 2.5 and 2.6.
                    m_cacheUnits[uniIndex].m_segmentDistance = localDistance;
                    m_cacheUnits[uniIndex].m_localDistance = localDistance - localDistanceSum;
                    globalDistance = segmentDistance + localDistance;
                    m_cacheUnits[uniIndex].m_globalDistance = globalDistance;

                    m_unitIndexTable[segID][pointID] = uniIndex;

                    localDistanceSum = localDistance;
                    uniIndex++;
                }
            }

            // Closing step from the last point back to the first, so GetNearestPointTF can step
            // across the seam. This assumes the spline yields at least one point.
            m_cacheUnits[len - 1].m_toNext = m_cacheUnits[0].m_position - m_cacheUnits[len - 1].m_position;
            // From here m_pathLen is the last point's global distance, not the spline's own
            // length.
            m_pathLen = globalDistance;
        }

        /// <summary>
        /// Collects each BuildShapeExtrusion under the spline that has produced a CGVolume and
        /// records its span both as TF and as distance. Extrusions without an output volume are
        /// skipped.
        /// </summary>
        protected void buildCGVlumeInfor()
        {
            var buildShapeExtrusions = m_curvySpline.GetComponentsInChildren<BuildShapeExtrusion>(true);
            List<CYBEVIK_VolumeUnit> unitList = new List<CYBEVIK_VolumeUnit>();
            foreach (var bse in buildShapeExtrusions)
            {
                var volume = bse.OutVolume.GetData<CGVolume>();
                if (volume == null)
                {
                    continue;
                }
                CYBEVIK_VolumeUnit unit = new CYBEVIK_VolumeUnit();
                unit.m_volume = volume;
                unit.m_fromTF = bse.From;
                unit.m_lenTF = bse.Length;
                // To-TF may exceed 1 for a span crossing the end; getDistance then searches past
                // the full length and lands on the wrapped point, so the end counts on past the
                // full length.
                unit.m_toTF = unit.m_fromTF + unit.m_lenTF;
                unit.m_fromDis = getDistance(unit.m_fromTF);
                unit.m_toDis = getDistance(unit.m_toTF);
                // Example: with m_pathLen 100, a from-distance of 90 and a wrapped to-distance of
                // 10, the to-distance becomes 110 and m_lenDis is 20.
                if (unit.m_toDis < unit.m_fromDis) unit.m_toDis += m_pathLen;
                unit.m_lenDis = unit.m_toDis - unit.m_fromDis;
                unitList.Add(unit);
            }
            // Sorts by start TF through Compare below.
            unitList.Sort(this);
            m_volumeUnits = new CYBEVIK_VolumeUnit[unitList.Count];
            for (int i = 0; i < m_volumeUnits.Length; ++i)
            {
                m_volumeUnits[i] = unitList[i];
                m_volumeUnits[i].m_ID = i;
            }
        }

        
        /// <summary>
        /// Builds one config per segment, then resolves the inherit markers: a SameAsPre trend and
        /// a negative camera roll.
        /// </summary>
        public void buildConfigData()
        {
            mPathConfig = new CYBEVIK_PathConfigData[m_SegCount];
            for (int i = 0; i < m_SegCount; ++i)
            {
                var seg = mSegments[i];
                var config = seg.GetComponent<CYBEVIK_PathConfig>();
                CYBEVIK_PathConfigData data;
                // Segments without a CYBEVIK_PathConfig get a fresh default object, whose trend is
                // SameAsPre and roll is -1, so they inherit.
                if(config == null)
                {
                    data = new CYBEVIK_PathConfigData();
                } else
                {
                    // This stores the component's own data object, not a copy, so the resolution
                    // below overwrites its m_pathTrend and m_cameraRollDegree.
                    data = config.m_configData;
                }
                mPathConfig[i] = data;
            }
            // preTrend carries the last resolved trend forward. A backward search, wrapping to the
            // end of the list, runs only while preTrend is still SameAsPre, that is, for a leading
            // run of inheriting segments. Example: [SameAsPre, Slope, SameAsPre, LeftTurn,
            // SameAsPre] searches back from index 0 to index 4, then 3, and resolves to LeftTurn,
            // Slope, Slope, LeftTurn, LeftTurn. If no segment sets a trend, all become Straight.
            PathTrend preTrend = PathTrend.SameAsPre;
            for(int i = 0; i < m_SegCount; ++i)
            {
                if(mPathConfig[i].m_pathTrend == PathTrend.SameAsPre)
                {
                    if (preTrend == PathTrend.SameAsPre)
                    {
                        for (int j = 0; j < m_SegCount; ++j)
                        {
                            int reverseIndex = i - 1 - j;
                            while (reverseIndex < 0) reverseIndex += m_SegCount;
                            if (mPathConfig[reverseIndex].m_pathTrend != PathTrend.SameAsPre)
                            {
                                preTrend = mPathConfig[reverseIndex].m_pathTrend;
                                break;
                            }
                        }
                        if (preTrend == PathTrend.SameAsPre)
                        {
                            preTrend = PathTrend.Straight;
                        }
                    }
                    mPathConfig[i].m_pathTrend = preTrend;
                } else
                {
                    preTrend = mPathConfig[i].m_pathTrend;
                }
            }

            // The same scheme applies to camera roll: any negative value means inherit, and 0 is
            // the default when no segment sets a roll.
            float cameraRollDegree = -1;
            for (int i = 0; i < m_SegCount; ++i)
            {
                if (mPathConfig[i].m_cameraRollDegree < 0)
                {
                    if (cameraRollDegree < 0)
                    {
                        for (int j = 0; j < m_SegCount; ++j)
                        {
                            int reverseIndex = i - 1 - j;
                            while (reverseIndex < 0) reverseIndex += m_SegCount;
                            if (mPathConfig[reverseIndex].m_cameraRollDegree >= 0)
                            {
                                cameraRollDegree = mPathConfig[reverseIndex].m_cameraRollDegree;
                                break;
                            }
                        }
                        if (cameraRollDegree < 0)
                        {
                            cameraRollDegree = 0;
                        }
                    }
                    mPathConfig[i].m_cameraRollDegree = cameraRollDegree;
                }
                else
                {
                    cameraRollDegree = mPathConfig[i].m_cameraRollDegree;
                }
            }
        }
        #endregion

        // 比较方法
        public int Compare(CYBEVIK_VolumeUnit v1, CYBEVIK_VolumeUnit v2)
        {
            // Orders by start TF scaled by 10000 and truncated to int, so starts closer than
            // 0.0001 compare as equal.
            return (int)((v1.m_fromTF - v2.m_fromTF) * 10000);
        }

        #region 往前获取更前面的路段点(精确到点)
        /// <param name="numPoint">点的个数</param>
        public void GetFrontSegPoint(ref int segID, ref int segPointID, int numPoint)
        {
            // Steps numPoint cached points forward, wrapping past the last point to the first. It
            // expects a non-negative count, which GetOffsetSegPoint ensures. Example: with 100
            // points, index 98 and numPoint 5 give 103 % 100 = 3.
            int uniIndex = m_unitIndexTable[segID][segPointID];
            uniIndex += numPoint;
            uniIndex %= m_cacheUnits.Length;
            segID = m_cacheUnits[uniIndex].m_segmentID;
            segPointID = m_cacheUnits[uniIndex].m_segPointID;
        }

        /// <summary>
        /// 获取相对于给定分割点之前numPoint及以内的路点
        /// </summary>
        public void GetBackSegPoint(ref int segID, ref int segPointID, int numPoint)
        {
            int uniIndex = m_unitIndexTable[segID][segPointID];

            // 尚不清楚负数和取余如何操作，先这样保险吧
            uniIndex -= numPoint;
            // Adding the length keeps the index non-negative for numPoint up to the cache length.
            // Example: with 100 points, index 2 and numPoint 5 give (-3 + 100) % 100 = 97.
            uniIndex = (uniIndex + m_cacheUnits.Length) % m_cacheUnits.Length;

            segID = m_cacheUnits[uniIndex].m_segmentID;
            segPointID = m_cacheUnits[uniIndex].m_segPointID;
        }

        /// <summary>
        /// Dispatches on the sign so both helpers receive a non-negative count.
        /// </summary>
        public void GetOffsetSegPoint(ref int segID, ref int segPointID, int numPoint)
        {
            if(numPoint >= 0)
            {
                GetFrontSegPoint(ref segID, ref segPointID, numPoint);
            } else
            {
                GetBackSegPoint(ref segID, ref segPointID, -numPoint);
            }
        }
        #endregion

        #region 往前获取更前面的路段点(精确到距离)

        /// <summary>
        /// 获取相对于指定路点的指定距离上的路段点
        /// 实现原理：1.先指数扩张搜索大间隔；2.再二分搜索小间隔
        /// </summary>
        /// <param name="distanceCross">差距的距离</param>
        /// <returns>返回找到的点与给出的点在路径上的点数差值</returns>
        public int GetFrontSegPoint(ref int segID, ref int segPointID, float distanceCross)
        {
            // Gallops forward. Each step that stays short of distanceCross moves to its target
            // point and doubles the step. An overshoot with a step above 1 retries from the same
            // point with step 1, and an overshoot with step 1 stops. The result is the last point
            // whose accumulated distance is below distanceCross, or the start point if the first
            // neighbour already reaches it. Example with points 1 m apart and distanceCross 3.5:
            // steps reach 1 and 3, the jump to 7 overshoots, the retry to 4 overshoots, so it
            // returns the point 3 ahead with crossCnt 3.
            int uniIndex = m_unitIndexTable[segID][segPointID];
            int powInd = 1;
            // 获取的点相对于输入的点之间的点数差值
            int crossCnt = 0;
            // 两点之间的距离
            float cross_length = 0.0f;

            while(true)
            {
                float globalDis = m_cacheUnits[uniIndex].m_globalDistance;
                int toPointIndex = (uniIndex + powInd)%m_cacheUnits.Length;
                float nextGlobalDis = m_cacheUnits[toPointIndex].m_globalDistance;

                float record_cross_length;
                // A smaller next global distance means the step wrapped past the end, so the
                // remaining length up to the end is added.
                if (nextGlobalDis >= globalDis)
                {
                    record_cross_length = cross_length + nextGlobalDis - globalDis;
                }
                else
                {
                    record_cross_length = cross_length + m_pathLen - globalDis + nextGlobalDis;
                }

                if (record_cross_length >= distanceCross)
                {
                    if (powInd == 1)
                    {
                        break;
                    }
                    else
                    {
                        powInd = 1;
                    }
                }
                else
                {
                    crossCnt += powInd;
                    cross_length = record_cross_length;
                    uniIndex = toPointIndex;
                    powInd *= 2;
                }
            }
            segID = m_cacheUnits[uniIndex].m_segmentID;
            segPointID = m_cacheUnits[uniIndex].m_segPointID;
            return crossCnt;
        }
        #endregion 往前获取更前面的路段点(精确到距离)

        #region 根据所给出的点(路段和相对路段的段内位置)，返回该点在路径上的全局距离，单位米
        public float getDistance(int segID, int segPointID)
        {
            int uniIndex = m_unitIndexTable[segID][segPointID];
            return m_cacheUnits[uniIndex].m_globalDistance;
        }

        /// <summary>
        /// Forward distance from begin to end along the loop; when end lies before begin, the way
        /// round through the path's end is taken. Example: m_pathLen 100, begin 80 and end 10 give
        /// 30.
        /// </summary>
        public float getDistance(int beginSegID, int beginSegPointID, int endSegID, int endSegPointID)
        {
            float beginDis = getDistance(beginSegID, beginSegPointID);
            float endDis = getDistance(endSegID, endSegPointID);
            if(endDis >= beginDis)
            {
                return endDis - beginDis;
            }
            return endDis + m_pathLen - beginDis;
        }
        #endregion

        #region 根据TF返回全局距离
        /// <summary>
        /// Walks TF × m_pathLen forward from the first cached point. The result snaps to the last
        /// cached point short of that distance, or to the first point if none is. A TF above 1
        /// wraps and returns the wrapped point's distance, which buildCGVlumeInfor relies on.
        /// </summary>
        public float getDistance(float TF)
        {
            float disFromHead = m_pathLen * TF;
            int segID = 0;
            int segPointID = 0;
            GetFrontSegPoint(ref segID, ref segPointID, disFromHead);
            int index = m_unitIndexTable[segID][segPointID];
            return m_cacheUnits[index].m_globalDistance;
        }
        #endregion 根据TF值获取路径全局距离

        #region 获取指定点在路径上的全局距离百分比
        /// <summary>
        /// Snaps the distance to a cached point as getDistance(float) does and divides that point's
        /// global distance by m_pathLen, so the result is a point-aligned fraction.
        /// </summary>
        public float getTF(float distance)
        {
            int segID = 0;
            int segPointID = 0;
            GetFrontSegPoint(ref segID, ref segPointID, distance);
            int index = m_unitIndexTable[segID][segPointID];
            return m_cacheUnits[index].m_globalDistance / m_pathLen;
        }
        public float getTF(Vector3 relPosition)
        {
            int atPathSegmentID = -1;
            int atPathSegPointID = -1;
            int direction = 0;
            // Drops z, then runs a full scan because both IDs start at -1; the returned direction
            // is not used.
            relPosition.z = 0; // 投影到XY平面
            Vector3 atPathPos = new Vector3();
            GetNearestPointTF(relPosition, ref atPathSegmentID, ref atPathSegPointID, ref atPathPos, ref direction);
            int index = m_unitIndexTable[atPathSegmentID][atPathSegPointID];
            return m_cacheUnits[index].m_globalDistance / m_pathLen;
        }
        #endregion 根据TF返回路径上距离指定位置的TF值

        #region 获取给定位置最近的已登记路点以及所在段
        /// <summary>
        /// 获取给定位置最近的已登记路点以及所在段
        /// </summary>
        /// <param name="position"></param>
        /// <param name="atPathSegmentID">输入为-1表示全图搜索，如果给定段落则表示搜索给定段落；输出为所在段</param>
        /// <param name="atPathSegPointID">输入为-1表示全图搜索，如果给定索引则表示搜索相对给定索引的路段，输出为路点所在的段内索引</param>
        /// <param name="atPathPos"></param>
        /// <param name="direction">[in-out]搜索方向，1表示朝segPoint的前方进行搜索，-1表示朝segPoint的后方进行查找。输出方向为正确方向，正向返回1，反向返回-1</param>
        public void GetNearestPointTF(Vector3 position, ref int atPathSegmentID, ref int atPathSegPointID, ref Vector3 atPathPos, ref int direction)
        {
            CurvySplineSegment atPathSegment = null;
            if (atPathSegmentID >= 0 && atPathSegmentID < m_SegCount)
            {
                atPathSegment = mSegments[atPathSegmentID];
            }
            CurvySplineSegment nearestSegment = atPathSegment;
            // 对于强制搜索，是否需要搜索与当前段相邻的路段呢？其实给定错误的段也是一种容错机制
            // 如果最新搜索的结果被認為是正確的，並且和給定段之間的段落數大於某個數，這裡搜索起來將會突破速度，
            // 但是，給定的路段可能是錯誤的路段，因此尚需要進一步分析
            int actualDirection = 0;

            // A negative segment ID selects a full scan. Any other value, even one past the last
            // segment, takes the local search, which starts from cache index 0 when the given IDs
            // do not name a cached point.
            if (atPathSegmentID < 0)
            {
                // --------------第1步：x，y，z全局搜索最近的路段
                Vector3 testPos;
                int testSegPoint = atPathSegPointID;
                float nearestDist = float.MaxValue;

                int totalSegCount = m_SegCount;
                int nearestIndex = 0;
                for (int i = 0; i < totalSegCount; ++i)
                {
                    var seg = mSegments[i];
                    seg.GetNearestPointF_Andrew(position, out nearestIndex);
                    testPos = seg.Approximation[nearestIndex];
                    float tmpXYZDist = (testPos - position).sqrMagnitude;
                    // Using <= lets a later segment win a tie in squared distance.
                    if (tmpXYZDist <= nearestDist)
                    {
                        nearestDist = tmpXYZDist;
                        nearestSegment = seg;
                        testSegPoint = nearestIndex;
                    }
                }

                actualDirection = 1;        // 强制搜索时，最新搜索的方向被認為是正確的
                // Keeps the index inside the chosen segment's approximation.
                testSegPoint = Mathf.Clamp(testSegPoint, 0, nearestSegment.Approximation.Length - 1);

                // --------------第3步：输出
                atPathSegPointID = testSegPoint;
                atPathSegmentID = nearestSegment.SegmentIndex;
                atPathPos = nearestSegment.Approximation[atPathSegPointID];
            }
            else
            {
                int segPoint = 0;

                if (atPathSegmentID < m_unitIndexTable.Length
                    && atPathSegPointID >= 0
                    && atPathSegPointID < m_unitIndexTable[atPathSegmentID].Length)
                {
                    segPoint = m_unitIndexTable[atPathSegmentID][atPathSegPointID];
                }


                // --------------第1步：往segPoint的前方或者后方进行搜索
                int testSegPoint = segPoint;
                Vector3 testPos;
                Vector3 diff;
                direction = direction >= 0 ? 1 : -1; // 这一步保证搜索方向只有两种情况，+1或者-1
                int direction_in_while = direction;
                int pointCount = m_cacheUnits.Length;

                int indexCross = 0; // 搜索期间经过的点数
                // Gallops along the ring. The point at the current step is a hit while the
                // position still lies ahead of it, meaning the dot product of the road step
                // leaving that point with the vector to the position is not negative. Hits add the
                // step to indexCross and double it. A miss with a doubled step returns to the last
                // hit and retries with the base step, and a miss with the base step ends the
                // search. Example forward from index 10 with hits at 11 and 13 and a miss at 17:
                // the retry tests 14, a miss there leaves indexCross 3, and the result is index
                // 13.
                while (true)
                {
                    testSegPoint = (testSegPoint + direction_in_while + pointCount) % pointCount;

                    testPos = m_cacheUnits[testSegPoint].m_position;
                    diff.x = position.x - testPos.x;
                    diff.y = position.y - testPos.y;
                    diff.z = position.z - testPos.z;   // 必須3D搜索

                    Vector3 crossByRoad;
                    if (direction > 0)
                    {
                        crossByRoad = m_cacheUnits[testSegPoint].m_toNext;
                    }
                    else
                    {
                        // Going backward, the road step from the test point is the negated step
                        // stored on its predecessor.
                        crossByRoad = -m_cacheUnits[(testSegPoint - 1 + pointCount) % pointCount].m_toNext;
                    }
                    if (Vector3.Dot(crossByRoad, diff) < 0)
                    {
                        // 继续查找更密集的点
                        if (direction_in_while == direction)
                        {
                            break;
                        }
                        else
                        {
                            testSegPoint = (segPoint + indexCross + pointCount) % pointCount;
                            direction_in_while = direction;
                        }
                    }
                    else
                    {
                        indexCross += direction_in_while;
                        direction_in_while *= 2;
                        actualDirection = direction;
                    }
                }

                segPoint = (segPoint + indexCross + pointCount) % pointCount;

                // --------------第3步：输出
                atPathSegmentID = m_cacheUnits[segPoint].m_segmentID;
                atPathSegPointID = m_cacheUnits[segPoint].m_segPointID;
                atPathPos = m_cacheUnits[segPoint].m_position;
            }


            // The full scan always reports 1. The local search reports its direction only after at
            // least one hit; otherwise direction keeps the normalised ±1 input.
            if(actualDirection != 0)
            {
                direction = actualDirection;
            }
        }
        #endregion 获取给定位置最近的已登记路点以及所在段

        
        /// <summary>
        /// Signed shortest distance from localDis to targetDis around the loop: positive ahead,
        /// negative behind, taking the wrap when the direct gap exceeds half the path. Example with
        /// m_pathLen 100: from 90 to 10 gives 20, from 10 to 90 gives -20, and from 30 to 60 gives
        /// 30.
        /// </summary>
        public float getDis2Target(float localDis, float targetDis)
        {
            float dis;
            if (targetDis > localDis)
            {
                if (targetDis - localDis > m_pathLenHalf)
                {
                    dis = (targetDis - (localDis + m_pathLen));
                }
                else
                {
                    dis = (targetDis - localDis);
                }
            }
            else
            {
                if (localDis - targetDis > m_pathLenHalf)
                {
                    dis = (targetDis + m_pathLen - localDis);
                }
                else
                {
                    dis = (targetDis - localDis);
                }
            }
            return dis;
        }

        /// <summary>
        /// 返回路面相对于世界坐标的空间大小
        /// </summary>
        public Vector3 getSpatialSize()
        {
            // Bounding box of the segments' position values only; the curve between them is not
            // sampled, so bulges beyond those points are not counted.
            Vector3 minV = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 maxV = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < m_SegCount; ++i)
            {
                var seg = mSegments[i];
                Vector3 pos = seg.position;
                if (pos.x < minV.x) minV.x = pos.x;
                if (pos.x > maxV.x) maxV.x = pos.x;
                if (pos.y < minV.y) minV.y = pos.y;
                if (pos.y > maxV.y) maxV.y = pos.y;
                if (pos.z < minV.z) minV.z = pos.z;
                if (pos.z > maxV.z) maxV.z = pos.z;
            }

            Vector3 size = new Vector3(maxV.x - minV.x, maxV.y - minV.y, maxV.z - minV.z);
            return size;
        }

        #region 体积对象

        /// <summary>
        /// 获取指定距离对应的体积单元，如果无可用则返回NULL
        /// </summary>
        public CYBEVIK_VolumeUnit getVolume(float distance, CYBEVIK_VolumeUnit fromVolumeUnit)
        {
            if (m_volumeUnits == null || m_volumeUnits.Length == 0)
            {
                return null;
            }
            // 转化到路径上
            distance = Mathf.Repeat(distance, m_pathLen);

            // The wrapped part of a span crossing the end belongs to that span, the last by start.
            CYBEVIK_VolumeUnit last = m_volumeUnits[m_volumeUnits.Length - 1];
            // Example: with m_pathLen 100 and a last span from 90 to 110, distances below 10
            // belong to that span.
            if (distance < last.m_toDis - m_pathLen)
            {
                return last;
            }
            int from = 0;
            // The hint is used only when the distance is not before its start, since the scan can
            // only move forward through the sorted array.
            if (fromVolumeUnit != null && distance >= fromVolumeUnit.m_fromDis)
            {
                from = fromVolumeUnit.m_ID;
            }
            for (int i = from; i < m_volumeUnits.Length; ++i)
            {
                var vol = m_volumeUnits[i];
                // Returns the first span in start order whose end reaches the distance. A distance
                // in a gap between spans gets the next span, and one past every end falls back to
                // the last.
                if (vol.m_toDis >= distance)
                {
                    return vol;
                }
            }
            return m_volumeUnits[m_volumeUnits.Length - 1];
        }

        /// <summary>
        /// 在给定的距离下，基于给定的体积，内插值获得距离自由点位置、方向和上方向
        /// </summary>
        public void InterpolateVolume(float distance, float crossF, ref CYBEVIK_VolumeUnit volumeUnit, out Vector3 pos, out Vector3 forward, out Vector3 up)
        {
            volumeUnit = getVolume(distance, volumeUnit);
            // Fraction along the chosen volume, 0 at its start and 1 at its end; on the wrapped
            // part of a span crossing the end the distance counts on past the full length.
            float disOnPath = Mathf.Repeat(distance, m_pathLen);
            if (disOnPath < volumeUnit.m_toDis - m_pathLen) disOnPath += m_pathLen;
            // Example: for a span from 90 to 110, distance 5 becomes 105, giving a fraction of
            // (105 - 90) / 20 = 0.75.
            float floatIndex = (disOnPath - volumeUnit.m_fromDis) / volumeUnit.m_lenDis;
            InterpolateVolume(volumeUnit.m_volume, floatIndex, crossF, out pos, out forward, out up);
        }
        /// <summary>
        /// Finds the quad of volume vertices around the path and cross fractions and interpolates
        /// on one of its two triangles. Vertices are read as rows of crossN, one row per path
        /// sample. a is the current row and cross sample, b the next cross sample, c the same cross
        /// sample in the next row, and d the diagonal.
        /// </summary>
        public void InterpolateVolume(CGVolume volume, float pathF, float crossF, out Vector3 pos, out Vector3 dir, out Vector3 up)
        {
            float pos01, cross01;
            int crossN = volume.CrossF.Length;
            int begin = volume.GetFIndex(pathF, out pos01) * crossN;
            int toffset = volume.GetCrossFIndex(crossF, out cross01);
            int i0 = begin + toffset;
            Vector3 direction, direction0;
            Vector3 a = volume.Vertex[i0];
            Vector3 b = volume.Vertex[i0 + 1];
            Vector3 c = volume.Vertex[i0 + crossN];
            // pos01 + cross01 > 1 selects the far triangle, interpolated from c and d; at pos01 =
            // cross01 = 1 the formula gives d. On the near triangle the corners (0,0), (0,1) and
            // (1,0) give a, b and c.
            if (pos01 + cross01 > 1)
            {
                Vector3 d = volume.Vertex[i0 + crossN + 1];
                direction = d - c;
                direction0 = d - b;
                pos = c - direction0 * (1 - pos01) + direction * cross01;
            }
            else
            {
                direction = b - a;
                direction0 = c - a;
                pos = a + direction0 * pos01 + direction * cross01;
            }
            // dir follows the path edge, and up is the cross product of the path edge with the
            // cross-section edge, in that order; both are normalised.
            dir = direction0.normalized;
            up = Vector3.Cross(direction0, direction).normalized;
        }
        #endregion

        public CYBEVIK_CurvyCacheUnit getUnit(int segID, int segPID)
        {
            int uniIndex = m_unitIndexTable[segID][segPID];
            return m_cacheUnits[uniIndex];
        }

        /// <summary>
        /// Returns the resolved config, so after init the trend is never SameAsPre and the roll is
        /// never negative.
        /// </summary>
        public CYBEVIK_PathConfigData getPathConfig(int segID)
        {
            return mPathConfig[segID];
        }
    }
    #region 曲率路径配置
    /// <summary>
    /// Per-segment component that buildConfigData looks up on each spline segment; segments without
    /// it use defaults.
    /// </summary>
    public class CYBEVIK_PathConfig : MonoBehaviour
    {
        [SerializeField][Tooltip("配置数据")]
        public CYBEVIK_PathConfigData m_configData;
    }

    /// <summary>
    /// 路径趋势描述
    /// </summary>
    public enum PathTrend
    {
        // 与前一节点相同
        SameAsPre,
        // 上坡
        Slope,
        // 下坡
        Decline,
        // 左弯
        LeftTurn,
        // 右弯
        RightTurn,
        // 横看直路时的坡弯
        StraightSlope,
        // 横看直路时的坡道直径
        StraightDecline,
        // 直路
        Straight,
    };
    /// <summary>
    /// 重力方向
    /// </summary>
    public enum GravityDir
    {
        // 沿路面向下
        PathDown,
        // 实际物理
        Realastic
    };

    /// <summary>
    /// Enum fields default to their first members, so an unset trend is SameAsPre and an unset
    /// gravity direction is PathDown.
    /// </summary>
    [Serializable]
    public class CYBEVIK_PathConfigData
    {
        [SerializeField][Tooltip("重力方向定义方法，分别对应跟随路面、实际物理、自定义"), Header("重力配置")]
        public GravityDir m_gravityDir;
        [SerializeField][Tooltip("当车体着落某个表面时，额外增加的向下车身正前方施加的推动力大小。")]
        public float m_extForce_forward = 0;
        [SerializeField][Tooltip("路径趋势，不配置则默认为与前一节点相同")]
        public PathTrend m_pathTrend;

        [Tooltip("是否是长直道")]
        [SerializeField]
        public bool m_longStraight;

        [SerializeField][Tooltip("重力大小")]
        public float m_gravitySize = CYBEVIK_Physics.GravitySize;
        [SerializeField][Tooltip("当车体着落某个表面时，额外增加的向下车身正下方施加的稳定力大小。")]
        public float m_extForce_down = 3;

        [Tooltip("允许赛车在道路边缘离开最大距离，超出将重置赛车")]
        [SerializeField, Range(0, 300), Header("其它参数")]
        public float m_driveSpace_BeyondRoad = 10;
        [Tooltip("AI行经此处时，前观距离将临时改变成当前值。-1表示不改变。")]
        [SerializeField, Range(-1, 1000)]
        public int m_aiLookAhead = -1;

        /// <summary>
        /// buildConfigData treats any negative value as inherit, not only -1.
        /// </summary>
        [Tooltip("当前段落相机的桶滚角度，不配置则默认为与前一节点相同")]
        [SerializeField]
        public float m_cameraRollDegree = -1;

        /// <summary>
        /// PathDown returns the given path-down vector; Realastic replaces it with the fixed down
        /// vector from CYBEVIK_TransformUtil.
        /// </summary>
        public Vector3 getGravity(Vector3 pathDown, Vector3 pathForward)
        {
            Vector3 gravity = pathDown;
            switch (m_gravityDir)
            {
                case GravityDir.PathDown:
                    break;
                case GravityDir.Realastic:
                    gravity = CYBEVIK.Math.CYBEVIK_TransformUtil.Vector3_down;
                    break;
            }
            return gravity;
        }
    }
    #endregion
}
