/*
 * Draws several trails into one mesh. initLines gives each target a fixed region of
 * m_regionCapacity sections in shared vertex, UV and triangle arrays. Each LateUpdate advances
 * every line by real delta time. A line appends a vertical pair of vertices when its target moves
 * past m_minDistance, and joins that pair to the previous one with two triangles. It clears its
 * region when its lifetime runs out or the region fills. When any line changes, or stopTrail was
 * called, the whole arrays are uploaded to the mesh again. Targets are plain position holders that
 * outside code updates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using CYBEVIK.App;
using CYBEVIK.Struct.Base;

namespace CYBEVIK.Effects
{

    /// <summary>
    /// 轨迹产生缓存，本身不依赖跟踪目标的类型。外部程序通过强制让本类实例跟踪其它对象以获取其依赖的数据
    /// </summary>
    public class CYBEVIK_TrailBuffer:CYBEVIK_BehaviourBase
    {
        [SerializeField, Tooltip("显示高度")]
        public float m_height = 2.0f;
        [SerializeField, Tooltip("持续显示时长")]
        public float m_stayTime = 2.0f;
        [SerializeField, Tooltip("最小生成距离")]
        public float m_minDistance = 0.1f;
        [SerializeField, Tooltip("数据区域容量大小，最多可以显示多少个片段")]
        public int m_regionCapacity = 100;

        [NonSerialized, Tooltip("轨迹线数组")]
        protected CYBEVIK_TrailLine[] m_lines;
        [NonSerialized, Tooltip("从跟踪目标到轨迹线的映射表")]
        protected Dictionary<CYBEVIK_TrailTarget, CYBEVIK_TrailLine> m_targetTable = new Dictionary<CYBEVIK_TrailTarget, CYBEVIK_TrailLine>();
        [NonSerialized, Tooltip("最小生成距离的平方")]
        public float m_minDistanceSqr;

        //获取对象引用
        [NonSerialized, Tooltip("目标网格")]
        private Mesh m_mesh;

        //内部数据
        [NonSerialized, Tooltip("所有顶点数组")]
        public Vector3[] m_vertices;
        [NonSerialized, Tooltip("所有UV数组")]
        public Vector2[] m_uvs;
        [NonSerialized, Tooltip("所有三角形(顶点ID)数组")]
        public int[] m_triangles;
        [NonSerialized, Tooltip("网格是否需要刷新")]
        private bool m_meshDirty;


        /// <summary>
        /// Advances the base coroutine by only its first step before setting up this class.
        /// </summary>
        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();
            m_transform = base.transform;
            // MeshFilter.mesh gives this renderer its own mesh instance, so other objects that
            // share the asset are not affected.
            m_mesh = GetComponent<MeshFilter>().mesh;
            // Squared once here, so it can be compared with sqrMagnitude; later changes to
            // m_minDistance are not picked up.
            m_minDistanceSqr = m_minDistance * m_minDistance;
            yield return null;
        }

        protected override void OnUpdate()
        {
        }

        /// <summary>
        /// 初始化轨迹线,targets中不可以有重复元素
        /// </summary>
        /// <param name="targets">传入的跟踪目标数组</param>
        public void initLines(CYBEVIK_TrailTarget[] targets)
        {
            if (targets == null)
                return;
            //转移引用
            m_lines = new CYBEVIK_TrailLine[targets.Length];

            //约定并分配数据顶点内存
            int count=m_regionCapacity * m_lines.Length;
            // Example: a capacity of 100 with 3 targets gives a count of 300, which means 600
            // vertices, 600 UVs and 1800 triangle indices.
            m_vertices = new Vector3[count * 2];
            m_uvs = new Vector2[count * 2];
            m_triangles = new int[count * 6];

            // Dictionary.Add throws on a duplicate key, which is why targets must not repeat.
            m_targetTable.Clear();
            for (int i = 0; i < m_lines.Length; i++)
            {
                m_lines[i] = new CYBEVIK_TrailLine();
                // A null target still gets a line object, but without init; its doUpdate returns
                // false because it is never started.
                if (targets[i] != null)
                {
                    m_lines[i].init(this, targets[i], i);
                    m_targetTable.Add(targets[i], m_lines[i]);
                }
            }
        }
        public void startTrail(CYBEVIK_TrailTarget target)
        {
            CYBEVIK_TrailLine line = null;
            // A target that is not in the table is ignored.
            m_targetTable.TryGetValue(target, out line);
            if (line != null)
            {
                // A trail that is already running is not restarted.
                line.startTrail();
            }
        }
        public void stopTrail(CYBEVIK_TrailTarget target)
        {
            CYBEVIK_TrailLine line = null;
            m_targetTable.TryGetValue(target, out line);
            if (line != null)
            {
                line.stopTrail();
                // stopTrail clears triangles without doUpdate reporting a change, so this flag
                // forces the mesh upload.
                m_meshDirty = true;
            }
        }
        void LateUpdate()
        {
            // Waits until the base class reports that initialisation is done.
            if (!IsAllInited)
                return;
            if (m_lines != null)
            {
                bool flag = false;
                float passedTime = CYBEVIK_App.realDeltaTime;
                for (int i = 0; i < m_lines.Length; i++)
                {
                    // Every line is updated even after one reports a change, so that all lifetimes
                    // keep counting down.
                    if (m_lines[i].doUpdate(passedTime))
                        flag = true;
                }
                //三角形已经变更，需要刷新
                //指定目标的轨迹有变化,需要刷新
                if (flag || m_meshDirty)
                {
                    m_meshDirty = false;
                    // Clearing first replaces the old triangle set before the new arrays are
                    // assigned.
                    m_mesh.Clear();
                    m_mesh.vertices = m_vertices;
                    m_mesh.uv = m_uvs;
                    m_mesh.triangles = m_triangles;
                }
            }
        }
    }
    /// <summary>
    /// 轨迹线跟踪目标
    /// </summary>
    public class CYBEVIK_TrailTarget
    {
        public Vector3 m_position;
        public Vector3 m_upDir;
    }
    /// <summary>
    /// 轨迹线类
    /// </summary>
    public class CYBEVIK_TrailLine
    {
        [NonSerialized, Tooltip("跟踪目标")]
        public CYBEVIK_TrailTarget m_target;
        /// <summary>
        /// Index of this line's region in the shared arrays, equal to its position in m_lines.
        /// </summary>
        [NonSerialized, Tooltip("数据区域全局ID")]
        public int m_regionID;
        /// <summary>
        /// Number of vertex pairs written since the last stop.
        /// </summary>
        [NonSerialized, Tooltip("有效片段数据长度")]
        public int m_sectionLength;
        
        [NonSerialized, Tooltip("当前到达的片段的顶点数据ID")]
        private int m_vertexDataID;
        [NonSerialized, Tooltip("当前到达的片段的三角形数据ID")]
        private int m_triangleDataID;

        [NonSerialized, Tooltip("是否已经开始产生轨迹")]
        private bool m_started;

        [NonSerialized, Tooltip("目标上次移动的顶点位置")]
        private Vector3 m_prePosition;
        /// <summary>
        /// Remaining lifetime in seconds, counted down from m_stayTime.
        /// </summary>
        [NonSerialized, Tooltip("产生时间点")]
        private float m_time = -1;

        private CYBEVIK_TrailBuffer m_trailBuffer;


        public void init(CYBEVIK_TrailBuffer trailBuffer, CYBEVIK_TrailTarget target, int regionID)
        {
            m_trailBuffer = trailBuffer;
            m_target = target;
            m_regionID = regionID;
        }
        public void startTrail(bool restart)
        {
            // Without restart, a trail that is already running keeps going.
            if (m_started && !restart)
                return;
            // Resets the write cursors to the start of the region and wipes its triangles before
            // tracking begins.
            stopTrail();
            // The countdown is not refreshed as new sections are added, so the whole trail
            // vanishes m_stayTime after it started.
            m_time = m_trailBuffer.m_stayTime;
            m_prePosition = m_target.m_position;
            m_started = true;
        }
        public void startTrail()
        {
            startTrail(false);
        }
        /// <summary>
        /// 中断对目标的跟踪，并清除本分配区的三角形数据
        /// </summary>
        public void stopTrail()
        {
            //指向当前分配区的起点
            int[] tris = m_trailBuffer.m_triangles;
            // Example: region 2 with a capacity of 100 starts at vertex 400 and triangle index
            // 1200, and 600 indices are cleared; the zeroed entries make degenerate triangles that
            // draw nothing.
            m_vertexDataID = m_regionID * m_trailBuffer.m_regionCapacity * 2;
            m_triangleDataID = m_regionID * m_trailBuffer.m_regionCapacity * 6;
            Array.Clear(tris, m_triangleDataID, m_trailBuffer.m_regionCapacity * 6);
            m_started = false;
            m_sectionLength = 0;
        }
        /// <summary>
        /// 更新轨迹
        /// </summary>
        /// <param name="passedTime">传入和上次调用本函数之间间隔的时间</param>
        /// <returns>数据是否有更新</returns>
        public bool doUpdate(float passedTime)
        {
            if (m_started)
            {
                // Once the time reaches zero, the region is cleared and the change is reported.
                m_time -= passedTime;
                if (m_time <= 0)
                {
                    stopTrail();
                    return true;
                }
            }
            // A full region stops the trail and erases it rather than overwriting older sections.
            if (m_started && m_sectionLength >= m_trailBuffer.m_regionCapacity)
            {
                stopTrail();
                return true;
            }
            //当前在生长期
            if (m_started)
            {
                //第一次生成，或者距离理想值达到最小距离则生成新的片段
                if (m_sectionLength == 0 ||
                    (m_prePosition - m_target.m_position).sqrMagnitude > m_trailBuffer.m_minDistanceSqr)
                {
                    //顶点数据
                    Vector3 position = m_target.m_position;

                    // The bottom vertex sits at the target with UV (0,0); the top one is raised by
                    // m_height along world up with UV (1,1).
                    m_trailBuffer.m_vertices[m_vertexDataID] = position;
                    m_trailBuffer.m_uvs[m_vertexDataID].x = 0;
                    m_trailBuffer.m_uvs[m_vertexDataID].y = 0;
                    m_vertexDataID++;
                    m_trailBuffer.m_vertices[m_vertexDataID] = position + Vector3.up * m_trailBuffer.m_height;
                    m_trailBuffer.m_uvs[m_vertexDataID].x = 1;
                    m_trailBuffer.m_uvs[m_vertexDataID].y = 1;
                    m_vertexDataID++;
                    m_sectionLength++;

                    //三角形数据
                    if (m_sectionLength >= 2)
                    {
                        int[] tris = m_trailBuffer.m_triangles;

                        // Example: after the second pair, the cursor is at base+4 and posId is
                        // base, giving triangles (b,b+1,b+2) and (b+2,b+1,b+3).
                        int posId = m_vertexDataID - 4;
                        tris[m_triangleDataID] = posId;
                        tris[m_triangleDataID + 1] = posId + 1;
                        tris[m_triangleDataID + 2] = posId + 2;
                        tris[m_triangleDataID + 3] = posId + 2;
                        tris[m_triangleDataID + 4] = posId + 1;
                        tris[m_triangleDataID + 5] = posId + 3;
                        m_triangleDataID += 6;
                    }
                    // Distance is measured from the last emitted point, so slow movement still
                    // adds a section once it adds up past the minimum.
                    m_prePosition = position;
                    return true;
                }
            }
            // Returns false when stopped or when the target has not moved far enough.
            return false;
        }
    }
}
