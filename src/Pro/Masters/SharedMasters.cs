/*
 * Loads the session-wide masters once, then drives the move between menu and race with coroutines
 * handed to LoadMaster, which report progress through a CYBEVIK_LoadPercent. OnInitSelf finds
 * LoadMaster among the children; OnInitContacts loads the data, tutorial, audio, economy, physics,
 * level and task masters in that order, one frame apart, while raising InitProcess. The start
 * process removes the menu, then loads the UI pages, the level and RacingMasters, precaches units,
 * and sets the race to AllLoaded. The finish and restart processes tear those down again and hand
 * the level result to an optional static listener.
 */
using CYBEVIK.Util.Debuger;
using CYBEVIK.App;
using CYBEVIK.Asset;
using CYBEVIK.Struct.Base;
using Pro.Asset;
using Pro.Level;
using System.Collections;
using UnityEngine;
using Pro.UI;
using CYBEVIK.UI;
using CYBEVIK.CrossPlatformInput;

namespace Pro.Masters
{
    /// <summary>
    /// 共享管理器，用于管理全局唯一资源
    /// </summary>
    public class SharedMasters : CYBEVIK_BehaviourBase
    {
        public static SharedMasters M_Inst;
        /// <summary>
        /// Optional; every use checks for null first, so with no listener the results are simply
        /// not forwarded.
        /// </summary>
        private static LevelResultListener M_LevelResultListener;

        public static SharedMasters Inst
        {
            get
            {
                if (M_Inst == null)
                {
                    M_Inst = CYBEVIK_NodeUtil.MatchComponent<SharedMasters>(Def.STR_SharedMasters);
                }
                return M_Inst;
            }
        }

        protected override IEnumerator OnInitSelf()
        {
            base.OnInitSelf().MoveNext();
            // LoadMaster must be a child of this object; its instance is stored statically for the
            // play/finish/restart calls.
            LoadMaster.Inst = GetComponentInChildren<LoadMaster>();       
            AddWaitingInit(LoadMaster.Inst, CYBEVIK_InitState.AllInited);
            yield return null;
        }

        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();
            // Hands this object to LoadMaster while the loading below runs.
            LoadMaster.Inst.waitForLoading(this);

            string masters = Def.STR_Masters + "/";

            Datas.DataRoot.M_Inst = CYBEVIK_Resource.LoadComponent<Datas.DataRoot>(masters + Def.STR_DataMaster, m_transform);
            // InitProcess rises in fixed steps (0.2 up to 1) as each master loads, one frame
            // apart.
            InitProcess = 0.2f;
            yield return null;
            //---尽早加载本地配置,教程管理器要先于整个存档加载,整个存档数据要先于其他管理器加载。
            //---其他管理器加载时要读取整个存档中的数据。
            TutorialMaster.M_Inst = CYBEVIK_Resource.LoadComponent<TutorialMaster>(masters + Def.STR_TutorialMaster,m_transform);
            InitProcess = 0.3f;
            yield return null;
            AudioMaster.M_Inst = CYBEVIK_Resource.LoadComponent<AudioMaster>(masters + Def.STR_Audio + "/" + Def.STR_AudioMaster, m_transform);
            InitProcess = 0.4f;
            yield return null;
            EconomyMaster.M_Inst = CYBEVIK_Resource.LoadComponent<EconomyMaster>(masters + Def.STR_EconomyMaster,m_transform);
            InitProcess = 0.6f;
            yield return null;
            PhysicsMaster.M_Inst = CYBEVIK_Resource.LoadComponent<PhysicsMaster>(masters + Def.STR_PhysicsMaster,m_transform);
            InitProcess = 0.7f;
            yield return null;
            LevelMaster.M_Inst = CYBEVIK_Resource.LoadComponent<LevelMaster>(masters + Def.STR_LevelsMaster,m_transform);
            InitProcess = 0.8f;
            yield return null;
            TaskMaster.M_Inst = CYBEVIK_Resource.LoadComponent<TaskMaster>(masters + Def.STR_TaskMaster,m_transform);
            InitProcess = 0.9f;
            yield return null;

            // With a menu present, the garage and the game starter are loaded instead of a race
            // starting at once.
            if (Menu.Inst != null)
            {
                Menu.Inst.LoadGarage();
                CYBEVIK_Resource.LoadGameObject(masters + Def.STR_GameStarter, m_transform);
            }
            yield return null;

            InitProcess = 1f;
            // With no menu, play starts immediately on the level ID LevelMaster already holds.
            if (Menu.M_Inst == null)
            {
                StartPlaying();
            }
            yield return null;
        }

        protected override void OnUpdate()
        {

        }

        public static void SetResultListener(LevelResultListener listener)
        {
            M_LevelResultListener = listener;
        }

        /// <summary>
        /// 开始关卡
        /// </summary>
        public static void StartPlaying(int levelID)
        {
            // A negative ID keeps the current level; StartPlaying() passes -1 for exactly this, so
            // a restart-style start reuses the same level.
            if (levelID >= 0)
            {
                LevelMaster.M_CurrentLevelID = levelID;
            }
            // The process coroutine runs under LoadMaster, which passes in the progress object it
            // receives.
            LoadMaster.Inst.waitForLoading(StartPlayingProcess);
        }

        public static void StartPlaying()
        {
            StartPlaying(-1);
        }

        public static void FinishPlaying()
        {
            LoadMaster.Inst.waitForLoading(FinishPlayingProcess);
        }

        public static void RestartPlaying()
        {
            LoadMaster.Inst.waitForLoading(RestartPlayingProcess);
        }

        /// <summary>
        /// Fire-and-forget: the coroutine is started but nothing waits for it to finish.
        /// </summary>
        public static void SubmitBatteryAndDiamond()
        {
            if (M_LevelResultListener != null)
            {
                IEnumerator sender = M_LevelResultListener.SubmitBatteryAndDiamond();
                CYBEVIK_App.Inst.StartCoroutine(sender);
            }
        }

        /// <summary>
        /// Loads a race in phases and holds progress below each phase's ceiling until that phase is
        /// done, then snaps to the next mark: UI pages up to 0.3, level up to 0.59, RacingMasters
        /// up to 0.7, then a short wait to 1.
        /// </summary>
        protected static IEnumerator StartPlayingProcess(CYBEVIK_LoadPercent loadPercent)
        {
            TutorialMaster.M_Inst.resetTutorials();      
            CYBEVIK_UICursor.HideCurSor();
            CYBEVIK_Resource.ClearCachedResources();
            CYBEVIK.CrossPlatformInput.CrossPlatformInputManager.ClearAllInput();

            if (Menu.M_Inst != null)
            {
                // The menu is destroyed at once, and unused assets are released before the level
                // assets load.
                GameObject.DestroyImmediate(Menu.M_Inst.gameObject);
                Resources.UnloadUnusedAssets();
            }
            loadPercent.set(0.1f);

            UIPages.M_Inst = CYBEVIK_Resource.LoadComponent<UIPages>(Def.STR_Top+"/"+Def.STR_UIPages, CYBEVIK_NodeUtil.TopRoot) as UIPages;
            while (!UIPages.M_Inst.IsAllInited)
            {
                loadPercent.increaseTo(0.29f, 0.05f);
                yield return null;
            }

            loadPercent.set(0.3f);

            CYBEVIK_Resource.ClearCachedResources();
            // The level loads on the app's coroutine runner; this loop only polls the race state
            // until it reaches LevelLoaded.
            CYBEVIK_App.Inst.StartCoroutine( LevelMaster.M_Inst.loadLevel());
            while (!RacingMasters.ReachState(RacingState.LevelLoaded))
            {
                loadPercent.increaseTo(0.59f, 0.05f);
                yield return null;
            }
            loadPercent.set(0.59f);
            CYBEVIK_Resource.ClearCachedResources();

            // RacingMasters must load after the level is in, because its own initialisation
            // creates the camera, weapons, effects and vehicle masters.
            RacingMasters.M_Inst = CYBEVIK_Resource.LoadComponent<RacingMasters>(Def.STR_Top+"/"+Def.STR_Masters, CYBEVIK_NodeUtil.TopRoot) as RacingMasters;
            while (!RacingMasters.M_Inst.IsAllInited)
            {
                loadPercent.increaseTo(0.69f, 0.05f);
                yield return null;
            }
            loadPercent.set(0.7f);
            UIPages.M_Inst.m_playingUI.precacheBgMusic();

            CYBEVIK_Resource.ClearCachedResources();
            // Needs the WeaponsMaster and EffectsMaster that RacingMasters has just loaded.
            PreCache();

            // Adds a half-second pause after loading, during which progress keeps moving toward
            // 0.99.
            float time = 0.5f;
            while (time > 0)
            {
                time -= Time.deltaTime;
                loadPercent.increaseTo(0.99f, 0.05f);
                yield return null;
            }
            loadPercent.set(1f);

            // Moving to AllLoaded sets up the camera and starts music (see
            // RacingMasters.SetState).
            RacingMasters.SetState(RacingState.AllLoaded);
        }

        protected static IEnumerator FinishPlayingProcess(CYBEVIK_LoadPercent loadPercent)
        {
            //--重置UI
            TutorialMaster.M_Inst.resetTutorials();
            loadPercent.set(0.01f);
            // The result is built before the level is unloaded and the racing objects are
            // destroyed, while the race data still exists.
            Level.LevelResult.Inst.generateRaceResult();
            AudioMaster.M_Inst.ResetAudioRegisters();
            CYBEVIK.CrossPlatformInput.CrossPlatformInputManager.ClearAllInput();
            LevelMaster.Inst.unload();
            CYBEVIK_NodeUtil.ClearButtonClickEvents(UIPages.M_Inst.gameObject);
            GameObject.DestroyImmediate(UIPages.M_Inst.gameObject);

            VehicleMaster.M_Inst.releaseRes();
            // Vehicle resources are released before RacingMasters is destroyed, because
            // VehicleMaster is one of its children and is destroyed with it.
            GameObject.DestroyImmediate(RacingMasters.M_Inst.gameObject);

            CYBEVIK_Resource.ClearCachedResources();
            loadPercent.set(0.1f);
            if (Menu.M_Inst != null)
            {                
                Menu.M_Inst.gameObject.SetActive(true);
            }
            loadPercent.increaseTo(0.5f, 0.05f);
            // Progress is held below 0.99 until the listener's own progress object reaches 1.
            if (M_LevelResultListener != null)
            {               
                CYBEVIK_LoadPercent endPct = new CYBEVIK_LoadPercent();
                IEnumerator levelEnder = M_LevelResultListener.LevelEnd(Level.LevelResult.Inst, endPct);
                CYBEVIK_App.Inst.StartCoroutine(levelEnder);

                while (endPct.m_percent<1f)
                {
                    loadPercent.increaseTo(0.99f, 0.05f);
                    yield return null;
                }
            }
            loadPercent.set(1);

            // Runs as a separate coroutine, so this process reports completion without waiting for
            // the tutorial check.
            CYBEVIK_App.Inst.StartCoroutine(ExitCheck());
        }

        protected static IEnumerator ExitCheck()
        {
            // The tutorial check waits 0.6 seconds after the exit.
            yield return new WaitForSeconds(0.6f);

            TutorialMaster.M_Inst.resetTutorials();
            TutorialMaster.M_Inst.checkTriggered(Tutorial.TC_ChangePage.ExitGame);
            yield return null;
        }

        /// <summary>
        /// Uses the same teardown as FinishPlayingProcess, but it hides the cursor, leaves the menu
        /// inactive, and submits the result instead of ending the level. It then runs
        /// StartPlayingProcess with its own progress object, shown here in the 0.5 to 0.99 range.
        /// </summary>
        protected static IEnumerator RestartPlayingProcess(CYBEVIK_LoadPercent loadPercent)
        {
            TutorialMaster.M_Inst.resetTutorials();
            CYBEVIK_UICursor.HideCurSor();
            //--重置UI
            loadPercent.set(0.01f);
            Level.LevelResult.Inst.generateRaceResult();
            AudioMaster.M_Inst.ResetAudioRegisters();
            CYBEVIK.CrossPlatformInput.CrossPlatformInputManager.ClearAllInput();
            LevelMaster.Inst.unload();
            CYBEVIK_NodeUtil.ClearButtonClickEvents(UIPages.M_Inst.gameObject);
            GameObject.DestroyImmediate(UIPages.M_Inst.gameObject);

            VehicleMaster.M_Inst.releaseRes();
            GameObject.DestroyImmediate(RacingMasters.M_Inst.gameObject);

            CYBEVIK_Resource.ClearCachedResources();
            loadPercent.set(0.1f);

            //---重新开始，需要先提交之前的结果            
            if (M_LevelResultListener != null)
            {
                CYBEVIK_LoadPercent submitPct = new CYBEVIK_LoadPercent();
                // The earlier result is submitted and finished before the new race loads, so the
                // new race does not overwrite it.
                IEnumerator submitor = M_LevelResultListener.SubmitLevelResult(Level.LevelResult.Inst, submitPct);
                CYBEVIK_App.Inst.StartCoroutine(submitor);
                while (submitPct.m_percent < 1)
                {
                    loadPercent.increaseTo(0.5f, 0.05f);
                    yield return null;
                }
            }
            loadPercent.set(0.5f);
            CYBEVIK_LoadPercent loadNewPct = new CYBEVIK_LoadPercent();
            // LevelMaster's current ID is unchanged, so the same level loads again.
            IEnumerator newLoader = StartPlayingProcess(loadNewPct);
            CYBEVIK_App.Inst.StartCoroutine(newLoader);
            while (loadNewPct.m_percent < 1)
            {
                loadPercent.increaseTo(0.99f, 0.05f);
                yield return null;
            }
            loadPercent.set(1f);

        }

        /// <summary>
        /// Both masters are created by RacingMasters, so this must run only after
        /// RacingMasters.M_Inst has finished initialising.
        /// </summary>
        private static void PreCache()
        {
            WeaponsMaster.M_Inst.PreCacheUnits();
            EffectsMaster.M_Inst.PreCacheUnits();
        }

    }
}
