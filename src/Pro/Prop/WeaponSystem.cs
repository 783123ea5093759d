/*
 * Base state machine for a weapon mounted on a vehicle, moving from chaos to ready, fired and
 * recycle. setState(ready) finds the owning operator and vehicle among the parents, loads the
 * weapon's data by type, resets the ammo and shows the object. The update moves to fired when the
 * operator's prop command is triggered, and to recycle once isAttackingFinished holds. Fire and
 * recycle notify the operator, and recycling hands the object back to WeaponsMaster and hides it.
 * For player vehicles, use is recorded at fire and success at the first successUsed call.
 */
using CYBEVIK.Data;
using CYBEVIK.Math;
namespace Pro.Prop
{
    using CYBEVIK;
    using CYBEVIK.Struct.Base;
    using CYBEVIK.Util.Debuger;
    using Datas;
    using Drive;
    using Level;
    using Masters;
    using UnityEngine;

    /// <summary>
    /// 武器系统
    /// </summary>
    public abstract class WeaponSystem : CYBEVIK_BehaviourBase
    {
        public enum LaunchState
        {
            /// <summary>
            /// 混沌状态。Chaos是混沌的意思。
            /// </summary>
            chaos,

            /// <summary>
            /// 准备发射状态
            /// </summary>
            ready,

            /// <summary>
            /// 开火状态
            /// </summary>
            fired,

            /// <summary>
            /// 回收状态
            /// </summary>
            recycle
        }

        [System.NonSerialized][Tooltip("当前节武器类型")] public WeaponType m_weaponType;
        [System.NonSerialized][Tooltip("当前节武器来源")] public WeaponSource m_weaponSrc;
        /// <summary>
        /// Found among the parents by setState(ready). OnFired and successUsed read m_isAI from it,
        /// so they need ready to have run first.
        /// </summary>
        [System.NonSerialized][Tooltip("当前武器所在的赛车对象")] public Vehicle m_vehicle;
        [System.NonSerialized][Tooltip("当前节点游戏对象")] public GameObject m_gameobject;

        /// <summary>
        /// 武器操作者
        /// </summary>
        [System.NonSerialized][Tooltip("武器操作者")]protected WeaponOperator m_operator; 

        /// <summary>
        /// 弹药主体
        /// </summary>
        [System.NonSerialized][Tooltip("弹药主体")]protected Transform m_ammo;

        /// <summary>
        /// 弹药组件
        /// </summary>
        [System.NonSerialized][Tooltip("弹药组件")] protected WeaponAmmo m_weaponAmmo;

        /// <summary>
        /// 弹药主体渲染器
        /// </summary>
        [System.NonSerialized][Tooltip("弹药主体渲染器")] protected MeshRenderer m_ammoRender;

        /// <summary>
        /// 弹药主体网格
        /// </summary>
        [System.NonSerialized][Tooltip("弹药主体网格")] protected Mesh m_ammoMesh;

        /// <summary>
        /// 静态底座
        /// </summary>
        [System.NonSerialized][Tooltip("静态底座")] protected Transform m_staticShelf;

        /// <summary>
        /// 是否完整，如果发射出去的弹药还未返回，则不完整
        /// </summary>
        [System.NonSerialized][Tooltip("是否完整，如果发射出去的弹药还未返回，则不完整")] protected bool m_isIntact = true;

        /// <summary>
        /// 当前的发射状态
        /// </summary>
        [System.NonSerialized][Tooltip("当前的发射状态")] protected LaunchState m_state = LaunchState.chaos;

        /// <summary>
        /// 弹药主体原始局部坐标
        /// </summary>
        [System.NonSerialized][Tooltip("弹药主体原始局部坐标")] protected Vector3 m_ammoOrgPos;

        /// <summary>
        /// 弹药主体原始局部旋转
        /// </summary>
        [System.NonSerialized][Tooltip("弹药主体原始局部旋转")] protected Vector3 m_ammoOrgRot;

        /// <summary>
        /// 是否完成武器系统的初始化
        /// </summary>
        [System.NonSerialized][Tooltip("是否完成武器系统的初始化")] protected bool m_weaponSysInited;

        /// <summary>
        /// 武器数据
        /// </summary>
        [System.NonSerialized][Tooltip("武器数据")] protected CYBEVIK_Data m_weaponData;


        /// <summary>
        /// Guards successUsed so the success stat is counted once for each ready; OnReady clears
        /// it.
        /// </summary>
        private bool m_successUsed = false;

        /// <summary>
        /// Runs once, on the first setState call. Both nodes are found by name among the children,
        /// and a missing ammo node leaves every ammo field unset.
        /// </summary>
        protected virtual void checkInitWeaponSys()
        {
            if(m_weaponSysInited)
            {
                return;
            }
            this.m_transform = this.transform;
            this.m_weaponSysInited = true;
            this.m_gameobject = this.gameObject;
            this.m_ammo = CYBEVIK_NodeUtil.Find("zhuti", this.m_transform, false);
            this.m_staticShelf = CYBEVIK_NodeUtil.Find("jiazi", this.m_transform, false, false);
            if (this.m_ammo != null)
            {
                this.m_weaponAmmo = this.m_ammo.GetComponent<WeaponAmmo>();
                this.m_ammoRender = this.m_ammo.GetComponent<MeshRenderer>();
                MeshFilter filter = this.m_ammo.GetComponent<MeshFilter>();
                if (filter != null)
                {
                    // MeshFilter.mesh gives this renderer its own mesh instance, so changes to
                    // m_ammoMesh leave the shared asset alone.
                    this.m_ammoMesh = filter.mesh;
                }
                // Kept so OnReady can put the ammo back to this local pose on every ready.
                this.m_ammoOrgPos = this.m_ammo.localPosition;
                this.m_ammoOrgRot = this.m_ammo.localEulerAngles;
            }
        }

        private void initData()
        {
            // Data is loaded on the first ready only; later ready calls reuse it.
            if (this.m_weaponData == null)
            {
                RootData rootData = DataRoot.M_Inst.m_data;
                CYBEVIK_Data weaponsData = rootData.getData("Weapons");
                // Subtracts one from the enum value, so a type whose value is 3 reads entry 2.
                int index = (int)this.m_weaponType - 1;
                this.setData(weaponsData.getData(index));

                if(this.m_weaponAmmo != null )
                {
                    this.m_weaponAmmo.setData(this.m_weaponData);
                }
            }
        }

        #region 实现虚函数

        public virtual void setData(CYBEVIK_Data data)
        {
            this.m_weaponData = data;
        }

        protected virtual void OnReady()
        {
            if(m_ammo != null)
            {
                this.m_ammo.localPosition = this.m_ammoOrgPos;
                this.m_ammo.localEulerAngles = this.m_ammoOrgRot;
                this.m_ammo.gameObject.SetActive(true);
            }

            if(this.m_staticShelf != null)
            {
                this.m_staticShelf.gameObject.SetActive(true);
            }
            // Cleared on each ready so the success stat can be recorded again for this use.
            m_successUsed = false;
        }

        protected virtual void OnFired()
        {
            //------------------测试数据记录-------------
            if (!m_vehicle.m_isAI)
            {
                // Only player vehicles are recorded. m_vehicle must already be set, which
                // setState(ready) does.
                LevelResult.Inst.useWeapon(m_weaponType); 
            }
        }

        protected virtual void OnRecycle()
        {
            // Hands the weapon back to WeaponsMaster before deactivating it.
            WeaponsMaster.M_Inst.Store(this);
            this.m_gameobject.SetActive(false);
            if(this.m_weaponAmmo != null )
            {
                this.m_weaponAmmo.OnRecycle();
            }
        }

        /// <summary>
        /// 一直更新
        /// </summary>
        protected override void OnUpdate()
        {
            // Only ready and fired move on here. Chaos and recycle wait for an outside
            // setState(ready).
            switch (this.m_state)
            {
                case LaunchState.ready:
                    {
                        // The command is only read here, not processed, so it stays triggered
                        // until someone calls process().
                        if (this.m_operator != null && this.m_operator.m_propCMD.isTriggered)
                        {
                            this.setState(LaunchState.fired);
                        }
                    }
                    break;
                case LaunchState.fired:
                    {
                        // The base version is true as soon as the weapon is fired, so a weapon
                        // that doesn't override it recycles on the next update.
                        if (this.isAttackingFinished())
                        {
                            this.setState(LaunchState.recycle);
                        }
                    }
                    break;
            }
        }
        #endregion

        public virtual void setState(LaunchState state)
        {
            // The lookup runs before the same-state check, so even a call that changes nothing
            // completes the init.
            this.checkInitWeaponSys();
            // Repeating the current state does nothing, so each transition's side effects run once
            // per change.
            if (this.m_state == state)
            {
                return;
            }

            this.m_state = state;

            switch (this.m_state)
            {
                case LaunchState.ready:
                    {
                        // Read again from the current parents on every ready.
                        this.m_operator = this.m_transform.GetComponentInParent<WeaponOperator>();
                        this.m_vehicle = this.m_transform.GetComponentInParent<Vehicle>();
                        // The data is loaded before OnReady, so overrides can use it there. The
                        // ammo reset and activation come after the override.
                        this.initData();
                        this.OnReady();
                        if(this.m_weaponAmmo != null )
                        {
                            this.m_weaponAmmo.resetAmmo();
                        }
                        this.m_gameobject.SetActive(true);
                        break;
                    }
                case LaunchState.fired:
                    {
                        if (this.m_weaponAmmo != null)
                        {
                            this.m_weaponAmmo.setFire();
                        }
                        this.OnFired();
                        // Requires the state to have passed through ready, where m_operator is
                        // set.
                        this.m_operator.OnWeaponFired(this.m_weaponType, this.m_weaponSrc);
                        break;
                    }
                case LaunchState.recycle:
                    {
                        // OnRecycle runs before the operator hears that the work has ended; in
                        // ProcessWeaponSystem it also resets the work span.
                        this.OnRecycle();
                        this.m_operator.OnWeaponWorkEnd(this.m_weaponType, this.m_weaponSrc);
                        break;
                    }
            }
        }

        #region 封装

        public virtual bool isFired()
        {
            // Relies on the enum order chaos < ready < fired < recycle, so a recycled weapon also
            // counts as fired.
            return this.m_state >= LaunchState.fired;
        }

        protected virtual bool isAttackingFinished()
        {
            return this.m_state >= LaunchState.fired;
        }

        public virtual bool isRecycled()
        {
            return this.m_state >= LaunchState.recycle;
        }

        public abstract bool aiFireRightTime();

        public void setIntact(bool isIntact)
        {
            this.m_isIntact = isIntact;
        }

        public bool isIntact()
        {
            return this.m_isIntact;
        }

        public void successUsed()
        {
            // Records success at most once between ready calls. Like OnFired, it needs m_vehicle
            // to be set.
            if (!this.m_successUsed)
            {
                this.m_successUsed = true;
                if (!m_vehicle.m_isAI)
                {
                    LevelResult.Inst.useWeaponSuccess(this.m_weaponType);
                }
            }
       }

        public WeaponAmmo Ammo
        {
            get
            {
                return this.m_weaponAmmo;
            }
        }
        #endregion
    }
}
