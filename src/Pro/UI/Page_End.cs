/*
 * Results page. On show it turns VehicleMaster's race records into rank-list rows in record order
 * and grows the background panel when there are more than six rows. It then calls setRecordData,
 * which subclasses may override, to select the user's row.
 */
using System.Collections;
using UnityEngine;
using CYBEVIK.Util;
using CYBEVIK.Struct;
using CYBEVIK.Struct.Base;
using CYBEVIK.UserInterface;
using Pro.Datas;
using Pro.Masters;

namespace Pro.UI
{
    public class Page_End : Page_Menu
    {
        [SerializeField]
        [Tooltip("榜单列表")]
        protected RankList m_rankList = null;

        [Tooltip("背景面板")]
        [SerializeField]
        protected UnityEngine.RectTransform m_bgPanel;
     


        protected override IEnumerator OnInitSelf()
        {
			base.OnInitSelf().MoveNext();

            AddWaitingInit( m_rankList );
				
            yield return null;
        }

        protected override void OnShown()
        {         
            base.OnShown();

            // 设置排行榜值
            System.Collections.Generic.List<RaceRecord> list = VehicleMaster.M_Inst.m_recordList;
            RankListItemData[] rankData = new RankListItemData[ list.Count ]; 
            for( int i = 0; i < rankData.Length; ++i )
            {
                rankData[i] = new RankListItemData();

                Drive.Vehicle veh = list[i].m_vehicle;
                rankData[i].m_rankID = list[i].m_rank;
                rankData[i].m_portraitID = veh.getPortraitID();
                rankData[i].m_nickName = veh.getNickName();
                // The medal id reuses the rank value.
                rankData[i].m_medalID = list[i].m_rank;
                rankData[i].m_raceTime = getTimeString( list[i].m_time );
            }

            m_rankList.SetData( rankData );

            // 排行超过6个，调整背景面板的大小
            if( rankData.Length > 6 && m_bgPanel != null )
            {
                UnityEngine.Vector2 vecAP = m_bgPanel.anchoredPosition;

                // Example: 8 rows with a row span of 60 gives delta 2, so the panel grows by 120
                // and moves down by 60. Shifting by half the growth keeps the top edge in place
                // when the panel's pivot is vertically centred.
                int delta = rankData.Length - 6;
                UnityEngine.Vector2 vecSize = m_bgPanel.sizeDelta;
                float deltaY = delta * m_rankList.m_rowSpan;
                vecSize.y += deltaY;
                m_bgPanel.sizeDelta = vecSize;

                vecAP.y -= deltaY * 0.5f;
                m_bgPanel.anchoredPosition = vecAP;
            }            

            setRecordData();
        }


        protected string getTimeString( float time )
        {
            // For example, 125.05 seconds gives 2分5秒050; milliseconds are padded to three digits.
            int minite = (int)time / 60;
            int secnd = (int)time % 60;
            int msec = (int)( ( time - (int)time ) * 1000 );
            // Minutes are not capped, so 3600 seconds gives 60分0秒000. The fractional part is
            // truncated, not rounded.
            string ret = minite + "分" + secnd + "秒" + msec.ToString( "000" );

            return ret;
        }

        /// <summary>
        /// 数据设置，获取奖励内容
        /// </summary>
        public virtual void setRecordData()
        {
            RaceRecord rec = VehicleMaster.M_Inst.getUserRecord();
            int r = rec.m_rank;
            // Ranks are 1-based and SelectedID is a 0-based row index, so this assumes the records
            // are ordered by rank, with rank r in row r-1.
            m_rankList.SelectedID = r - 1;
        }

    }
}
