/*
 * Page shown when the battery is empty. On show it mutes sound effects, displays the diamond price
 * and pauses the app. Paying resumes the app, recharges the player's battery, grants a SuperRush
 * weapon and closes the page; ending resumes the app and finishes the race. The sound-effect
 * setting saved on show is restored on hide.
 */
using UnityEngine;
using CYBEVIK.Util;
using CYBEVIK.Struct;
using CYBEVIK.Struct.Base;
using CYBEVIK.UserInterface;
using CYBEVIK.App;


using Pro.Datas;
using Pro.Masters;

namespace Pro.UI
{
    /// <summary>
    /// 电量耗尽
    /// </summary>
    public class Page_BatteryEmpty : Page_Menu
    {
        [SerializeField]
        [Tooltip("花费钻石数目")]
        protected PicNumberGroup m_diamondCost = null;

        protected bool m_ToogleAudio = false;
        
        protected override System.Collections.IEnumerator OnInitSelf()
        {        
            // Only the first step of the base coroutine runs here through MoveNext; anything the
            // base does after its first yield is not executed.
            base.OnInitSelf().MoveNext();

            m_transform.addButtonEvent( "All/Buttons/btn_charge", doCharge );
            m_transform.addButtonEvent( "All/Buttons/btn_end", doEnd );

            yield return null;
        }

        protected override void OnShown()
        {   
            base.OnShown();
            // Saves the player's sound-effect choice before forcing it off, so that OnHidden can
            // put it back.
            m_ToogleAudio = AudioMaster.M_Inst.ToogleAudio;
            AudioMaster.M_Inst.ToogleAudio = false;
            base.OnShown();

            m_diamondCost.setNumber( EconomyMaster.Inst.m_chargeBatteryCost );

            // 暂停游戏
            CYBEVIK_App.Inst.setAppPaused( true );
        }

        protected override void OnHidden()
        {
            base.OnHidden();

            AudioMaster.M_Inst.ToogleAudio = m_ToogleAudio;
        }

        public void  doCharge()
        {
            EconomyMaster.Inst.doCostDiamond( EconomyMaster.Inst.m_chargeBatteryCost, onCostResult );
        }

        private void  onCostResult( EconomyMaster.CostResut result )
        {
            // Any result other than success leaves the page open and the game paused.
            if( result == EconomyMaster.CostResut.success )
            {
                // Unpausing comes before the recharge and the weapon grant, and the page closes
                // last, after the results are submitted.
                CYBEVIK_App.Inst.setAppPaused( false );
                VehicleMaster.Inst.UserVehicle.m_motor.m_playerData.chargeBattery();
                VehicleMaster.Inst.UserVehicle.m_weaponOperator.ReceiveWeapon( WeaponType.SuperRush, Pro.Prop.WeaponSource.PayPrize );
                SharedMasters.SubmitBatteryAndDiamond();
                Close();
            }
        }

        public void  doEnd()
        {
            CYBEVIK_App.Inst.setAppPaused( false );

            // 完成比赛
            SharedMasters.FinishPlaying();
        }

    }
}
