/*
 * Pause menu. It binds the continue, restart, exit, tilt/key driving, music and sound-effect
 * buttons plus the back key, and refreshes all four swap buttons through UpdateState when shown or
 * after any setting change. Continue closes the page, unpauses the app and rechecks the background
 * music. Restart and exit pass callbacks to confirmation dialogs; each callback runs doContinue
 * before handing over to SharedMasters. The audio toggles are written both to AudioMaster and to
 * the saved pack data.
 */
using System.Collections;
using UnityEngine;
using CYBEVIK.Struct;
using CYBEVIK.Struct.Base;
using CYBEVIK.UserInterface;

using Pro.Masters;
using Pro.Datas;

namespace Pro.UI
{
    /// <summary>
    /// 游戏中
    /// </summary>
    public class Page_Paused : Page_Menu
    {
        [SerializeField]
        [Tooltip("重力切换按钮")]
        protected SwapButton m_btn_Tilt = null;

        [Tooltip("按键切换按钮")]
        [SerializeField]
        protected SwapButton m_btn_Key = null;

        [Tooltip("背景音乐开关按钮")]
        [SerializeField]
        protected SwapButton m_btn_music = null;

        [Tooltip("游戏音效开关按钮")]
        [SerializeField]
        protected SwapButton m_btn_audio = null;

        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();

            m_transform.addButtonEvent( "All/Panel/Panel_buttons/button_continue", doContinue );
            m_transform.addButtonEvent( "All/Panel/Panel_buttons/button_restart", doRestart );
            m_transform.addButtonEvent( "All/Panel/Panel_buttons/button_exit", doExitGame );

            m_transform.addButtonEvent( "All/Panel/Panel_optDrive/button_tilt", tiltToogleOn );
            m_transform.addButtonEvent( "All/Panel/Panel_optDrive/button_key", tiltToogleOff );

            
            m_transform.addButtonEvent( "All/Panel/button_music", doToogleMusic );
            m_transform.addButtonEvent( "All/Panel/button_audio", doToogleAudio );

            // 绑定返回键事件
            m_transform.addKeyEvent_Back( doContinue );

            yield return null;
        }

        /// <summary>
        /// 继续
        /// </summary>
        public void   doContinue()
        {
            this.Close();

            CYBEVIK.App.CYBEVIK_App.Inst.setAppPaused( false );

            RacingMasters.checkPlayBgMusic();
        }

        public void doRestart()
        {
            UIPages.M_Inst.m_restartDialog.Open( CYBEVIK.Util.PageOpenMode.HideOrg, onDoRestart );
        }

        private void  onDoRestart()
        {
            // Continuing first closes this page and unpauses the app before the race is restarted.
            doContinue();
            SharedMasters.RestartPlaying();
        }

        /**
         *	切换重力或按键驾驶
         */
        public void  tiltToogleOn()
        {
            doSwitchTile( true );
        }

        public void  tiltToogleOff()
        {
            doSwitchTile( false );
        }

        public void  doSwitchTile( bool tiltOn )
        {
            // The tilt setting is stored on the playing UI rather than on this page; UpdateState
            // reads it back from there.
            UIPages.M_Inst.m_playingUI.setTiltToogle( tiltOn );
            UpdateState();
        }

        public void  doToogleMusic()
        {
            // Flips the live music setting and then copies the new value into the saved data, so
            // the choice persists.
            AudioMaster.M_Inst.ToogleMusic = !AudioMaster.M_Inst.ToogleMusic;
            DataRoot.M_Inst.m_data.m_PackData.m_toogle_BgMusic = AudioMaster.M_Inst.ToogleMusic;

            UpdateState();
        }

        public void  doToogleAudio()
        {
            AudioMaster.M_Inst.ToogleAudio = !AudioMaster.M_Inst.ToogleAudio;
            DataRoot.M_Inst.m_data.m_PackData.m_toogle_AudioEffect = AudioMaster.Inst.ToogleAudio;

            UpdateState();
        }

        /**
         *	退出游戏
         */
        public void   doExitGame()
        {
            UIPages.M_Inst.m_exitGameDialog.Open( CYBEVIK.Util.PageOpenMode.HideOrg, onDoExitGame );
        }

        private void  onDoExitGame()
        {
            doContinue();                


            // 完成比赛
            SharedMasters.FinishPlaying();
        }

        protected override void  OnShown()
        {
		    base.OnShown();
		    UpdateState();
        }

        protected void  UpdateState()
        {
            if( m_btn_Tilt != null )
            {
                // The tilt and key buttons mirror each other: the active mode's button gets child
                // 0 and the other gets -1.
                m_btn_Tilt.showChild( UIPages.Inst.m_playingUI.M_TiltOn == true ? 0 : -1 );
            }

            if( m_btn_Key != null )
            {
                m_btn_Key.showChild( UIPages.Inst.m_playingUI.M_TiltOn == true ? -1 : 0 );
            }

            if( m_btn_music != null )
            {
                // Music and sound-effect buttons show child 0 when on and child 1 when off.
                m_btn_music.showChild( AudioMaster.Inst.ToogleMusic == true ? 0 : 1 );
            }

            if( m_btn_audio != null )
            {
                m_btn_audio.showChild( AudioMaster.Inst.ToogleAudio == true? 0 : 1 );
            }
        }
    }
}
