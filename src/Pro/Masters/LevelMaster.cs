/*
 * Loads one racing level at a time from an ordered list of level names and answers queries about
 * the loaded track. Configs for every listed level are read once into a table keyed by map name
 * and indexed by config ID, and GetLevelConfigs and CurrentLevelConfig resolve a level ID through
 * that table. The loadLevel coroutine instantiates the path, config and scenery objects, combines
 * the static scenery, waits on splines and navigation paths, collects drivable colliders and
 * builds the spline helpers, and only then sets the racing state to LevelLoaded. Path, collider
 * and finish-line queries read what loadLevel built; unload destroys it and sets the state back to
 * NotReady.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using FluffyUnderware.Curvy;
using CYBEVIK.Asset;
using CYBEVIK.Struct.Base;
using CYBEVIK.Util;
using CYBEVIK.Util.Curcy;
using PathTrend = CYBEVIK.Util.PathTrend;
using CYBEVIK.Util.Debuger;
using CYBEVIK.App;
using Pro.Level;
using Pro.Prop;
using Pro.UI;
using UnityEngine;

namespace Pro.Masters
{
    public class LevelMaster : CYBEVIK_Behaviour, CYBEVIK_AssetListener
    {
        /// <summary>
        /// Cached instance; Inst fills it lazily when it is still null.
        /// </summary>
        public static LevelMaster M_Inst;

        [System.NonSerialized]
        [Tooltip("教学进度ID")]
        public static int M_TurorialProcess = 0;

        /// <summary>
        /// Index into m_AllLevelNames that loadLevel and CurrentLevelConfig resolve; it stays -1
        /// until a caller or OnInitSelf assigns it.
        /// </summary>
        [Range(0, 100)]
        [Tooltip("当前关卡ID")]
        [SerializeField]
        public static int M_CurrentLevelID = -1;

        [Range(0, 100)]
        [Tooltip("调试关卡ID")]
        [SerializeField]
        public int m_debugLevelID = 0;

        /// <summary>
        /// Position in this array is the level ID, and each entry supplies the map name and config
        /// ID that GetLevelConfigs looks up.
        /// </summary>
        [Tooltip("按顺序的所有关卡名称")]
        [SerializeField]
        protected LevelName[] m_AllLevelNames;

        /// <summary>
        /// Map name to a list whose index is expected to equal the config ID, so a map with IDs 0
        /// and 1 holds [config0, config1]; built once by collectLevels and kept across unload.
        /// </summary>
        [Tooltip("所有关卡加载设置")]
        [System.NonSerialized]
        protected Dictionary<string, List<LevelConfig>> m_AllLevelsTable = null;

        /// <summary>
        /// Configs in level-ID order, parallel to m_AllLevelNames; an entry is null where its
        /// lookup failed.
        /// </summary>
        [Tooltip("所有关卡加载设置")]
        [System.NonSerialized]
        protected LevelConfig[] m_AllLevelsList = null;

        [System.NonSerialized]
        [Tooltip("当前关卡路径节点")]
        public Transform m_level_path = null;

        [System.NonSerialized]
        [Tooltip("当前关卡配置节点")]
        public Transform m_level_config = null;

        [System.NonSerialized]
        [Tooltip("当前关卡景物节点")]
        public Transform m_level_map = null;

        [System.NonSerialized]
        [Tooltip("当前关卡加载设置")]
        public LevelConfig m_currentLevelConfig = null;

        [System.NonSerialized]
        [Tooltip("主要道路")]
        public CurvySpline m_mainPath = null;

        [System.NonSerialized]
        [Tooltip("主要截面")]
        public CurvySpline m_mainCross = null;

        /// <summary>
        /// Filled by loadLevel with non-trigger colliders on drivable layers and emptied by unload;
        /// the stored value is the collider's own transform.
        /// </summary>
        [System.NonSerialized]
        [Tooltip("路面碰撞体节点表")]
        public Dictionary<Collider, Transform> m_roadColliders = new Dictionary<Collider, Transform>();

        [System.NonSerialized]
        [Tooltip("主要道路加速器")]
        public CYBEVIK_CurvyUtil CurvyPath = null;

        [System.NonSerialized]
        [Tooltip("主要截面加速器")]
        public CYBEVIK_CurvyUtil CurvyCross = null;

        /// <summary>
        /// Navigation paths found under the loaded path node; null before loadLevel and after
        /// unload.
        /// </summary>
        protected NaviPath[] m_allNaviPath = null;

        [System.NonSerialized]
        [Tooltip("当前关卡终点标记")]
        public Transform m_level_finishLine = null;

        /// <summary>
        /// Finds the component on the node path built from Def.STR_Masters and Def.STR_LevelsMaster
        /// when no instance is cached yet.
        /// </summary>
        public static LevelMaster Inst
        {
            get
            {
                if (null == M_Inst)
                {
                    M_Inst = CYBEVIK_NodeUtil.MatchComponent<LevelMaster>(Def.STR_Masters + "/" + Def.STR_LevelsMaster);
                }
                return M_Inst;
            }
        }

        /// <summary>
        /// Out-of-range IDs are clamped to the ends of the array: with 3 paths, id 7 gives index 2
        /// and id -1 gives index 0; returns null before a level is loaded.
        /// </summary>
        public NaviPath getNaviPath(int id)
        {
            if (null == m_allNaviPath) { return null; }

            return m_allNaviPath[Mathf.Clamp(id, 0, m_allNaviPath.Length - 1)];
        }

        /// <summary>
        /// Only the first step of the base coroutine runs here, synchronously; when no menu
        /// instance exists, the inspector debug level ID becomes the current level.
        /// </summary>
        protected override IEnumerator OnInitSelf()
        {
            base.OnInitSelf().MoveNext();

            if (null == Menu.M_Inst) { M_CurrentLevelID = m_debugLevelID; }

            yield return null;
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnFixedUpdate()
        {
        }

        public bool onProcess(int process, int total, string bundleName, string error)
        {
            return false;
        }

        public void onFinished(string error, int loadedNum, int newNum, int totalNum)
        {
        }

        public void onError(string error)
        {
        }

        /// <summary>
        /// Coroutine that builds the current level in a fixed order: road path first, then the
        /// config node, then scenery, so the road exists before anything can fall onto the ground.
        /// </summary>
        public IEnumerator loadLevel()
        {
            // 获取当前关卡的配置设置
            m_currentLevelConfig = GetLevelConfigs(M_CurrentLevelID);
            // Requires M_CurrentLevelID to resolve to a loaded config; GetLevelConfigs returns
            // null for an out-of-range ID or a missing map.
            string currentMapName = m_currentLevelConfig.m_mapName;

            int loopCount = CurrentLevelConfig.m_loopCount;
            UIPages.M_Inst.m_playingUI.m_loopCountNumber.setNumber(loopCount);

            // 获取当前关卡在AssetBundle中对应的名字
            string levelBundle = (Def.STR_Levels + "_" + currentMapName).ToLower();

            // 0. 立即载入何时显示，开始显示道路。
            string lvPath = Def.STR_Levels + "/" + currentMapName + "/" + Def.STR_LvPath;
            // Instantiated under this master's transform, so unload can destroy it as a unit.
            m_level_path = CYBEVIK_Resource.LoadGameObject(lvPath, m_transform).transform;

            m_level_path.gameObject.SetActive(true);

            // 1. 先加载并刷出路面，防止车直接掉落地面
            int configID = m_AllLevelNames[M_CurrentLevelID].m_configID;
            // The config ID comes from the same m_AllLevelNames entry that GetLevelConfigs used,
            // so the instantiated config prefab matches the table entry.
            string configPath = Def.STR_Levels + "/" + currentMapName + "/" + Def.STR_LvConfig + "_" + configID;

            m_level_config = CYBEVIK_Resource.LoadGameObject(configPath, m_transform).transform;

            m_level_config.gameObject.SetActive(true);
            // Reads LevelConfigEx from the live instance and replaces this map and config ID's
            // slot in the table; the table already exists because GetLevelConfigs ran
            // collectLevels above.
            loadLvConfig(m_level_config.gameObject, currentMapName, configID);

            // 2. 显示加载场景
            string sceneryPath = Def.STR_Levels + "/" + currentMapName + "/" + Def.STR_Map;
            m_level_map = CYBEVIK_Resource.LoadGameObject(sceneryPath, m_transform).transform;

            m_level_map.gameObject.SetActive(true);

            OptimizeNodesByCapability(m_level_map.gameObject);

            // 2.1 加载静态场景
            string str_map_static = sceneryPath + "_static";
            // Loaded without a parent; it is combined first and reparented under the map node
            // afterwards.
            GameObject level_map_static = CYBEVIK_Resource.LoadGameObject(str_map_static);

            // 更新材质贴图
            OptimizeNodesByCapability(level_map_static);

            CYBEVIK_CombineObjects combiner = level_map_static.AddComponent<CYBEVIK_CombineObjects>();
            combiner.m_autoCombine = false;

            // Optimize levels 0 and 1 let combined textures reach 2048, and level 2 or higher caps
            // them at 1024.
            if((int)CYBEVIK_App.Optimize_Level <= 1)
            {
                combiner.m_maxTextureSize = 2048;
            }
            else{
                combiner.m_maxTextureSize = 1024;
            }

            // Combine returns the object used from here on, and the combiner component is removed
            // after that so no combining logic stays on the scenery.
            level_map_static = combiner.Combine(null);

            if (combiner != null) { GameObject.DestroyImmediate(combiner); }

            level_map_static.transform.SetParent(m_level_map);

            // Once the static scenery has been combined, the asset bundles for that path are
            // released.
            CYBEVIK_AssetManager.Inst.destroyBundles(true, str_map_static);

            PhysicsMaster ph = PhysicsMaster.Inst;

            // Both the dynamic and the combined static scenery get physics materials from the
            // environment collider setup.
            CYBEVIK_ModelProcessor.SetPhysicMaterial(m_level_map.gameObject, ph.m_allEnvColliders, ph.m_tightCollider);
            CYBEVIK_ModelProcessor.SetPhysicMaterial(level_map_static.gameObject, ph.m_allEnvColliders, ph.m_tightCollider);

            // 3. 寻找各种路径
            m_mainPath = CYBEVIK_NodeUtil.MatchComponent<CurvySpline>(Def.Path_MainRoad, m_level_path);
            m_mainCross = CYBEVIK_NodeUtil.MatchComponent<CurvySpline>(Def.Path_MainCross, m_level_path);

            m_allNaviPath = m_level_path.GetComponentsInChildren<NaviPath>();
            
            CurvySpline[] allSplines = m_level_path.GetComponentsInChildren<CurvySpline>();
            // Yields one frame for each spline that is not yet initialized, and then the same for
            // each navigation path below.
            foreach (CurvySpline spline in allSplines)
            {
                if (!spline.IsInitialized) yield return null;
            }

            foreach (NaviPath path in m_allNaviPath)
            {
                if (!path.IsAllInited) yield return null;
            }

            // 4. 收集地面碰撞面
            Collider[] allColliders = m_level_path.GetComponentsInChildren<Collider>();
            // Only colliders on layers in the drivable mask that are not triggers end up in the
            // table, and each collider is added once, even though path, map and config are scanned
            // separately.
            foreach (Collider c in allColliders)
            {
                colloctRoadColliders(c);
            }

            colloctRoadColliders(m_level_map);
            colloctRoadColliders(m_level_config);

            // Looks up and caches the finish line under the new config node and keeps it hidden at
            // the start.
            showFinishLine(false);

            // 添加Lod动态优化组件
            addLod(CYBEVIK_NodeUtil.Find("barriers", m_level_config));
            addLod(CYBEVIK_NodeUtil.Find("golds", m_level_config));
            addLod(CYBEVIK_NodeUtil.Find("randomBoxes", m_level_config));

            addCombine(CYBEVIK_NodeUtil.Find("governors", m_level_config));

            // 5. 检测完毕，程序中其他需要地板路径的地方可以使用
            CurvyPath = new CYBEVIK_CurvyUtil();
            CurvyPath.init(m_mainPath);

            CurvyCross = new CYBEVIK_CurvyUtil();
            CurvyCross.init(m_mainCross);

            // Half of the cross-section's width, for example a width of 12 gives 6.
            PhysicsMaster.M_Inst.HalfRoadWidth = CurvyCross.getSpatialSize().x * 0.5f;

            LevelResult.Init();
            CYBEVIK_Resource.ClearCachedResources();

            // Set last so that systems waiting for LevelLoaded find paths, colliders and helpers
            // already in place.
            RacingMasters.SetState(RacingState.LevelLoaded);
        }

        /// <summary>
        /// 根据设备效能直接优化节点
        /// </summary>
        /// <param name="_gameObject">_game对象.</param>
        private void OptimizeNodesByCapability(GameObject _gameObject)
        {
            CYBEVIK_CapabilityFilter cf = _gameObject.GetComponent<CYBEVIK_CapabilityFilter>();

            if (cf != null) { cf.doOptimize(CYBEVIK_App.Optimize_Level); }
        }

        /// <summary>
        /// For every PropCollider below the node, the first MeshRenderer on it or its children gets
        /// a CYBEVIK_Lod with that renderer as its high-detail render and a 300 distance; props
        /// without any renderer are skipped, and a missing node is ignored.
        /// </summary>
        protected void addLod(Transform topGOTrans)
        {
            if (null == topGOTrans) { return; }

            PropCollider[] all = topGOTrans.GetComponentsInChildren<PropCollider>();

            foreach (PropCollider p in all)
            {
                MeshRenderer r = p.GetComponent<MeshRenderer>();
                if (null == r) { r = p.GetComponentInChildren<MeshRenderer>(); }
                if (null == r) { continue; }

                CYBEVIK_Lod l = r.gameObject.AddComponent<CYBEVIK_Lod>();

                l.addHighLevelRenders(new Renderer[] { r });
                l.m_faraway = 300;
            }
        }

        protected void addCombine(Transform topGOTrans)
        {
            if (null == topGOTrans) { return; }

            // Adds a combiner configured to leave colliders alone and not create a new object;
            // nothing here calls Combine.
            CYBEVIK_CombineObjects comb = topGOTrans.gameObject.AddComponent<CYBEVIK_CombineObjects>();
            comb.m_combineColliders = false;
            comb.m_combineToNewGO = false;
        }

        /// <summary>
        /// Dictionary lookup against colliders gathered by the latest loadLevel; always false after
        /// unload.
        /// </summary>
        public bool isRoadCollider(Collider collider)
        {
            if (m_roadColliders.ContainsKey(collider))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Passing false skips colliders on inactive objects; a null transform adds nothing.
        /// </summary>
        public void colloctRoadColliders(Transform _transform)
        {
            Transform t = _transform;

            if (null != t)
            {
                Collider[] cs = t.GetComponentsInChildren<Collider>(false);
                foreach (Collider c in cs)
                {
                    colloctRoadColliders(c);
                }
            }
        }

        /// <summary>
        /// The layer bit is tested against the drivable mask: a collider on layer 8 is kept only if
        /// bit 256 is set in m_canDriveMaskFlag.
        /// </summary>
        public void colloctRoadColliders(Collider c)
        {
            Transform t = c.transform;

            int layer = t.gameObject.layer;
            if((PhysicsMaster.M_Inst.m_canDriveMaskFlag & (1 << layer)) != 0)
            {
                if (!c.isTrigger && !m_roadColliders.ContainsKey(c))
                {
                    m_roadColliders.Add(c, t);
                }
            }
        }

        /// <summary>
        /// Runs its body once; a non-null table means every config is already loaded.
        /// </summary>
        protected void collectLevels()
        {
            // 已经加载过下面的变量则不再重复加载
            if (m_AllLevelsTable != null) return;

            m_AllLevelsTable = new Dictionary<string, List<LevelConfig>>();
            foreach (LevelName name in m_AllLevelNames)
            {
                string mapName = name.m_mapName;
                int configID = name.m_configID;

                loadLvConfig(null, mapName, configID);
            }

            // Snapshot of references taken now; later slot replacements in the table, such as the
            // one loadLevel makes, do not change this array.
            m_AllLevelsList = new LevelConfig[m_AllLevelNames.Length];

            for (int i = 0; i < m_AllLevelNames.Length; i++)
            {
                m_AllLevelsList[i] = this.GetLevelConfigs(i);
            }
        }

        /// <summary>
        /// Reads the LevelConfig data from a config object, loading the prefab from the levels
        /// folder when none is passed in, and files it by map name and config ID; requires
        /// m_AllLevelsTable to exist.
        /// </summary>
        protected void loadLvConfig(GameObject configObj, string mapName, int configID)
        {
            string configPath = "levels/" + mapName + "/LvConfig_" + configID;
            if (null == configObj) { configObj = CYBEVIK_Resource.loadAsset<GameObject>(configPath); }

            LevelConfig l = null;

            if (null != configObj)
            {
                LevelConfigEx lex = configObj.GetComponent<LevelConfigEx>();
                if (null != lex)
                {
                    l = lex.m_data;

                    if (null != l)
                    {
                        AIAdjustment aiAdj = lex.GetComponentInChildren<AIAdjustment>();
                        // A child AIAdjustment, when present, overrides the config's AI adjustment
                        // data.
                        if (null != aiAdj) { l.m_AIAdjustment = aiAdj.m_data; }
                    }
                }
            }

            // A missing object, component or data is logged and nothing is stored, so
            // GetLevelConfigs later reports a missing map or an out-of-range config ID.
            if (null == l)
            {
                CYBEVIK_Debug.LogError("can't find LevelConfig at " + configPath);
                return;
            }

            l.m_mapName = mapName;
            l.m_configID = configID;

            List<LevelConfig> ls = null;
            m_AllLevelsTable.TryGetValue(mapName, out ls);
            if (null == ls)
            {
                ls = new List<LevelConfig>();
                m_AllLevelsTable.Add(mapName, ls);
            }

            // A slot already holding the same config ID is replaced; otherwise the config is
            // appended, so IDs must arrive as 0, 1, 2 for list positions to match them.
            if (ls.Count > configID)
            {
                if (ls[configID].m_configID == configID)
                {
                    ls[configID] = l;
                }
                else
                {
                    ls.Add(l);
                }
            }
            else { ls.Add(l); }
        }

        /// <summary>
        /// Lazily resolves the current level ID; loadLevel sets the backing field directly and
        /// unload clears it.
        /// </summary>
        public LevelConfig CurrentLevelConfig
        {
            get
            {
                if (null == m_currentLevelConfig)
                {
                    m_currentLevelConfig = GetLevelConfigs(M_CurrentLevelID);
                }

                return m_currentLevelConfig;
            }
        }

        /// <summary>
        /// Loads all configs on first use, then checks the level ID, the map name and the config ID
        /// in turn, logging and returning null at the first failure.
        /// </summary>
        public LevelConfig GetLevelConfigs(int levelID)
        {
            collectLevels();

            if (levelID < 0 || levelID >= m_AllLevelNames.Length)
            {
                CYBEVIK_Debug.LogError("关卡ID越界：" + levelID);
                return null;
            }

            LevelName name = m_AllLevelNames[levelID];
            string mapName = name.m_mapName;
            int configID = name.m_configID;

            if (!m_AllLevelsTable.ContainsKey(mapName))
            {
                CYBEVIK_Debug.LogError("不存在地图节点：" + mapName);
                return null;
            }

            List<LevelConfig> l = m_AllLevelsTable[mapName];
            if (configID < 0 || configID >= l.Count)
            {
                CYBEVIK_Debug.LogError("存在地图节点：" + mapName + ",配置ID越界：" + configID);
                return null;
            }

            return l[configID];
        }

        public LevelConfig[] GetLevelConfigs()
        {
            collectLevels();

            return m_AllLevelsList;
        }

        /// <summary>
        /// Passing 1 returns Chinese display names; any other value, such as 0 or 2, returns map
        /// names.
        /// </summary>
        public string[] GetAllLevelName(int chinese)
        {
            int len = m_AllLevelNames.Length;
            string[] names = new string[len];

            for (int i = 0; i < len; i++)
            {
                if (chinese == 1)
                {
                    names[i] = m_AllLevelNames[i].m_chineseName;
                }
                else { names[i] = m_AllLevelNames[i].m_mapName; }
            }

            return names;
        }

        /// <summary>
        /// Needs CurvyPath, which exists only between the end of loadLevel and unload.
        /// </summary>
        public CYBEVIK_PathConfigData getPathConfig(int segID)
        {
            CYBEVIK_PathConfigData info = CurvyPath.getPathConfig(segID);
            return info;
        }

        public PathTrend getTreandType(int segID)
        {
            CYBEVIK_PathConfigData info = CurvyPath.getPathConfig(segID);
            // The segment's road shape is reported as the class of road it tests.
            switch (info.m_pathTrend)
            {
                case CYBEVIK.Util.Curcy.PathTrend.Straight: return PathTrend.Straight;
                case CYBEVIK.Util.Curcy.PathTrend.LeftTurn:
                case CYBEVIK.Util.Curcy.PathTrend.RightTurn: return PathTrend.Curve;
                case CYBEVIK.Util.Curcy.PathTrend.SameAsPre: return PathTrend.Flat;
                // Any trend without its own case, including ones added later to the enum, is
                // reported as Ramp.
                default: return PathTrend.Ramp;
            }
        }

        /// <summary>
        /// The lookup result is cached until unload clears it, so a new level searches its own
        /// config node.
        /// </summary>
        public void showFinishLine(bool showOrHide)
        {
            if (null == m_level_finishLine)
            {
                m_level_finishLine = CYBEVIK_NodeUtil.Find(Def.STR_FinishLine, m_level_config);
            }

            if (null != m_level_finishLine)
            {
                m_level_finishLine.gameObject.SetActive(showOrHide);
            }
        }

        /// <summary>
        /// Tears down the loaded level and its derived state; the config table survives, so
        /// reloading skips collectLevels.
        /// </summary>
        public void unload()
        {
            // 每次加载新关卡停止更新时间也停止
            CYBEVIK_Lod.IsRunning = false;

            // 清除上一个关卡残余数据
            m_currentLevelConfig = null;

            if (null != m_level_path)
            {
                // Object.Destroy takes effect at the end of the frame, but the references are
                // cleared at once so no query reaches the old level.
                Object.Destroy(m_level_path.gameObject);
                m_level_path = null;
            }

            if (null != m_level_config)
            {
                Object.Destroy(m_level_config.gameObject);
                m_level_config = null;
            }

            if (null != m_level_map)
            {
                Object.Destroy(m_level_map.gameObject);
                m_level_map = null;
            }

            CurvyPath = null;
            CurvyCross = null;

            m_mainPath = null;
            m_mainCross = null;
            m_allNaviPath = null;

            m_roadColliders.Clear();

            m_level_finishLine = null;

            // 设置关卡状态
            RacingMasters.SetState(RacingState.NotReady);
        }
    }
}
