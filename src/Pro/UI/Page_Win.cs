/*
 * Extends the end-of-race page with a star bar derived from the player's finishing rank. Btn_Next,
 * wired in OnInitContacts, opens the prize page.
 */
using System.Collections;
using CYBEVIK.Struct.Base;
using CYBEVIK.UserInterface;
using Pro.Level;
using Pro.Masters;
using UnityEngine;

namespace Pro.UI
{
    public class Page_Win : Page_End
    {
        [Tooltip("星星条")]                                [SerializeField] protected PicBar m_stars;         // 星星条

        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();

            CYBEVIK_NodeUtil.addButtonEvent(m_transform, "Btn_Next", doNext);
            yield return null;
        }

        protected override void OnShown()
        {
            base.OnShown();
        }

        public override void setRecordData()
        {
            base.setRecordData();
            
            RaceRecord record = VehicleMaster.M_Inst.getUserRecord();
            int        rank   = record.m_rank;
            // Rank 1 fills the bar, rank 2 gives 0.667, rank 3 gives 0.333 and rank 4 gives 0.
            // Lower ranks pass negative values.
            m_stars.setPercent(1 - (rank - 1) / 3.0f);


            LevelResult resutl = LevelResult.Inst;
            resutl.generateRaceResult();
        }

        public void doNext()
        {
            UIPages.M_Inst.m_GamePrize.Open();
        }
    }
}
