/*
 * Tracks the race lifecycle in a static RacingState and runs side effects when that state changes.
 * As a component, it also loads the in-level masters (camera, effects, weapons, vehicles) and
 * applies ambient lighting. SharedMasters.StartPlayingProcess first waits until
 * ReachState(LevelLoaded), then loads this object, waits for IsAllInited, and calls
 * SetState(AllLoaded). The progress checks ReachState and RacingStarted compare enum values with
 * >=, so they depend on RacingState values being numbered in lifecycle order.
 */
using CYBEVIK.App;
using CYBEVIK.Asset;
using CYBEVIK.Struct.Base;
using CYBEVIK.Util;
using CYBEVIK.Util.Debuger;
using Pro.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace Pro.Masters
{
    /// <summary>
    /// 关卡主动态管理器
    /// </summary>
    public class RacingMasters : CYBEVIK_BehaviourBase
    {
        /// <summary>
        /// Static, so it survives when the RacingMasters object is destroyed between races. Only
        /// the first AllLoaded reads the audio toggles from save data.
        /// </summary>
        [NonSerialized]
        [Tooltip("是否曾经载入过")]
        private static bool M_HasLoaded;
        public static RacingMasters M_Inst;

        [NonSerialized]
        [Tooltip("游戏是否加载完毕")]
        static RacingState M_RacingState = RacingState.NotReady;
        public static void SetState(RacingState state)
        {
            // The state is stored before its side effects run, so any code reached from the switch
            // already sees the new state.
            M_RacingState = state;
            switch (M_RacingState)
            {
                case RacingState.LevelLoaded:
                    {
                    }break;
                case RacingState.AllLoaded:
                    {                        
                        // CameraControl.M_Inst is assigned in OnInitSelf, so AllLoaded must not be
                        // set before this object has initialised.
                        CameraControl.M_Inst.FirstSet();
                        CameraControl.M_Inst.toogleCameras(true);                                      
                        loadMusicConfig();
                        checkPlayBgMusic();
                    }break;
                case RacingState.BeginAccount:
                    {
                        //---开始倒数计时
                        UIPages.M_Inst.m_playingUI.StartAccount();
                        TutorialMaster.M_Inst.checkTriggered(Tutorial.TC_ChangePage.EnterGame);
                    }break;
                case RacingState.Racing:
                    {
                        //---游戏真正开始
                        CYBEVIK_Lod.IsRunning = true;
                        CYBEVIK_Debug.Log("---------LevelStarted---------");

                        List<Drive.Vehicle> cars = VehicleMaster.M_Inst.AllVehicles;

                        int len = cars.Count;
                        for (int i = 0; i < len; i++)
                        {
                            // Reads PhysicsMaster.M_Inst rather than Inst, so it relies on
                            // SharedMasters having already assigned it. Each vehicle's motor
                            // receives the same burst duration, 3 seconds by default.
                            cars[i].m_motor.startBurst(PhysicsMaster.M_Inst.m_startBurstTime);
                        }

                        //---触发所有基于赛车开始的技能，完成预加速                   
                        Prop.AbilityOperator.CheckPassiveAbilities(Prop.AbilityWorkCondition.OnRacingStart);

                        TutorialMaster.M_Inst.checkTriggered(Tutorial.TC_ChangePage.StartGame);
                    }break;
            }
        }

        protected static void loadMusicConfig()
        {
            if (!M_HasLoaded)
            {
                M_HasLoaded = true;
                // First load: the music and sound toggles are copied from the saved pack data.
                AudioMaster.Inst.ToogleMusic = Datas.DataRoot.M_Inst.m_data.m_PackData.m_toogle_BgMusic;
                AudioMaster.Inst.ToogleAudio = Datas.DataRoot.M_Inst.m_data.m_PackData.m_toogle_AudioEffect;
            }
            else
            {
                //---需要更新一下状态，因为backKeyDown的存在，直接返回时并没有读取存档
                AudioMaster.Inst.ToogleMusicUpdate();
                // Later loads refresh the audio state from the toggles already held, without
                // reading the save again.
                AudioMaster.Inst.ToogleAudioUpdate();
            }
        }

        public static void checkPlayBgMusic()
        {
            // Starts music only when music is enabled and nothing is playing, so a repeated
            // AllLoaded does not restart the current track.
            if (AudioMaster.Inst.ToogleMusic && !AudioMaster.M_Inst.isPlayingBgMusic())
            {
                // The track comes from the current level's configuration, so LevelMaster must have
                // a level loaded.
                AudioMaster.M_Inst.playBgMusic(LevelMaster.M_Inst.CurrentLevelConfig.m_bgMusicID);
            }
        }

        public static bool AtState(RacingState state)
        {
            return M_RacingState == state;
        }
        public static bool ReachState(RacingState state)
        {
            // True for the given state and any state with a higher enum value.
            return M_RacingState >= state;
        }

        public static bool RacingStarted()
        {
            // Same test as ReachState(RacingState.Racing).
            return M_RacingState >= RacingState.Racing;
        }

        public static bool InRacing
        {
            // Exact equality, so this is false for any state after Racing, while RacingStarted
            // stays true.
            get { return AtState(RacingState.Racing); }
        }

        /// <summary>
        /// Applied to RenderSettings by configLight during initialisation.
        /// </summary>
        [SerializeField]
        [Header("光照设置")]
        [Tooltip("环境光照模式")]
        protected AmbientMode m_ambientMode = AmbientMode.Flat;
        [SerializeField]
        [Tooltip("环境光照颜色")]
        protected Color m_ambientLight = Color.gray;
        [SerializeField]
        [Tooltip("环境光照强度")]
        protected float m_ambientIntensity = 1;

        public static RacingMasters Inst
        {
            get
            {
                if (M_Inst == null)
                {
                    // Fallback search at the masters node path only; it runs while M_Inst is null.
                    M_Inst = CYBEVIK_NodeUtil.MatchComponent<RacingMasters>(Def.STR_Masters);
                }
                return M_Inst;
            }
        }

        /// <summary>
        /// 加载各关卡的管理器及其他管理器
        /// </summary>
        /// <returns></returns>
        protected override IEnumerator OnInitSelf()
        {
            // Runs only the first step of the base coroutine synchronously.
            base.OnInitSelf().MoveNext();

            //---管理器配置
            AddWaitingInit(SharedMasters.Inst, CYBEVIK_InitState.AllInited);

            // Each master is loaded as a child of this object, and its static M_Inst is assigned
            // so other code can reach it. Destroying this object therefore also destroys all of
            // them.
            CameraControl.M_Inst = CYBEVIK_Resource.LoadComponent<CameraControl>(Def.STR_Masters + "/" + Def.STR_MainCamera, m_transform);
            EffectsMaster.M_Inst = CYBEVIK_Resource.LoadComponent<EffectsMaster>(Def.STR_Masters + "/" + Def.STR_EffectsMaster, m_transform);
            WeaponsMaster.M_Inst = CYBEVIK_Resource.LoadComponent<WeaponsMaster>(Def.STR_Masters + "/" + Def.STR_WeaponsMaster, m_transform);
            VehicleMaster.M_Inst = CYBEVIK_Resource.LoadComponent<VehicleMaster>(Def.STR_Masters + "/" + Def.STR_VehiclesMaster, m_transform);

            // Each loaded master is registered with AddWaitingInit at AllInited, as SharedMasters
            // is above.
            AddWaitingInit(CameraControl.M_Inst, CYBEVIK_InitState.AllInited);
            AddWaitingInit(EffectsMaster.M_Inst, CYBEVIK_InitState.AllInited);
            AddWaitingInit(WeaponsMaster.M_Inst, CYBEVIK_InitState.AllInited);
            AddWaitingInit(VehicleMaster.M_Inst, CYBEVIK_InitState.AllInited);

            configLight();

            yield return null;
        }

        protected override void OnUpdate()
        {

        }

        /// <summary>
        /// Overwrites the global ambient settings for the whole scene. It is public, so it can be
        /// called again to reapply them.
        /// </summary>
        public void configLight()
        {
            RenderSettings.ambientLight = m_ambientLight;
            RenderSettings.ambientIntensity = m_ambientIntensity;
            RenderSettings.ambientMode = m_ambientMode;
        }
    }
}
