/*
 * Barriers that a vehicle knocks away. On the first contact, a resting barrier starts flying and
 * takes its launch velocity, spin and gravity from the hitting vehicle's speed and the manager's
 * tuning values, and the vehicle gets a push the opposite way. BarriersManager holds the shared
 * tuning and creates one BarrierInst for each collider under it. OnFly then moves and turns the
 * barrier by the frame's delta time, using the values set in OnCollided.
 */
namespace Pro.Prop
{
    using Drive;
    using Masters;
    using UnityEngine;
    using CYBEVIK;
    using CYBEVIK.Math;
    using CYBEVIK.App;

    /// <summary>
    /// 道具组件
    /// </summary>
    public class BarrierInst : BlockBase
    {

        /// <summary>
        /// 碰撞弹飞后用于旋转轴
        /// </summary>
        [System.NonSerialized][Tooltip("碰撞弹飞后用于旋转轴")] public Vector3 m_rotateAxis;

        /// <summary>
        /// 碰撞弹飞后用于旋转角速度
        /// </summary>
        [System.NonSerialized][Tooltip("碰撞弹飞后用于旋转角速度")] public float m_rotateVel;

        /// <summary>
        /// 碰撞弹飞后用于飞离的速度
        /// </summary>
        [System.NonSerialized][Tooltip("碰撞弹飞后用于飞离的速度")] public Vector3 m_flyVel;

        /// <summary>
        /// 碰撞弹飞后的重力影响
        /// </summary>
        [System.NonSerialized][Tooltip("碰撞弹飞后的重力影响")] public Vector3 m_gravity;

        /// <summary>
        /// Set in OnInit by casting the manager passed in, so that manager must be a
        /// BarriersManager or the cast throws. OnCollided reads all its tuning values from here.
        /// </summary>
        private BarriersManager m_manager;
        
        public override void OnInit(Transform _transform, BlocksManager manager)
        {
            base.OnInit(_transform, manager);
            this.m_manager = (BarriersManager)manager;
        }

        public override void OnFly()
        {
            float deltaT = CYBEVIK_App.deltaTime;  
            // Gravity is added to the velocity as a fixed term and does not build up over time, so
            // the barrier moves at the combined velocity; e.g. flyVel (0,30,0) plus gravity
            // (0,-9.8,0) moves it 20.2 units per second upward.
            this.m_currentPos += (m_flyVel + m_gravity) * deltaT;
            // The new rotation is multiplied on the left, so the spin axis is taken in world
            // space. AngleAxis takes degrees, so m_rotateVel is in degrees per second.
            this.m_currentRot =  Quaternion.AngleAxis(this.m_rotateVel * deltaT, this.m_rotateAxis) * m_currentRot;
            this.appplyCurrentTransform();
        }

        /// <summary>
        /// 碰撞了什么
        /// </summary>
        /// <param name="collider"></param>
        public override void OnCollided(Collider collider)
        {
            // Only a resting barrier reacts, so further contacts while it flies are ignored.
            if (this.m_state == FlyState.stay)
            {
                // This is set before the vehicle lookup, so contact with a collider that maps to
                // no vehicle also starts the flight.
                this.m_state = FlyState.flying;
                Vehicle vehicle = VehicleMaster.M_Inst.getVehicle(collider);
                if (vehicle != null)
                {
                    // The two cross products with the vehicle's up vector drop the vertical part
                    // of the offset and leave a horizontal direction from the vehicle to the
                    // barrier; e.g. up (0,1,0) and offset (2,5,0) give (0,0,-2), then (2,0,0).
                    Vector3 offset = Vector3.Cross(vehicle.m_gravityUp, this.m_orgPos - vehicle.m_position);
                    offset = Vector3.Cross(offset, vehicle.m_gravityUp);
                    //计算方向
                    float speed = Mathf.Max(vehicle.m_velSize * this.m_manager.m_velMul, this.m_manager.m_velMin);
                    // If the barrier lies on the vehicle's up axis, the offset is zero and
                    // normalized returns zero, which leaves only the up component below.
                    Vector3 dir = offset.normalized;

                    // The horizontal direction is weighted by a random 3 to 5 against one unit of
                    // up, which gives a shallow upward launch. The result is normalized and scaled
                    // by speed over mass; e.g. velSize 40, m_velMul 1 and m_velMin 50 give speed
                    // 50, and mass 2 gives a launch speed of 25.
                    this.m_flyVel = (dir * CYBEVIK_Math.Random(3f, 5f) + vehicle.m_gravityUp).normalized * speed / this.m_manager.m_mass;
                    this.m_gravity = vehicle.m_gravityDown * this.m_manager.m_gravity;

                    //计算旋转
                    this.m_rotateAxis = Vector3.Cross(vehicle.m_gravityUp, this.m_flyVel);
                    // The spin rate grows with vehicle speed divided by mass, with m_rotMin as the
                    // floor. The axis set just above is perpendicular to both up and the flight
                    // velocity.
                    this.m_rotateVel = Mathf.Max(vehicle.m_velSize * this.m_manager.m_rotMul / this.m_manager.m_mass, this.m_manager.m_rotMin);

                    this.rememberCurrentTransform();
                    //第二步--产生应力
                    if(vehicle.isFoucedByCamera())
                    {
                        vehicle.playCrashSound(1f);
                    }
                    
                    // Push strength is mass × vehicle speed × m_vel2Force; e.g. mass 1, speed 40
                    // and factor 2 give 80.
                    float forceSize = this.m_manager.m_mass * vehicle.m_velSize * this.m_manager.m_vel2Force;
                    Vector3 forceDir = dir * (-1 * forceSize); //赛车受到的力与障碍物飞转的方向相反
                    // ForceMode.Acceleration ignores the rigidbody's mass, so every vehicle gets
                    // the same change in speed. The push points against the barrier's horizontal
                    // flight direction.
                    vehicle.m_rigidBody.AddForce(forceDir, ForceMode.Acceleration);
                }
            }
        }
    }

    /// <summary>
    /// 障碍管理器
    /// </summary>
    [ExecuteInEditMode]
    public class BarriersManager : BlocksManager
    {
        /// <summary>
        /// 障碍碰撞之后的最小飞行速度
        /// </summary>
        [Tooltip("障碍碰撞之后的最小飞行速度")][SerializeField] public float m_velMin = 50f;

        /// <summary>
        /// 障碍碰撞之后的最小旋转角速度
        /// </summary>
        [Tooltip("障碍碰撞之后的最小旋转角速度")] [SerializeField] public float m_rotMin = 50f;

        /// <summary>
        /// 障碍碰撞之后的飞行速度叠乘参数
        /// </summary>
        [Tooltip("障碍碰撞之后的飞行速度叠乘参数")] [SerializeField] public float m_velMul = 1f;

        /// <summary>
        /// 障碍碰撞之后的旋转角速度叠乘参数
        /// </summary>
        [Tooltip("障碍碰撞之后的旋转角速度叠乘参数")] [SerializeField] public float m_rotMul = 1f;

        /// <summary>
        /// 碰撞之后飞行时的模拟重力
        /// </summary>
        [Tooltip("障碍碰撞之后飞行时的模拟重力参数")] [SerializeField] public float m_gravity = CYBEVIK.Physical.CYBEVIK_Physics.GravitySize;

        /// <summary>
        /// 碰撞之后飞行时的模拟质量
        /// </summary>
        [Tooltip("障碍的模拟质量")][SerializeField] public float m_mass = 1f;

        /// <summary>
        /// 赛车碰撞速度转换成反向作用力的系数
        /// </summary>
        [Tooltip("赛车碰撞速度转换成反向作用力的系数")][SerializeField] public float m_vel2Force = 2f;

        /// <summary>
        /// Factory hook used by BlocksManager, so each PropCollider child gets a BarrierInst.
        /// </summary>
        protected override BlockBase getNewBlackInst()
        {
            return new BarrierInst();
        }
    }
}
