/*
 * Runs a vehicle's abilities during a race. OnPreInit finds the parent Vehicle, hooks its reset
 * and rank-change events to passive checks and builds the ability command. initAbilities then
 * creates one ability object per name in the pack data, keeps passive ones in a list checked by
 * condition and hands active ones to an AbilityController. Each racing frame, OnUpdate feeds
 * elapsed time to time-based passives, blinks queued triggered abilities and fires the active
 * ability on command, while a static registry lets CheckPassiveAbilities reach every live
 * operator.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CYBEVIK;
using CYBEVIK.Data;
using CYBEVIK.Struct.Base;
using Pro.Masters;
using Pro.UI;
using Pro.Drive;
using Pro.Datas;

namespace Pro.Prop
{
    public class AbilityOperator : CYBEVIK_BehaviourBase
    {
        /// <summary>
        /// 图标闪烁控制器
        /// </summary>
        [NonSerialized, Tooltip("图标闪烁控制器")]
        AbilityBlinker m_blinker;

        /// <summary>
        /// 当前赛车的技能攻击命令
        /// </summary>
        [NonSerialized, Tooltip("当前赛车的技能攻击命令")]
        public UserCommand m_abilityCMD = null;

        /// <summary>
        /// 主动技能控制器
        /// </summary>
        [NonSerialized, Tooltip("主动技能控制器")]
        AbilityController m_activeContoller = null;

        protected Vehicle m_vehicle;

        /// <summary>
        /// Passive abilities still waiting to work; an entry is removed once its checkDoWork
        /// returns true.
        /// </summary>
        List<Ability_Passive> m_passiveAbilities = new List<Ability_Passive>();
        /// <summary>
        /// Abilities that fired since the last racing update; each racing frame drains them into
        /// the blinker.
        /// </summary>
        protected List<AbilityBase> m_trigeredAbilities = new List<AbilityBase>();
        public AbilityOperator()
        {
            
        }

        protected override void OnPreInit()
        {
            base.OnPreInit();
            // The operator sits under a Vehicle, and the event hooks below need that Vehicle, so
            // it is looked up first.
            m_vehicle = GetComponentInParent<Vehicle>();
            m_vehicle.OnResetPosition += delegate()
            {
                
                checkPassiveAbilities(AbilityWorkCondition.OnVehilceReset);
            };
            //处理名次变化的触发
            m_vehicle.m_weaponOperator.OnRankChanged += delegate (int rankFrom, int rankTo)
            {
                // Passes only the new rank, as the CP_Int that Ability_Passive reads.
                checkPassiveAbilities(AbilityWorkCondition.OnRankNotAt, new CP_Int().setValue(rankTo));
            };

            // Player vehicles get a command named "Ability". AI vehicles get one built from a
            // float, and OnUpdate calls Update only on the player command.
            if (!m_vehicle.m_isAI)
            {
                m_abilityCMD = new UserCommand("Ability");
            }
            else
            {
                m_abilityCMD = new UserCommand(0.5f);
            }
            
        }

        protected override void OnUpdate()
        {
            // Outside a race nothing happens. Inside a race, time-based passives get the frame's
            // delta time, which becomes a CP_Float through ConditionParam's implicit operator.
            if (RacingMasters.InRacing)
            {
                //处理持续有效的trigger：例如：出边界时间
                checkPassiveAbilities(AbilityWorkCondition.OnPassedTime, CYBEVIK.App.CYBEVIK_App.deltaTime);
                //如果有需要闪烁的图标，那么进行闪烁
                if (m_trigeredAbilities.Count>0)
                {
                    // The list fills only through the OnTrigger handler attached in initAbilities,
                    // the same method that creates m_blinker. At most five abilities get icons,
                    // and the list is cleared either way, so any extra entries are dropped.
                    m_blinker.show(m_trigeredAbilities.ToArray());
                    m_trigeredAbilities.Clear();
                }

                if (!m_vehicle.m_isAI)
                {
                    m_abilityCMD.Update();
                }
         
                if (m_abilityCMD.isTriggered)
                {
                    if (m_activeContoller != null)
                    {
                        // With no active ability there is no controller, but the command is still
                        // processed.
                        m_activeContoller.tryActive();
                    }
                    m_abilityCMD.process();
                }
                
            }
        }



        /// <summary>
        /// Registers first, so the operator joins global checks even when a lookup below returns
        /// early. Each name in m_usingAbilities is looked up under "Abilities/"; unknown names and
        /// types with no case below are skipped, and a repeated name builds a second instance. The
        /// blinker is created only when both the "Abilities" data and the pack list exist.
        /// </summary>
        public void initAbilities()
        {
            RegisterOperator(this);
            var dataRoot = DataRoot.M_Inst.m_data;
            CYBEVIK_Data data = dataRoot.getData("Abilities");
            if(data == null) { return; }
            string[] pack = dataRoot.m_PackData.m_usingAbilities;
            var cnt = data.getChildCount();
            if(pack == null) { return; }
            for(int i=0;i< pack.Length;i++)
            {
                    string name = pack[i];
                    var abilityData = dataRoot.getData<Data_AbilityBase>("Abilities/" + name);

                    if (abilityData == null) { continue; }

                    AbilityType iType = abilityData.getAbilityType();
                    AbilityBase ability = null;
                    //Factory
                    switch (iType)
                    {
                        case AbilityType.BurstDrive:
                            {
                                ability = new BurstDrive();
                                break;
                            }
                        case AbilityType.AddProperty:
                            {
                                ability = new AddProperty();
                                break;
                            }
                        case AbilityType.AddMaxSpeed:
                            {
                                ability = new AddMaxSpeed();
                                break;
                            }
                        case AbilityType.GotWeapon:
                            {
                                ability = new GotWeapon();
                                break;
                            }
                        case AbilityType.AdvanceBurstBurnRate:
                            {
                                ability = new AdvanceBurstBurnRate();
                                break;
                            }
                        case AbilityType.AdvanceBurstFuelFull:
                            {
                                ability = new AdvanceBurstFuelFull();
                                break;
                            }
                        case AbilityType.AdvanceWeapon:
                            {
                                ability = new AdvanceWeapon();
                                break;
                            }
                        case AbilityType.GotCoin:
                            {
                                ability = new GotCoin();
                                break;
                            }
                        case AbilityType.AddCoinRate:
                            {
                                ability = new AddCoinRate();
                                break;
                            }
                        // AddPropWorkTime builds an AdvanceCurrentWeapon, which extends the held
                        // weapon's work time.
                        case AbilityType.AddPropWorkTime:
                            {
                                ability = new AdvanceCurrentWeapon();
                                break;
                            }
                        case AbilityType.Teleport:
                            {
                                ability = new Teleport();
                                break;
                            }
                        case AbilityType.Shield:
                            {
                                ability = new Shield();
                                break;
                            }
                    }

                    if(ability != null)
                    {
                        ability.setData(abilityData);
                        ability.init(this);
                        // Passive or active is decided by the data, not the class. If the class
                        // does not match, the as-cast yields null, and checkPassiveAbilities skips
                        // null entries.
                        if(abilityData.isPassive())
                        {
                            m_passiveAbilities.Add(ability as Ability_Passive);
                        }
                        else
                        {
                            initActiveContoller(ability as Ability_Active);
                        }

                        // Every built ability, passive or active, reports through
                        // OnAbilityTriggered so it can blink.
                        ability.OnTrigger += OnAbilityTriggered;
                    }
            }
            m_blinker = new AbilityBlinker();
            m_blinker.init(m_transform);
        }

        /// <summary>
        /// 初始化操控单元
        /// </summary>
        /// <param name="ability"></param>
        protected void initActiveContoller(Ability_Active ability)
        {
            // Each operator adds one AbilityController and reuses it; every active ability in the
            // pack is passed to it in turn.
            if(m_activeContoller == null)
            {
                m_activeContoller = gameObject.AddComponent<AbilityController>();
            }

            UnityEngine.UI.Image img = null;
            // Only player vehicles show the UI ability slot; AI vehicles pass a null Image.
            if (!m_vehicle.m_isAI)
            {
                RectTransform rt = UIPages.Inst.m_playingUI.m_abilityIcon;
                rt.gameObject.SetActive(true);

                img = rt.FindChild("Icon").GetComponent<UnityEngine.UI.Image>();
            }
            m_activeContoller.setAbility(ability, img);
        }

        /// <summary>
        /// 在技能生效过程中，如果有效果产生那么就保存一下，再特定的环节添加闪烁
        /// </summary>
        /// <param name="ability"></param>
        protected void OnAbilityTriggered(AbilityBase ability)
        {
            // Null is ignored. Queued abilities wait for the next racing OnUpdate to blink.
            if(ability != null)
            {
                m_trigeredAbilities.Add(ability);
            }
        }

        /// <summary>
        /// 检查被动能力发动情况
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="cps_current"></param>
        public void checkPassiveAbilities(AbilityWorkCondition condition, ConditionParam cps_current = null)
        {
            // Only abilities whose m_condition matches are asked. cps_current is null for events
            // without a value, such as vehicle reset and global checks.
            for(int i=0;i< m_passiveAbilities.Count;i++)
            {
                Ability_Passive ability = m_passiveAbilities[i];

                if(ability!= null && condition == ability.m_condition)
                {
                    bool bResult = ability.checkDoWork(m_vehicle, cps_current);
                    if(bResult)
                    {
                        // After a removal the index steps back, so the element that slid into slot
                        // i is not skipped. With [A, B, C] and A finished at i = 0, i becomes -1,
                        // then 0 again for B.
                        m_passiveAbilities.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Static, so it is shared by all vehicles. Operators join through RegisterOperator and
        /// leave in OnDestroy.
        /// </summary>
        static List<AbilityOperator> M_AllOperators = new List<AbilityOperator>();
        /// <summary>
        /// 注册技能持续触发单元
        /// </summary>
        /// <param name="_operator"></param>
        public static void RegisterOperator(AbilityOperator _operator)
        {
            // Duplicates are ignored, so an operator is registered only once however often it
            // registers.
            if(!M_AllOperators.Contains(_operator))
            {
                M_AllOperators.Add(_operator);
            }
        }

        /// <summary>
        /// 全局检查事件
        /// </summary>
        /// <param name="condition"></param>
        public static void CheckPassiveAbilities(AbilityWorkCondition condition)
        {
            // Checks every registered operator with no condition parameter.
            foreach(AbilityOperator operat in M_AllOperators)
            {
                operat.checkPassiveAbilities(condition);

            }
        }

        void OnDestroy()
        {
            // Removed so global checks stop reaching a destroyed operator.
            M_AllOperators.Remove(this);
        }
    }
}
