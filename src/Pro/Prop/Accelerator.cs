/*
 * Boosts vehicles that drive forward through the trigger, then spins them in the air once they
 * leave it. Governor tracks each vehicle as a GovernUnit and calls OnUnitUpdate every physics
 * step. While the unit is inside, a drive force goes to the motor. After it leaves, m_timeTick
 * counts up and a capped relative torque is applied, but only while the vehicle is airborne. The
 * unit is queued for removal once it has left and is back on the ground or resetting;
 * OnRecycleUnit then turns the wind effect off.
 */
using CYBEVIK.App;
using CYBEVIK.Math;
using Pro.Drive;
using Pro.Masters;
using UnityEngine;


namespace Pro.Prop
{
    /// <summary>
    /// 加速器
    /// 直走穿过此物体，将会加速
    /// 横着穿过，将会导致赛车自转
    /// </summary>
    public class Accelerator : Governor
    {
        [Tooltip("自由旋转时间，如果没有旋转，则此参数设为0")]
        [SerializeField][Range(0, 20)]protected float m_accTime = 2;
        [Tooltip("进入加速带后，对赛车增加的最大加速力")]
        [Range(0, 20000)] [SerializeField]protected float m_accForce = 2000;
        [Range(0, 1)][SerializeField][Tooltip("允许超出速度峰值的百分比最大值")]protected float m_accVE =0.1f;
        /// <summary>
        /// Compared against m_velSizeKPH: at or above this value the boost is withheld.
        /// </summary>
        [Tooltip("允许行驶的最大速度，超越将不再加速，单位：KPM")]
        [Range(0, 500)] [SerializeField]protected float m_accVMax = 300;

        /// <summary>
        /// Sets both the window for the airborne torque and the time passed to startFreeMotion.
        /// Zero turns off both.
        /// </summary>
        [Tooltip("自由旋转时间，如果没有旋转，则此参数设为0")]
        [Range(0, 20)] [SerializeField]protected float m_rotateTime = 4;
        [Tooltip("在自由旋转期间，对赛车持续扭矩")]
        [SerializeField]protected Vector3 m_rotateTorque = new Vector3(0, 0, 30);
        [Range(0, 3600)] [SerializeField][Tooltip("在自由旋转期间，最大角速度，单位度/秒")]protected float m_rotateMaxAV = 90;

        protected override void OnUnitUpdate(GovernUnit governUnit)
        {
            var car = governUnit.m_vehicle;
            // m_timeTick only advances after the vehicle has left, so the spin window starts at
            // the moment of exit.
            if (governUnit.m_inTrigger)
            {
                //正常的加速行为，不允许倒退加速
                if (car.m_moveDirByTrack > 0 && car.m_faceDirByTrack>0 && car.m_atGround && car.m_velSizeKPH < m_accVMax)
                {
                    // m_accVE is passed through with the force, as the share the drive may go past
                    // its speed peak.
                    car.m_motor.applyExtendDriveForce(m_accForce, m_accVE);
                }
            }
            else
            {
                // 时间计数
                governUnit.m_timeTick += CYBEVIK_App.fixedDeltaTime;
                // 下落时，施加空转
                if (m_rotateTime > 0 && governUnit.m_timeTick <= m_rotateTime && m_rotateTorque != CYBEVIK_TransformUtil.Vector3_zero && !car.m_atGround && governUnit.m_rotateSign != 0)
                {
                    // Torque fades as the spin speeds up. For example, a magnitude of 45 against
                    // m_rotateMaxAV 90 gives 0.5 of m_rotateTorque, and 90 or more gives none.
                    float forcePct = 1 - Mathf.Clamp01(car.m_angularVelMagnitude / m_rotateMaxAV);
                    var force = m_rotateTorque * governUnit.m_rotateSign * forcePct;
                    car.m_rigidBody.AddRelativeTorque(force, ForceMode.Acceleration);
                }
            }
            // In practice this needs the vehicle to have left, because m_timeTick stays 0 while it
            // is inside.
            if (governUnit.m_timeTick > m_rotateTime || !governUnit.m_inTrigger)//旋转时间到，或者离开触发区域
            {
                // A vehicle still in the air after leaving stays tracked, so its spin can carry
                // on.
                if (car.m_isResetting || car.m_atGround)//并且，排除在空中的情况
                {
                    // Only queued here. Governor.FixedUpdate removes it after the update loop.
                    toRemoveList.Add(governUnit);
                }
            }
        }

        protected override void OnUnitEnter(GovernUnit governUnit)
        {
            governUnit.m_vehicle.m_toogle_winds.MarkOn();
        }
        protected override void OnUnitExit(GovernUnit governUnit)
        {
            //启动自由空转
            if (m_rotateTime > 0 && governUnit.m_rotateSign != 0)
            {
                // A rotate sign of 0 means the vehicle was not upright on entry, so no free motion
                // starts.
                governUnit.m_vehicle.startFreeMotion(m_rotateTime);
            }
        }
        protected override void OnRecycleUnit(GovernUnit governUnit)
        {
            // Undoes the MarkOn from OnUnitEnter before the unit goes back to the pool.
            governUnit.m_vehicle.m_toogle_winds.MarkOff();
            governUnit.recycle();
        }
    }
}
