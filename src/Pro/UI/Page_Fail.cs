/*
 * Failure page built on the results page. After the rank list is filled, it shows an icon for each
 * vehicle performance stat below 1 and stacks the visible icons vertically around y = 50. It then
 * picks the upgrade hint child based on whether any icon is shown. Its two buttons either restart
 * the race or finish it.
 */
using System.Collections;
using UnityEngine;
using CYBEVIK.Struct;
using CYBEVIK.Struct.Base;
using CYBEVIK.UserInterface;
using System.Collections.Generic;
using Pro.Masters;
using Pro.Datas;
using Pro.Prop;

namespace Pro.UI
{
    /**
     *	@note 失败
     */
     public class Page_Fail : Page_End 
     {
        [Tooltip("直线性能图标")]
        [SerializeField]
        protected UnityEngine.RectTransform m_StaightPerform = null;

        [Tooltip("转向性能图标")]
        [SerializeField]
        protected UnityEngine.RectTransform m_TurnPerform = null;

        [Tooltip("爬坡性能图标")]
        [SerializeField]
        protected UnityEngine.RectTransform m_RampPerform = null;

        [Tooltip("速度性能图标")]
        [SerializeField]
        protected UnityEngine.RectTransform m_SpeedPerform = null;

        [Tooltip("升级提示文字")]
        [SerializeField]
        protected UnityEngine.RectTransform m_upgradeInto = null;

	    protected override void  OnShown()
        {
            base.OnShown();

            // 附加属性显示
            VehicleData data = VehicleMaster.M_Inst.UserVehicle.m_motor.m_playerData;

            List<UnityEngine.RectTransform> list = new List<UnityEngine.RectTransform>();

            // The order of these calls sets the top-to-bottom order: straight, turn, ramp, then
            // speed.
            collectActive( data.m_StaightPerformance, m_StaightPerform, list );
            collectActive( data.m_CurvePerformance, m_TurnPerform, list );
            collectActive( data.m_RampPerformance, m_RampPerform, list );
            collectActive( data.m_SpeedPerformance, m_SpeedPerform, list );
            arrangeY( list, 50f, 62f );

            // 升级内容
            if( list.Count > 0 )
            {
                // Child 0 is shown when at least one weak stat is listed, and child 1 when none
                // is.
                m_upgradeInto.setChildActive( 0 );
            }
            else
            {
                m_upgradeInto.setChildActive( 1 );
            }
        }

        protected override IEnumerator OnInitContacts()
        {
            // Only the first step of the base coroutine runs before the buttons are bound.
            base.OnInitContacts().MoveNext();

            m_transform.addButtonEvent( "Btn_Next", doNext );
            m_transform.addButtonEvent( "Btn_Restart", doRestart );
            yield return null;
        }

        // 收集激活节点、可显示部分
        private void  collectActive( float perform, UnityEngine.RectTransform trans, List< UnityEngine.RectTransform > list )
        {
            // Every icon is set on each show, so an icon from an earlier show is hidden again once
            // its stat reaches 1.
            trans.gameObject.SetActive( perform < 1f );

            if( perform < 1f )
            {
                list.Add( trans );
            }
        }

        // 重排显示
        protected void arrangeY( List< UnityEngine.RectTransform > list, float centerY, float spanY )
        {
            // 第一个节点的位置
            float top = centerY + ( list.Count - 1 ) * 0.5f * spanY;
            // Example: 3 icons, centre 50, span 62 gives top = 50 + 62 = 112, so the icons sit at
            // 112, 50 and -12, symmetric about the centre. An empty list changes nothing.
            for( int i = 0; i < list.Count; ++i )
            {
                UnityEngine.Vector2 vecAP = list[i].anchoredPosition;
                vecAP.y = top - spanY * i;
                list[i].anchoredPosition = vecAP;
            }
        }


        public void  doRestart()
        {
            SharedMasters.RestartPlaying();
        }

        public void  doNext()
        {
            SharedMasters.FinishPlaying();
        }
     }
}
