/*
 * Slows vehicles and clears their nitro while they are inside the trigger, and can push them with
 * a wind force aligned to the track path. Governor calls OnUnitUpdate each physics step for every
 * tracked vehicle. Entering switches on the chosen environment effect. Leaving queues the unit,
 * and OnRecycleUnit switches the effect off and pools the unit.
 */
using Pro.Drive;
using Pro.Masters;
using UnityEngine;

namespace Pro.Prop
{
    /// <summary>
    /// 减速器
    /// 穿过此物体，将会降速
    /// 有两个级别的降速等级
    /// </summary>
    public class Decelerator : Governor
    {
        [Range(0, 1)][SerializeField][Tooltip("减速百分比")]
        protected float m_envDevVelPct = 0.1f;
        [Range(0, 100)][Tooltip("减速使用最大力量")]
        [SerializeField]protected float m_EvnDecVelForce = 50;

        [SerializeField][Tooltip("减速使用的环境特效触发类型")]
        public EnvEffectTriggerType m_envEffectTriggerType = EnvEffectTriggerType.SandDust_Region;
        [Tooltip("风力")]
        [SerializeField]protected Vector2 m_WindForce = CYBEVIK.Math.CYBEVIK_TransformUtil.Vector2_zero;


        protected override void OnUnitUpdate(GovernUnit governUnit)
        {
            var car = governUnit.m_vehicle;
            if (governUnit.m_inTrigger)
            {
                // The vehicle turns m_envDevVelPct into a factor. Zero or less means no braking
                // this step.
                float devPct = car.getDecForcePercent(m_envDevVelPct);
                if (devPct>0)
                {
                    // For example, a factor of 0.4 with m_EvnDecVelForce 50 gives an acceleration
                    // of 20 along the car's local back.
                    var _forcePercent=m_EvnDecVelForce * devPct;
                    Vector3 force_back = _forcePercent * Vector3.back;
                    car.m_rigidBody.AddRelativeForce(force_back, ForceMode.Acceleration);//速度逐渐变小，但永远不会减到0  
                }

                // x pushes along the path's right direction and y along its forward direction,
                // whatever way the car is facing.
                if (m_WindForce.x!=0 || m_WindForce.y!=0)// 增加上风力
                {
                    var forceZ = car.m_PathForwardDir * m_WindForce.y;
                    var forceX = car.m_PathRightDir * m_WindForce.x;
                    var indForce = forceZ + forceX;
                    car.m_rigidBody.AddForce(indForce, ForceMode.Acceleration);
                }
                // Runs every physics step while inside, so nitro cannot build up in the zone.
                car.m_motor.m_nitroBar.clearAllNitro();//清空氮气
            }

            // Removal happens on the first physics step after exit, with no spin phase.
            if (!governUnit.m_inTrigger)// 离开触发盒子了
            {
                toRemoveList.Add(governUnit);
            }
        }

        protected override void OnUnitEnter(GovernUnit governUnit)
        {
            governUnit.m_vehicle.m_envEffectTrigger.toogle(m_envEffectTriggerType, true);
        }

        protected override void OnUnitExit(GovernUnit governUnit)
        {
        }

        protected override void OnRecycleUnit(GovernUnit governUnit)
        {
            governUnit.m_vehicle.m_envEffectTrigger.toogle(m_envEffectTriggerType, false);
            governUnit.recycle();
        }
    }
}
