/*
 * Coins collected by player vehicles. On contact with a non-AI vehicle, a resting coin starts
 * flying, plays the coin sound and credits the current level's big-coin value to that vehicle's
 * weapon operator. GoldsManager supplies the rise speeds used in OnFly and creates one GoldInst
 * for each collider.
 */
namespace Pro.Prop
{
    using Drive;
    using Masters;
    using UnityEngine;
    using Level;
    using CYBEVIK;
    using CYBEVIK.Math;
    using CYBEVIK.App;

    /// <summary>
    /// 金币组件
    /// </summary>
    public class GoldInst : BlockBase
    {
        /// <summary>
        /// Set in OnInit by casting the manager passed in, so that manager must be a GoldsManager.
        /// </summary>
        private GoldsManager m_manager;

        public override void OnInit(Transform _transform, BlocksManager manager)
        {
            base.OnInit(_transform, manager);
            this.m_manager = (GoldsManager)manager;
        }

        public override void OnFly()
        {
            // The coin rises along the up vector at m_raiseMoveVel and spins at m_raiseRotateVel.
            this.flyMotion(this.m_manager.m_raiseMoveVel, this.m_manager.m_raiseRotateVel, CYBEVIK_TransformUtil.Vector3_up);
        }

        /// <summary>
        /// 碰撞了什么
        /// </summary>
        /// <param name="collider"></param>
        public override void OnCollided(Collider collider)
        {
            Vehicle vehicle = VehicleMaster.M_Inst.getVehicle(collider);
            LevelConfig config = LevelMaster.M_Inst.CurrentLevelConfig;

            // AI vehicles and colliders with no vehicle leave the coin resting, so only player
            // vehicles collect it.
            if(vehicle == null || vehicle.m_isAI)
            {
                return;
            }

            // Only a resting coin is collected, so repeated contacts during its flight don't
            // credit it twice.
            if (this.m_state == FlyState.stay)
            {
                this.m_state = FlyState.flying;
                if (vehicle != null)
                {
                    this.rememberCurrentTransform();
                    AudioMaster.Inst.playUIAudio(AudioMaster.M_Inst.coinClip);
                    vehicle.m_weaponOperator.PickCoin(config.m_gold_big_coin);
                }
            }
        }

        public override void setShown(bool shown)
        {
            base.setShown(shown);
            if(!shown)
            {
                // The spin angle is reset when the coin hides, so it reappears at angle zero.
                this.m_rotateAngle = 0;
            }
        }
    }

    /// <summary>
    /// 金币管理器
    /// </summary>
    [ExecuteInEditMode]
    public class GoldsManager : BlocksManager
    {
        /// <summary>
        /// 上升时移动速度
        /// </summary>
        [SerializeField] [Tooltip("上升时移动速度")] public float m_raiseMoveVel = 50f;

        /// <summary>
        /// 上升时旋转速度，单位度/秒
        /// </summary>
        [SerializeField] [Tooltip("上升时旋转速度，单位度/秒")] public float m_raiseRotateVel = 3600f;

        /// <summary>
        /// 在原地时时旋转速度，单位度/秒
        /// </summary>
        [SerializeField] [Tooltip("在原地时时旋转速度，单位度/秒")] public float m_stayRotateVel = 360f;

        /// <summary>
        /// Factory hook used by BlocksManager, so each PropCollider child gets a GoldInst.
        /// </summary>
        protected override BlockBase getNewBlackInst()
        {
            return new GoldInst();
        }
    }
}
