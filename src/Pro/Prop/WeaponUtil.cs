/*
 * Explosion handling. DoExplosion takes an explosion effect from EffectsMaster, places it, and
 * registers onExploded together with the blast data and a source recording the blast positions and
 * weapon type. onExploded receives a rigidbody. If that rigidbody belongs to a vehicle whose
 * weapon operator accepts the attack, it reports the hit and applies an upward force and a torque
 * about the right axis, using the data's recover time and lost velocity.
 */
namespace Pro.Prop
{
    using Drive;
    using Effects;
    using Masters;
    using UnityEngine;
    using CYBEVIK.Math;
    using CYBEVIK.Util.Debuger;

    public class WeaponUtil
    {
        /// <summary>
        /// 发生爆炸
        /// </summary>
        /// <param name="posExp"></param>
        /// <param name="posBeforeExp"></param>
        /// <param name="weaponType"></param>
        /// <param name="expData"></param>
        public static void DoExplosion(Vector3 posExp, Vector3 posBeforeExp, WeaponType weaponType, ExplosionData expData)
        {
            // Each call gets its own source, so an explosion that resolves later keeps the values
            // of its own call.
            ExplosionSource expSource = new ExplosionSource(posExp, posBeforeExp, weaponType);
            // Find available explosion effect GameObject
            GameObject explosion = EffectsMaster.M_Inst.getEffect(EffectType.Explosion);
            // With no effect available there is no explosion and no damage, only an error log. An
            // effect without an ExplosionTurnMass is skipped without a log.
            if (explosion != null)
            {
                ExplosionTurnMass expTurnMass = explosion.GetComponent<ExplosionTurnMass>();
                if (expTurnMass != null)
                {
                    expTurnMass.getReady(posExp);
                    expTurnMass.setExlosion(WeaponUtil.onExploded, expData, expSource);
                }
            }
            else
            {
                CYBEVIK_Debug.LogError("-->explosion is null");
            }
        }

        /// <summary>
        /// 爆炸效果结束
        /// </summary>
        /// <param name="rigid"></param>
        /// <param name="expData"></param>
        /// <param name="expSource"></param>
        protected static void onExploded(Rigidbody rigid, ExplosionData expData, ExplosionSource expSource)
        {
            if (rigid != null)
            {
                float explosionForce = expData.m_explosionForce;
                float recoverTime = expData.m_recoverTime;
                float lostVelocity = expData.m_lostVelocity;
                float explosionTorque = expData.m_explosionTorque;

                Vehicle vehicle = VehicleMaster.M_Inst.getVehicle(rigid);
                // The point before the blast, relative to the vehicle, is passed to tryAttack. It
                // is zero when the rigidbody belongs to no vehicle.
                Vector3 tryPos = vehicle != null ? expSource.m_posBeforeExp - vehicle.m_position : Vector3.zero;

                if (vehicle != null && vehicle.m_weaponOperator.tryAttack(expSource.m_weaponType, tryPos))
                {
                    // In this method tryPos only feeds tryAttack. The force and torque use fixed
                    // up and right vectors scaled by the data, not the blast position.
                    Vector3 extraForce = CYBEVIK_TransformUtil.Vector3_up * explosionForce;
                    Vector3 extraTorque = CYBEVIK_TransformUtil.Vector3_right * explosionTorque;
                    vehicle.m_weaponOperator.onAttacked(expSource.m_weaponType);
                    vehicle.applyExternRelForce(extraForce, extraTorque, recoverTime, lostVelocity);
                }
            }
        }
    }
}
