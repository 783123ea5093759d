/*
 * Weapon system that, when fired, shows its ammo object, hides its static shelf and makes the
 * owning vehicle invincible until recycle. setData takes the duration from HoodData.
 */
using UnityEngine;
using Pro.Drive;
using Pro.Datas;
using CYBEVIK.Data;

namespace Pro.Prop
{
    /// <summary>
    /// 引擎盖武器/装备系统类
    /// </summary>
    public class Hood : ProcessWeaponSystem
    {
        public Hood()
        {
        }

        public override void setData( CYBEVIK_Data data )
        {
            base.setData( data );

            HoodData hd = data as HoodData;

            // The duration is read straight from the cast HoodData.
            m_timeSpan = hd.m_timeSpan.Value;
        }

        public override bool aiFireRightTime()
        {
            // The AI fires when its vehicle is in a danger region or is not advancing.
            return m_vehicle.m_weaponOperator.isInDangerRegion( 50 ) || m_operator.isNotAdvanced();
        }

        protected override void OnReady()
        {
            base.OnReady();

            if ( m_ammo != null )
                m_ammo.gameObject.SetActive( false );

            if ( m_staticShelf != null )
                m_staticShelf.gameObject.SetActive( true );
        }

        protected override void OnFired()
        {
            base.OnFired();

            if ( m_ammo != null )
                m_ammo.gameObject.SetActive( true );

            if ( m_staticShelf != null )
                m_staticShelf.gameObject.SetActive( false );

            // This Increase must be matched by the Decrease in OnRecycle, or the invincibility
            // count stays raised.
            m_vehicle.m_invincibleTick.Increase();
            successUsed();
        }

        protected override void OnRecycle()
        {
            base.OnRecycle();

            m_vehicle.m_invincibleTick.Decrease();
        }
    }
}
