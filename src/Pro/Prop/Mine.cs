/*
 * A mine weapon and its ammo. Mine lets the AI fire only with a rank percent below 0.6 and near
 * the path center, and when fired it stores itself with WeaponsMaster and hides its shelf.
 * MineAmmo runs a state machine: SetOnTop has no physics, and Dropping adds a temporary Rigidbody
 * pushed away from the path up direction. Dropping becomes Dropped once the mine has touched
 * drivable ground and almost stopped. Dropped arms a trigger, and any trigger entry moves through
 * Trigered, which explodes, into Bombed.
 */
using System;
using UnityEngine;
using System.Collections;
using CYBEVIK.Struct.Base;
using CYBEVIK.Struct.Alg.FSM;
using Pro.Drive;
using Pro.Datas;
using CYBEVIK.Data;
using Pro.Masters;

namespace Pro.Prop
{
    /// <summary>
    /// 地雷武器/装备系统类
    /// </summary>
    public class Mine : WeaponSystem
    {
        /// <summary>
        /// Compared with the absolute offset from the path center, so both sides of the road count.
        /// </summary>
        [Range( 0, 100 )]
        [Tooltip( "AI放置地雷时距离道路中心的最大距离" )]
        [SerializeField]
        public float m_maxDisOnSet = 5.0f;

        public Mine()
        {
        }

        public override void setData( CYBEVIK_Data data )
        {
            base.setData( data );
        }

        public override bool aiFireRightTime()
        {
            float rankP = m_vehicle.m_weaponOperator.getRankPercent();
            // For example, a rank percent of 0.6 or higher blocks firing, and 0.59 passes this
            // check.
            if ( rankP >= 0.6f )
                return false;

            float r = m_vehicle.m_relToPathCenter;
            if ( Mathf.Abs( r ) > m_maxDisOnSet )
                return false;

            return true;
        }

        protected override void OnFired()
        {
            base.OnFired();

            WeaponsMaster.M_Inst.Store( this );

            if ( m_staticShelf != null )
                m_staticShelf.gameObject.SetActive( false );
        }

        protected override bool isAttackingFinished()
        {
            // Both conditions are required: the launch state must be fired and the ammo must
            // report finished. The cast assumes the ammo is a MineAmmo.
            return m_state >= LaunchState.fired &&
                ( ( MineAmmo )m_weaponAmmo ).isAttackingFinished();
        }
    }

    public class MineAmmo : WeaponAmmo
    {
        [NonSerialized]
        [Tooltip( "Effects节点" )]
        protected Transform m_effects;

        [NonSerialized]
        [Tooltip( "刚体" )]
        protected Rigidbody m_rigidbody;

        [NonSerialized]
        [Tooltip( "碰撞体" )]
        protected Collider m_collider;

        [NonSerialized]
        [Tooltip( "重力方向" )]
        protected Vector3 m_gravityDir;

        [NonSerialized]
        [Tooltip( "是否曾经碰撞到地面" )]
        protected bool m_collidedGround;

        [NonSerialized]
        [Tooltip( "初始位置" )]
        protected Vector3 m_initPos;

        [NonSerialized]
        [Tooltip( "初始旋转" )]
        protected Quaternion m_initRot;

        [Header( "攻击计算" )]
        [SerializeField]
        [Tooltip( "初始向上的速度" )]
        [Range( 0, 100 )]
        protected float m_initUpVel = 3;

        [SerializeField]
        [Tooltip( "下落使用力量" )]
        [Range( 0, 100 )]
        protected float m_dropDownForce = 5.0f;

        [SerializeField]
        [Tooltip( "下落后的缩放倍率" )]
        [Range( 0, 100 )]
        protected float m_dropDownScale = 5.0f;

        /// <summary>
        /// Holds the mine's phases, and each phase's OnOpen and OnUpdate handlers are set up in
        /// initCtrl.
        /// </summary>
        CYBEVIK_FSM<MineState> m_stateCtl = new CYBEVIK_FSM<MineState>();

        public MineAmmo()
        {
        }

        protected override IEnumerator OnInitSelf()
        {
            m_collider = GetComponent<Collider>();

            // The local pose is captured before initCtrl, because the SetOnTop handler restores
            // it.
            m_initPos = m_transform.localPosition;
            m_initRot = m_transform.localRotation;

            m_effects = CYBEVIK_NodeUtil.Find( "Effects", m_transform );
            initCtrl();

            return base.OnInitSelf();
        }

        protected void initCtrl()
        {
            // 放在地上的时候

            m_stateCtl.StateOf( MineState.SetOnTop ).OnOpen += delegate()
            {
                // The ground flag is cleared so that a new drop must touch ground again before it
                // can settle.
                m_collidedGround = false;

                if ( m_rigidbody != null )
                {
                    // Removing the Rigidbody and disabling the collider let the mine ride on the
                    // vehicle without physics.
                    GameObject.DestroyImmediate( m_rigidbody );
                    m_rigidbody = null;
                }

                m_collider.enabled = false;

                m_transform.localPosition = m_initPos;
                m_transform.localRotation = m_initRot;

                m_transform.localScale = Vector3.one;

                m_effects.gameObject.SetActive( false );
            };

            // 下落的时候

            m_stateCtl.StateOf( MineState.Dropping ).OnOpen += delegate()
            {
                // The Rigidbody is added only when absent, so repeated drops do not stack
                // components.
                if ( m_rigidbody == null )
                    m_rigidbody = gameObject.AddComponent<Rigidbody>();

                m_collider.enabled = true;
                m_collider.isTrigger = false;

                // Gravity points opposite the owner's path up direction. The initial velocity is
                // gravityDir * -m_initUpVel, which is 3 units per second along path up, so the
                // mine first pops upward.
                m_gravityDir = -m_weaponSys.m_vehicle.m_PathUpDir;

                // 初始重力速度

                m_rigidbody.velocity = m_gravityDir * -m_initUpVel;
                // The mine is enlarged while falling and goes back to normal size in SetOnTop.
                m_transform.localScale = Vector3.one * m_dropDownScale;
            };

            // Each frame either settles the mine, once it has touched ground and moves at 0.01 or
            // less, or keeps adding a constant acceleration of m_dropDownForce along the gravity
            // direction.
            m_stateCtl.StateOf( MineState.Dropping ).OnUpdate += delegate()
            {
                // 更新碰撞情况

                if ( m_collidedGround && ( m_rigidbody.velocity.magnitude <= 0.01f ) )
                {
                    m_stateCtl.SetState( MineState.Dropped );
                }
                else
                {
                    // 施加恒定的下落力量

                    Vector3 f = m_dropDownForce * m_gravityDir;
                    m_rigidbody.AddForce( f, ForceMode.Acceleration );
                }
            };

            // 已经落地的时候

            m_stateCtl.StateOf( MineState.Dropped ).OnOpen += delegate()
            {
                if ( m_rigidbody != null )
                {
                    // Removing the Rigidbody freezes the mine where it landed.
                    GameObject.DestroyImmediate( m_rigidbody );
                    m_rigidbody = null;
                }

                m_effects.gameObject.SetActive( true );

                // The collider becomes a trigger so that overlaps reach OnTriggerEnter.
                m_collider.isTrigger = true;
            };

            m_stateCtl.StateOf( MineState.Trigered ).OnOpen += delegate()
            {
                m_effects.gameObject.SetActive( false );

                MineData md = m_data as MineData;

                Vector3 pos = m_transform.position;
                // The explosion is centered on the mine, and the same position is passed for both
                // position arguments.
                WeaponUtil.DoExplosion( pos, pos, WeaponType.Mine, md.getExpData() );

                if ( m_weaponSys.m_vehicle.m_abilityOperator != null )
                    m_weaponSys.m_vehicle.m_abilityOperator.checkPassiveAbilities( AbilityWorkCondition.OnMineBombed, null);

                // Trigered is left within its own OnOpen, so Bombed is the state that
                // isAttackingFinished then sees.
                m_stateCtl.SetState( MineState.Bombed );

                setHitTarget();
                // Marks the hit and reports the use to the weapon system once the explosion has
                // been started.
                m_weaponSys.successUsed();
            };

            m_stateCtl.SetState( MineState.SetOnTop );
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            // This update is what runs the Dropping handler's per-frame force and landing check.
            m_stateCtl.Update();
        }

        public override void resetAmmo()
        {
            if ( !IsAllInited )
                return;

            base.resetAmmo();

            // Returns the mine to its stored pose on the vehicle with physics and effects off.
            m_stateCtl.SetState( MineState.SetOnTop );
        }

        public override void setFire()
        {
            base.setFire();

            m_stateCtl.SetState( MineState.Dropping );
        }

        public override bool isAttackingFinished()
        {
            // The attack is finished after a hit once the state is Bombed, or when the fire time
            // exceeds the maximum, whatever the state.
            bool b = ( m_hasHitTarget &&
                m_stateCtl.CurrentStateID() == MineState.Bombed )
                || ( m_firedTime > m_fireTimeMax );

            if ( b )
                Debug.Log( "finished" );

            return b;
        }

        #region 碰撞函数

        protected void OnCollisionEnter( Collision col )
        {
            if ( !m_collidedGround )
            {
                int layer = col.gameObject.layer;

                // The mask test uses one bit per layer: layer 8 checks bit value 256, and only
                // drivable layers set the ground flag.
                if ( ( PhysicsMaster.M_Inst.m_canDriveMaskFlag & ( 1 << layer ) ) != 0 )
                {
                    m_collidedGround = true;
                }
            }
        }

        /// <summary>
        /// 触发器进入内部的时候
        /// </summary>
        public void OnTriggerEnter(Collider collider)
        {
            // Only a landed mine explodes, so trigger entries while on the vehicle, falling or
            // already exploded are ignored.
            if ( m_stateCtl.CurrentStateID() == MineState.Dropped )
                m_stateCtl.SetState( MineState.Trigered );
        }

        #endregion
    }
}
