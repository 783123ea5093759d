/*
 * A missile weapon that, while ready, keeps choosing a locked target among all vehicles, and its
 * ammo, which shows flame and smoke in flight and explodes at the target. Each candidate gets a
 * priority, and the highest one wins. The priority is zero for itself, for an unlockable target,
 * for a target outside the widened aim region, or while its own vehicle is camera-focused at
 * nearby LOD; otherwise it is the target's driving rank plus one. The current lock is kept unless
 * its priority falls to zero or m_lockTick changed during the base update.
 */
using System;
using System.Collections;
using Pro.Datas;
using Pro.Drive;
using Pro.Masters;
using UnityEngine;
using System.Collections.Generic;
using CYBEVIK.Data;
using CYBEVIK.Struct.Base;

namespace Pro.Prop
{
    /// <summary>
    /// 导弹武器/装备系统类
    /// </summary>
    public class Missle : TrackWeapon
    {
        [SerializeField]
        [Tooltip( "攻击距离" )]
        [Header( "攻击相关" )]
        protected float m_attackRange = 100.0f;

        [Tooltip( "攻击角度" )]
        [SerializeField]
        protected float m_attackAngle = 40.0f;

        /// <summary>
        /// Added to m_attackRange when checking candidates, so a vehicle can be locked slightly
        /// beyond the base range.
        /// </summary>
        [Tooltip( "锁定目标后，计算目标脱离时所附加的攻击距离范围" )]
        [Header( "目标相关" )]
        [SerializeField]
        protected float m_attackRangePlus = 6.0f;

        /// <summary>
        /// Added to m_attackAngle in the cosine test of inVehicleAimRegion.
        /// </summary>
        [SerializeField]
        [Tooltip( "锁定目标后，计算目标脱离时所附加的攻击角度范围" )]
        protected float m_attackAnglePlus = 1.0f;

        public Missle()
        {
        }

        public override void setData( CYBEVIK_Data data )
        {
            base.setData( data );
        }

        protected override void OnUpdate()
        {
            // The tick is saved before the base update so that a change made by it forces a full
            // search.
            float lastTick = m_lockTick;

            base.OnUpdate();

            // m_lockTick发生过变化，需要重新计算最优目标，再切换过去

            if ( m_state == LaunchState.ready )
            {
                bool relock = lastTick != m_lockTick;
                autoLockTarget( relock );
            }
        }

        protected virtual void autoLockTarget( bool relock )
        {
            WeaponOperator newTarget = m_lockedTarget;

            // A lock whose priority has fallen to zero is dropped, which triggers a search.
            if ( m_lockedTarget != null && getLockPriority( m_lockedTarget ) <= 0 )
                newTarget = null;

            if ( newTarget == null || relock )
            {
                // Only positive priorities replace newTarget, and the strict comparison keeps the
                // earlier vehicle on ties. If no vehicle scores above zero, newTarget keeps its
                // starting value.
                float maxPri = 0.0f;

                List<Vehicle> vehs = VehicleMaster.M_Inst.AllVehicles;

                foreach ( Vehicle vehicle in vehs )
                {
                    float pri = getLockPriority( vehicle.m_weaponOperator );

                    if ( pri > maxPri )
                    {
                        maxPri = pri;
                        newTarget = vehicle.m_weaponOperator;
                    }
                }
            }

            // Called every ready frame, even when the target is unchanged.
            changeLockTarget( newTarget );
        }

        /// <summary>
        /// 获取目标赛车的锁定攻击优先级
        /// </summary>
        protected float getLockPriority( WeaponOperator target )
        {
            // 空目标，或者目标是自己
            if ( target == null || target == m_operator )
                return 0f;

            // 目标不可争对
            if ( !target.canBeLocked() )
                return 0.0f;

            // 目标没有进入自己攻击范围
            float b = inVehicleAimRegion( target.m_vehicle, m_attackRangePlus, m_attackAnglePlus );
            if ( b <= 0.0f )
                return 0.0f;

            // No target is locked while the owner's vehicle is camera-focused at the Nearby LOD
            // state.
            if ( m_vehicle.isFoucedByCamera() && m_vehicle.m_lod.m_lodState == CYBEVIK.Util.CYBEVIK_LodState.Nearby )
                return 0.0f;

            // 根据排名决定攻击优先级
            return target.m_atRankDrving + 1;
        }

        /// <summary>
        /// 交通工具是否在瞄准区域之内，并返回计算出的瞄准比
        /// </summary>
        /// <param name="vehicle">目标交通工具</param>
        /// <param name="rangePlus">额外的范围</param>
        /// <param name="anglePlus">角度增重</param>
        /// <returns>瞄准比</returns>
        protected float inVehicleAimRegion( Vehicle vehicle, float rangePlus, float anglePlus )
        {
            Vector3 dstPos = vehicle.m_position;
            // The direction is measured from the ammo's position, while the distance is measured
            // along the path.
            Vector3 dir = dstPos - m_ammo.position;

            float d = LevelMaster.M_Inst.CurvyPath.getDis2Target( m_vehicle.m_pathDis, vehicle.m_pathDis );

            Vector3 dirN = dir.normalized;

            // Path distance must be positive and within range plus the margin; a path distance of
            // 0 or less returns 0.
            if ( d <= 0 || d > m_attackRange + rangePlus )
                return 0.0f;

            float a = UnityEngine.Vector3.Dot( m_vehicle.m_forwardDir, dirN );
            // With 40 + 1 degrees the cosine is about 0.755. A target straight ahead scores 0.245,
            // while one 45 degrees off has a dot of about 0.707, goes negative and returns 0.
            float result = a - Mathf.Cos( ( m_attackAngle + anglePlus ) * Mathf.Deg2Rad );

            return result < 0.0f ? 0 : result;
        }
    }

    public class MissleAmmo : TrackAmmo
    {
        [NonSerialized]
        [Tooltip( "尾焰" )]
        [Header( "特效相关" )]
        protected Transform m_TailFlame;

        [NonSerialized]
        [Tooltip( "尾烟" )]
        protected Transform m_Smoke;

        [NonSerialized]
        [Tooltip( "尾烟粒子" )]
        protected ParticleSystem m_SmokePS;

        [NonSerialized]
        [Tooltip( "尾烟粒子的原本发射速度" )]
        protected ParticleSystem.MinMaxCurve m_SmokePSRate;

        public MissleAmmo()
        {
        }

        protected override IEnumerator OnInitSelf()
        {
            // Runs only the first step of the base coroutine, then finds the effect nodes used by
            // every later method.
            base.OnInitSelf().MoveNext();

            m_TailFlame = CYBEVIK_NodeUtil.Find( "Effects/MissleFlame", m_transform );
            m_Smoke = CYBEVIK_NodeUtil.Find( "Effects/Smoke", m_transform );
            m_SmokePS = CYBEVIK_NodeUtil.MatchComponent<ParticleSystem>( "smokes", m_Smoke );

            // The original smoke rate is kept so that setFire can restore it after a hit has set
            // it to zero.
            m_SmokePSRate = m_SmokePS.emission.rate;

            yield return null;
        }

        public override void resetAmmo()
        {
            if ( !IsAllInited )
                return;

            base.resetAmmo();

            m_TailFlame.gameObject.SetActive( false );
            m_Smoke.gameObject.SetActive( false );
        }

        public override void setFire()
        {
            base.setFire();

            m_TailFlame.gameObject.SetActive( true );
            m_Smoke.gameObject.SetActive( true );

            ParticleSystem.EmissionModule evtPS = m_SmokePS.emission;
            // Restores the emission that setHitTarget turned off on the previous use.
            evtPS.rate = m_SmokePSRate;
        }

        protected override void setHitTarget()
        {
            base.setHitTarget();

            m_TailFlame.gameObject.SetActive( false );

            ParticleSystem.EmissionModule evtPS = m_SmokePS.emission;
            // Zero emission lets the smoke fade out, and isAttackingFinished waits until no
            // particles remain.
            evtPS.rate = new ParticleSystem.MinMaxCurve( 0 );

            // 造成一次爆炸

            MissleData md = m_data as MissleData;

            // The explosion is placed at the target vehicle, with m_posBeforeExp passed as the
            // second position.
            Vector3 pos = m_attackTarget.m_vehicle.m_position;
            WeaponUtil.DoExplosion( pos, m_posBeforeExp, WeaponType.Missle, md.getExpData() );

            m_weaponSys.successUsed();
        }

        public override bool isAttackingFinished()
        {
            if ( this.m_firedTime > this.m_fireTimeMax )
                return true;

            if ( m_firedTime > 5.0f && m_attackTarget == null )
                return true;

            if ( m_hasHitTarget )
            {
                // After a hit, the attack ends only when the last smoke particle has gone.
                if ( m_SmokePS.particleCount == 0 )
                    return true;
            }

            return false;
        }
    }
}
