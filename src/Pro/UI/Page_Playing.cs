/*
 * Drives the in-race HUD for the vehicle chosen with focusOnVehicle. Once the race reaches
 * AllLoaded, each frame it advances and formats the race clock and refreshes speed, battery bar,
 * lap, rank, the stuck and reversed warnings, the lock-on markers and the path-trend icon. Other
 * code pushes values in through showBattery, showPerformance, setWeaponIcon and showWarning, and
 * OnUpdate then renders or animates the stored state. Cached last-shown values start at -1, so the
 * first frame writes every text and later frames write only on change. StartAccount runs the
 * countdown and switches the race to Racing when it ends; pause, debug and music keys,
 * tilt-dependent input layouts and an AI slider are also wired here.
 */
using System;
using System.Collections;
using CYBEVIK.App;
using CYBEVIK.CrossPlatformInput;
using CYBEVIK.Math;
using CYBEVIK.Struct.Base;
using CYBEVIK.UserInterface;
using CYBEVIK.Util;
using Pro.Drive;
using Pro.Level;
using Pro.Masters;
using Pro.Prop;
using Pro.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Pro.UI
{
    public class Page_Playing : Page_Menu
    {
        [Header("行驶信息显示UI")]
        [Tooltip("速度显示数字")]                            [SerializeField] public Text m_speedNumber;                     // 速度数字
        [Tooltip("电量显示条")]                             [SerializeField] public PicBar m_batteryBar;                    // 电量显示条
        [Tooltip("电量显示条背景(电量足)")]                  [SerializeField]
        public Image m_batteryBarBg;               // 电量显示条背景(电量足)
        [Tooltip("电量显示条背景(电量不足)")]                [SerializeField] public Image m_batteryBarBg_Low;               // 电量显示条背景(电量不足)
        [Tooltip("电量不足闪烁提示")]                        [SerializeField]
        public PicFlasher m_batteryLowFlasher;        // 电量不足闪烁提示
        [Tooltip("电量将空时的闪烁提示")]                    [SerializeField] public PicFlasher m_batteryVeryLowFlasher;     // 电量将空时的闪烁提示
        [Tooltip("时间显示数字:分")]                         [SerializeField]
        public Text m_timeNum_minute;                   // 时间显示数字:分
        [Tooltip("时间显示数字:秒")]                         [SerializeField]
        public Text m_timeNum_second;                   // 时间显示数字:秒
        [Tooltip("时间显示数字:毫秒")]                       [SerializeField] public Text m_timeNum_millisecond;             // 时间显示数字:毫秒
        [Tooltip("名次显示数字")]                           [SerializeField] public PicNumber m_rankNumber;                 // 名次显示数字
        [Tooltip("赛车总数显示数字")]                       [SerializeField] public PicNumber m_rankTotal;                  // 赛车总数显示数字
        [Tooltip("圈数显示数字")]                           [SerializeField] public PicNumber m_loopCurrent;                // 圈数显示数字
        [Tooltip("总圈数显示数字")]                         [SerializeField] public PicNumber m_loopCountNumber;            // 总圈数显示数字
        [Tooltip("反向警示图标")]                           [SerializeField] public Image m_revertedFlag;                   // 反向警示图标
        [Tooltip("卡到障碍警示图标")]                       [SerializeField] public Image m_stuckedFlag;                    // 卡到障碍警示图标
        [Tooltip("倒计时组件")]                             [SerializeField] public AccountDown m_accountDown;              // 倒计时组件
        [Tooltip("氮气条组件")]                             [SerializeField] public NitroBarView m_nitroBarView;            // 氮气条组件

        [Header("路径趋势视图UI")]
        [Tooltip("路径趋势视图")]                           [SerializeField] public RectTransform m_pathTrendView;          // 路径趋势视图
        /// <summary>
        /// Filled in OnInitSelf from the Image children of m_pathTrendView unless already assigned.
        /// showPerformance indexes it with the same index it passes to setChildActive, so child
        /// order and array order must line up.
        /// </summary>
        [Tooltip("路径趋势图标集")]                         [NonSerialized]     public Image[] m_pathTrendIcons;            // 路径趋势图标集
        [Tooltip("当前显示的路径趋势图标")]                 [NonSerialized]     public Image m_pathTrendIcon;               // 当前显示的路径趋势图标
        /// <summary>
        /// Set only by showPerformance; a change of trend swaps the active icon, while
        /// m_currentPerform is overwritten on every call.
        /// </summary>
        [Tooltip("当前显示的路径趋势")]                     [NonSerialized]     protected PathTrend m_currentPathTrend;     // 当前显示的路径趋势
        [Tooltip("当前路径趋势下的赛车性能")]               [NonSerialized]     protected float m_currentPerform;           // 当前路径趋势下的赛车性能
        [Tooltip("路径趋势图标闪烁的间隔")]                 [SerializeField]
        [Range(0, 10)]  protected float m_performFlashGap = 1f;  // 路径趋势图标闪烁的间隔
        /// <summary>
        /// Race clock in seconds. It grows only while RacingMasters.InRacing holds, but is
        /// formatted every frame after AllLoaded.
        /// </summary>
        [Tooltip("显示的时间")]                             [NonSerialized] public float m_timeShow;                      // 显示的时间
        /// <summary>
        /// The -1 starting values never match real data, so the first OnUpdate with a focused
        /// vehicle always writes the lap, rank and speed.
        /// </summary>
        [Tooltip("显示的圈数")]                             [NonSerialized] protected int m_atLoop = -1;                         // 显示的圈数
        [Tooltip("显示的名次")]                             [NonSerialized] protected int m_atRank = -1;                         // 显示的名次
        [Tooltip("显示的速度")]                             [NonSerialized] protected int m_velocity = -1;                       // 显示的速度
        [Tooltip("显示的速度百分比")]                       [NonSerialized] protected float m_velocityPct = -1;                  // 显示的速度百分比
        /// <summary>
        /// Starts at 0 and serves as the old value in showBattery's threshold-crossing tests.
        /// OnUpdate draws it on the bar every frame.
        /// </summary>
        [Tooltip("显示的电池电量百分比")]                   [NonSerialized] protected float m_batteryPct;                        // 显示的电池电量百分比

        [Header("武器和技能相关UI")]
        [Tooltip("当前的武器图标")]                         [SerializeField]
        public RollImage m_weaponIcon;                // 当前的武器图标
        [Tooltip("当前的技能图标")]                         [SerializeField]
        public RectTransform m_abilityIcon;            // 当前的技能图标
        [Tooltip("绿色目标锁定框")]                         [SerializeField] public Image m_aimer_green;                    // 绿色目标锁定框
        [Tooltip("红色目标锁定框")]                         [SerializeField] public Image m_aimer_red;                      // 红色目标锁定框
        [Tooltip("危险警告提示框")]                          [SerializeField] public Image m_warning;                        // 危险警告提示框
        /// <summary>
        /// showWarning copies this into m_warningTick; updateDangerWaring counts the tick down and
        /// hides m_warning when it reaches 0.
        /// </summary>
        [Tooltip("危险警告停留时长")]                       [NonSerialized]     private float m_warningTime = 1;            // 危险警告停留时长
        [Tooltip("危险警告停留计时")]                       [NonSerialized]     private float m_warningTick;                // 危险警告停留计时
        protected Color m_colorGreen                                              = Color.green;
        protected Color m_colorRed                                                = Color.red;
        protected Color m_colorWhite                                              = Color.white;
        protected Color m_colorBlack                                              = Color.black;
        /// <summary>
        /// Last values written to the clock texts, so a text is only rebuilt when its part of the
        /// time changes.
        /// </summary>
        private int m_last_minute                                                 = -1;
        private int m_last_second                                                 = -1;
        private int m_last_milliSecond                                            = -1;

        [Header("输入UI和开关变量")]
        [Tooltip("不使用重力感应时显示的输入UI")]           [SerializeField]
        public Transform[] m_titleOffUI;              // 不使用重力感应时显示的输入UI
        [Tooltip("在使用重力感应时显示的输入UI")]           [SerializeField]
        public Transform[] m_titleOnUI;               // 在使用重力感应时显示的输入UI
        /// <summary>
        /// Starts false, and setTiltToogle returns early when the value is unchanged, so a first
        /// call with false leaves the layouts as set up in the scene.
        /// </summary>
        [Tooltip("重力感应是否已经开启")]                   [NonSerialized]     public bool M_TiltOn;                           // 重力感应是否已经开启
        [Tooltip("是否处于Debug状态")]                     [NonSerialized]     public bool M_InDebug;                          // 是否处于Debug状态

        [Header("AI调节参数")]
        [Tooltip("AI整体调节参数")]                         [SerializeField] public Slider m_aiTotalAdjustSlider;           // AI整体调节参数
        [Tooltip("AI整体调节参数显示")]                     [SerializeField] public Text m_aiTotalAdjustTxt;                // AI整体调节参数显示

        [Tooltip("当前相机跟随的赛车，也是UI界面显示属性的赛车")] [NonSerialized] public Vehicle m_vehicleFocused;       // 当前相机跟随的赛车，也是UI界面显示属性的赛车
        /// <summary>
        /// Set together with m_vehicleFocused in focusOnVehicle. OnUpdate reads it without a null
        /// check whenever a vehicle is focused.
        /// </summary>
        protected                                                  VehicleAssist m_vehicleAssist;                        // 当前相机跟随的赛车的助手
        protected                                                  Motor m_engine;                                       // 当前相机跟随的赛车的马达
        [Tooltip("道具锁定目标")]                           [NonSerialized] public Vehicle m_aimTarget;                      // 道具锁定目标


        protected override IEnumerator OnInitSelf()
        {
            // Calling MoveNext once runs the base coroutine only up to its first yield,
            // synchronously, before this page's own setup.
            base.OnInitSelf().MoveNext();

            // The on-screen pause button and the back key both route to doPuase, which ignores
            // calls before AllLoaded or while already paused.
            CYBEVIK_NodeUtil.addButtonEvent(m_transform, "Ctrl_Pause", doPuase);
            CYBEVIK_NodeUtil.addKeyEvent_Back(m_transform, doPuase);
            if (m_pathTrendIcons == null && m_pathTrendView != null)
                m_pathTrendIcons = CYBEVIK_NodeUtil.ListComponenetsInChildren<Image>(m_pathTrendView).ToArray();
            AddWaitingInit(m_accountDown, CYBEVIK_InitState.AllInited);

            // The slider is optional; when it is absent, AI adjustment stays at whatever
            // InitAdjustAIParams or other code sets.
            if (m_aiTotalAdjustSlider != null)
                m_aiTotalAdjustSlider.onValueChanged.AddListener(Debug_AdjustAIParams);
            // Button rects are looked up by child path and handed to TutorialMaster under the
            // Tutorial_Def keys.
            var btn_right  = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("Ctrl_Right/ButtonView", m_transform);
            var btn_left   = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("Ctrl_Left/ButtonView", m_transform);
            var btn_weapon = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("WeaponView", m_transform);
            var btn_ability = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("AbilityView", m_transform);
            var btn_nitro = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("NitroBarView", m_transform);
            TutorialMaster.M_Inst.registerButton(Tutorial_Def.Btn_Right, btn_right);
            TutorialMaster.M_Inst.registerButton(Tutorial_Def.Btn_Left, btn_left);
            TutorialMaster.M_Inst.registerButton(Tutorial_Def.Btn_Weapon, btn_weapon);
            TutorialMaster.M_Inst.registerButton(Tutorial_Def.Btn_Skill, btn_ability);
            TutorialMaster.M_Inst.registerButton(Tutorial_Def.Btn_Nitro, btn_nitro);
            yield return null;
        }

        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();

            yield return null;
        }

        protected override void OnUpdate()
        {
            // Neither the base update nor any HUD refresh runs until loading reaches AllLoaded.
            if (!RacingMasters.ReachState(RacingState.AllLoaded))
                return;
            base.OnUpdate();
            // The clock advances only during racing, so it holds still through the countdown and
            // after the race.
            if (RacingMasters.InRacing)
            {
                m_timeShow += CYBEVIK_App.deltaTime; // 游戏时间不停走字
            }

            // Example: m_timeShow = 75.042 gives minute 1 ("01"), second 15 ("15") and millisecond
            // 42 ("042"). Minutes are not wrapped, so 100 or more shows three digits.
            int minute      = (int) (m_timeShow / 60);
            int second      = (int) (m_timeShow % 60);
            int millisecond = (int) ((m_timeShow - (int) m_timeShow) * 1000);
            if (m_last_minute != minute && m_timeNum_minute != null)
            {
                m_last_minute        = minute;
                m_timeNum_minute.text = (minute < 10 ? "0" : string.Empty) + minute;
            }

            if (m_last_second != second && m_timeNum_second != null)
            {
                m_last_second        = second;
                m_timeNum_second.text = (second < 10 ? "0" : string.Empty) + second;
            }

            if (m_last_milliSecond != millisecond && m_timeNum_millisecond != null)
            {
                m_last_milliSecond        = millisecond;
                // Pads to three digits: 5 becomes "005", 42 becomes "042", and 420 stays "420".
                m_timeNum_millisecond.text = (millisecond < 100 ? millisecond < 10 ? "00" : "0" : string.Empty) + millisecond;
            }
            #region 数据刷新

            if (m_vehicleFocused != null)
            {
                // The cast truncates toward zero, so 75.9 km/h shows as 75. The text is rebuilt
                // only when that integer changes.
                int vel = (int) (m_vehicleFocused.getShowVelocity() * CYBEVIK_Math.MPS2KPH); // 速度，只产生整数
                if (vel != m_velocity)
                {
                    m_velocity           = vel;
                    m_speedNumber.text = string.Empty + m_velocity;                                       // 设置速度数字图标
                }

                // The percentage is only cached; no UI element in this class reads m_velocityPct.
                float pct = m_vehicleFocused.getSpeedPercent(); // 速度,产生浮点
                if (pct != m_velocityPct)
                {
                    m_velocityPct = pct;
                }

                // Redrawn every frame from the value stored by showBattery, so a new battery level
                // appears on the next update.
                m_batteryBar.setPercent(m_batteryPct); // 设置电池电量条
                if (m_atLoop != m_vehicleFocused.m_atLoop)
                {
                    m_atLoop = m_vehicleFocused.m_atLoop;
                    m_loopCurrent.setNumber(m_atLoop); // 设置赛车当前圈数 
                }

                int rank = m_vehicleFocused.m_weaponOperator.m_atRank;
                if (m_atRank != rank)
                {
                    m_atRank = rank;
                    m_rankNumber.setNumber(m_atRank); // 设置赛车当前排名
                    // The total is refreshed only when the rank changes, which includes the first
                    // frame because m_atRank starts at -1.
                    m_rankTotal.setNumber(VehicleMaster.M_Inst.m_vehicleCount); // 设置赛车总数量
                }

                // Shown after more than 0.5 s stuck, unless the battery is empty. The Repeat/Abs
                // triangle wave swings the lerp factor between 0 and 0.1 every 0.2 s, so the icon
                // pulses slightly off white. Example: at 0.55 s, Repeat gives 0.15, and |0.15 -
                // 0.1| = 0.05.
                if (m_vehicleAssist.m_stuckedTime > 0.5f && !m_vehicleFocused.m_motor.isBatteryEmpty())
                {
                    if (!m_stuckedFlag.enabled)
                        m_stuckedFlag.enabled = true;
                    float flag = Mathf.Abs(Mathf.Repeat(m_vehicleAssist.m_stuckedTime, .2f) - .1f);
                    m_stuckedFlag.color = Color.Lerp(m_colorWhite, m_colorBlack, flag);
                }
                else if (m_stuckedFlag.enabled)
                    m_stuckedFlag.enabled = false;

                // Shown above 0.1 s of reversing but hidden only once the time returns to 0 or
                // below, so values in (0, 0.1] keep whatever state the flag already has.
                if (m_vehicleAssist.m_reversedTime > 0.1f)
                {
                    if (!m_revertedFlag.enabled)
                        m_revertedFlag.enabled = true;
                    float flag = Mathf.Abs(Mathf.Repeat(m_vehicleAssist.m_reversedTime, .2f) - .1f);
                    m_revertedFlag.color = Color.Lerp(m_colorWhite, m_colorBlack, flag);
                }
                else if (m_vehicleAssist.m_reversedTime <= 0 && m_revertedFlag.enabled)
                    m_revertedFlag.enabled = false;

                // 锁敌
                if (m_aimTarget != null)
                {
                    if (!m_aimer_green.enabled)
                        m_aimer_green.enabled = true;
                    // Projects the target's world position through the distant camera so the green
                    // frame follows the target on screen.
                    var screenPos = CameraControl.M_Inst.m_cameraDistant.WorldToScreenPoint(m_aimTarget.m_position);
                    m_aimer_green.rectTransform.position = screenPos;
                }
                else if (m_aimer_green.enabled)
                    m_aimer_green.enabled = false;

                // A rate of -1 means no danger. getDangerRate is asked about missiles with a 250
                // argument, and any result of 0 or more shows the red frame over the focused
                // vehicle.
                float rate = -1;
                if (m_vehicleFocused != null)
                    rate = m_vehicleFocused.m_weaponOperator.getDangerRate(250, WeaponType.Missle);
                // 被瞄准
                if (rate >= 0)
                {
                    if (!m_aimer_red.enabled)
                        m_aimer_red.enabled = true;
                    var screenPos = CameraControl.M_Inst.m_cameraDistant.WorldToScreenPoint(m_vehicleFocused.m_position);
                    m_aimer_red.rectTransform.position = screenPos;
                    if (rate != 0)
                    {
                        // Parity of the base-1.05 log of the danger distance alternates the colour
                        // every roughly 5% change in distance. Example: distance 100 gives 94
                        // (even, red) and 105 gives 95 (odd, yellow). A rate of exactly 0 keeps
                        // the last colour.
                        int color_flag = (int) Mathf.Log(m_vehicleFocused.m_weaponOperator.getDangerDistance(), 1.05f);
                        if (color_flag % 2 == 0)
                        {
                            m_aimer_red.color = Color.red;
                        }
                        else
                        {
                            m_aimer_red.color = Color.yellow;
                        }
                    }
                }
                else if (m_aimer_red.enabled)
                    m_aimer_red.enabled = false;
                // The warning countdown and the path-trend pulse advance only while a vehicle is
                // focused.
                updateDangerWaring();
                updatePerformIcon();
            }
            

            #endregion

            // Runs every frame after AllLoaded, even with no vehicle focused.
            updateUIInput();
        }

        #region 输入相关

        protected void updateUIInput()
        {
            // OnButtonDown fires once per press, so each press flips debug mode once instead of
            // every frame it is held.
            if (CrossPlatformInputManager.OnButtonDown("Debug"))
            {
                M_InDebug = !M_InDebug;
            }

            if (CrossPlatformInputManager.OnButtonDown("NextMusic"))
            {
                AudioMaster.Inst.playNextBgMusic();
            }
        }

        public void setTiltToogle(bool onOrOff)
        {
            // Skips redundant toggles; otherwise every tilt-on layout is activated and every
            // tilt-off layout is deactivated, or the reverse.
            if (M_TiltOn == onOrOff)
                return;
            M_TiltOn = onOrOff;
            foreach (var _tf in m_titleOnUI)
                _tf.gameObject.SetActive(M_TiltOn);
            foreach (var _tf in m_titleOffUI)
                _tf.gameObject.SetActive(!M_TiltOn);
        }

        #endregion

        #region 战斗数据

        /// <summary> 追踪一辆赛车 进行数据展示 </summary>
        public void focusOnVehicle(Transform newVehicle)
        {
            // A null transform leaves the current focus in place. The Vehicle and VehicleAssist
            // are taken from the transform's own object and the Motor from its children.
            if (newVehicle == null)
                return;
            m_vehicleFocused = newVehicle.GetComponent<Vehicle>();
            
            m_vehicleAssist = m_vehicleFocused.GetComponent<VehicleAssist>();
            m_engine          = newVehicle.GetComponentInChildren<Motor>();
        }

        /// <summary> 设置武器icon </summary>
        public void setWeaponIcon(WeaponType weapon, WeaponSource source = WeaponSource.PropBox)
        {
            // Weapon enum values map to icon slots offset by one, so value 1 is slot 0 and Empty
            // clears the icon.
            if (weapon == WeaponType.Empty)
            {
                m_weaponIcon.clear();
            }
            else
            {
                int toIndex = (int)weapon;
                // Weapons from a prop box go through setNextIcon; any other source sets the slot
                // directly with setCurrentIcon.
                if (source == WeaponSource.PropBox)
                {
                    m_weaponIcon.setNextIcon(toIndex-1);
                }
                else
                {
                    m_weaponIcon.setCurrentIcon(toIndex-1);
                }
            }
        }

        /// <summary> 触发危险提示 </summary>
        public void showWarning()
        {
            // Each call restarts the full duration, so repeated warnings extend the display
            // instead of stacking.
            m_warningTick                                    = m_warningTime;
            UIPages.M_Inst.m_playingUI.m_warning.enabled = m_warningTick > 0;
        }

        protected void updateDangerWaring()
        {
            if (m_warningTick > 0)
            {
                // The tick is clamped to 0 on expiry so the next showWarning starts from a clean
                // state.
                m_warningTick -= CYBEVIK_App.fixedDeltaTime;
                if (m_warningTick <= 0)
                {
                    m_warningTick                                    = 0;
                    UIPages.M_Inst.m_playingUI.m_warning.enabled = false;
                }
            }
        }

        public void showPerformance(PathTrend performType, float performValue)
        {
            if (m_currentPathTrend != performType)
            {
                m_currentPathTrend = performType;
                // Trend enum values are offset by one, so value 1 selects the first child and
                // icon. The icon is swapped only when the trend changes.
                int index = (int)m_currentPathTrend -1;
                CYBEVIK_NodeUtil.setChildActive(m_pathTrendView, index);
                m_pathTrendIcon = m_pathTrendIcons[index];
            }

            m_currentPerform = performValue;
            // At or above the warning level the icon is set green once. Below it,
            // updatePerformIcon takes over and pulses the icon every frame.
            if (m_currentPerform >= PhysicsMaster.M_Inst.m_performanceWarnLevel && m_pathTrendIcon != null)
            {
                m_pathTrendIcon.color = m_colorGreen;
            }
        }

        private void updatePerformIcon()
        {
            if (m_currentPerform < PhysicsMaster.M_Inst.m_performanceWarnLevel)
            {
                float flag = Time.realtimeSinceStartup;
                flag = Mathf.Repeat(flag, m_performFlashGap);
                float half = m_performFlashGap * 0.5f;
                // pct runs 1 to 0 to 1 over each period. Example with a gap of 1: at 0.25 s, |0.25
                // - 0.5| / 0.5 = 0.5 (halfway to white); at 0.5 s it is 0 (pure red).
                float pct = Mathf.Abs(flag-half) / half;
                if (m_pathTrendIcon != null)
                {
                    m_pathTrendIcon.color = Color.Lerp(m_colorRed, m_colorWhite, pct);
                }
            }
        }

        /// <summary> 设置电池百分比 </summary>
        public void showBattery(float newBatteryPct)
        {
            // The XOR is true only when the new and stored values fall on opposite sides of
            // m_batteryLow, so backgrounds and the flasher change just on a crossing. Because
            // m_batteryPct starts at 0, a first call at or above the level counts as a crossing
            // and one below it does not.
            if (newBatteryPct >= PhysicsMaster.M_Inst.m_batteryLow ^ m_batteryPct >= PhysicsMaster.M_Inst.m_batteryLow)
            {
                m_batteryBarBg.enabled     = newBatteryPct >= PhysicsMaster.M_Inst.m_batteryLow;                             // 设置显示的背景图片
                m_batteryBarBg_Low.enabled = newBatteryPct < PhysicsMaster.M_Inst.m_batteryLow;
                if (newBatteryPct < PhysicsMaster.M_Inst.m_batteryLow)
                {
                    m_batteryLowFlasher.startFlashLoop(3);
                }
                else
                {
                    m_batteryLowFlasher.stopFlashLoop();
                }
            }

            // Same crossing test against m_batteryVeryLow. The very-low flasher starts on the way
            // down and stops on the way back up.
            if (newBatteryPct < PhysicsMaster.M_Inst.m_batteryVeryLow ^ m_batteryPct < PhysicsMaster.M_Inst.m_batteryVeryLow)
            {
                if (newBatteryPct < PhysicsMaster.M_Inst.m_batteryVeryLow)
                {
                    m_batteryVeryLowFlasher.startFlashLoop(-1);
                }
                else
                {
                    m_batteryVeryLowFlasher.stopFlashLoop();
                }
            }
            // Stored after both tests so the next call compares against this value.
            m_batteryPct                 = newBatteryPct;
        }

        #endregion


        #region 流程

        public void StartAccount()
        {
            // The callback is set before starting, so the end of the countdown always reaches
            // OnReachEnd.
            m_accountDown.OnReachEnd = OnReachEnd;
            m_accountDown.startAccount();
        }

        private void OnReachEnd()
        {
            // Switching to Racing is what lets OnUpdate's clock advance, since it ticks only while
            // RacingMasters.InRacing holds.
            RacingMasters.SetState(RacingState.Racing);
        }

        #endregion


        #region 音效


        public void precacheBgMusic()
        {
            // Loads the current level's background music by its configured ID.
            AudioMaster.M_Inst.loadBgMusic(LevelMaster.M_Inst.CurrentLevelConfig.m_bgMusicID);
        }

        #endregion

        #region 暂停

        public void doPuase()
        {
            // Pausing is ignored before loading finishes and while the app is already paused, so
            // the pause page is not opened twice.
            if (!RacingMasters.ReachState(RacingState.AllLoaded))
                return;
            if (!CYBEVIK_App.Inst.m_GamePaused)
            {
                CYBEVIK_App.Inst.setAppPaused(true);
                UIPages.Inst.m_pausedUI.Open();
            }
        }

        #endregion

        #region AI调节参数

        protected void Debug_AdjustAIParams(float value)
        {
            // Reads the slider directly, so the argument and the slider value are the same number.
            VehicleMaster.M_Inst.SetAIAdjustParams(m_aiTotalAdjustSlider.value);
            m_aiTotalAdjustTxt.text = "AI等级调节:" + m_aiTotalAdjustSlider.value;
        }

        public void InitAdjustAIParams()
        {
            LevelConfig level = LevelMaster.M_Inst.CurrentLevelConfig;
            float adj = level.m_AIAdjustment.m_aiTotalAdjust;
            m_aiTotalAdjustTxt.text = "AI等级调节:"+adj;
            // Setting Slider.value fires onValueChanged when the value differs, which also pushes
            // adj to VehicleMaster through Debug_AdjustAIParams.
            m_aiTotalAdjustSlider.value = adj;
        }

        #endregion
    }
}
