/*
 * Fills the prize page from LevelResult when it is shown, writing rank, driving, prop and
 * performance gold plus gold and diamond totals. Any text or number widget left unassigned is
 * skipped. The Btn_Next button, wired in OnInitContacts, ends play through
 * SharedMasters.FinishPlaying.
 */
using System.Collections;
using CYBEVIK.Struct.Base;
using CYBEVIK.UserInterface;
using Pro.Level;
using Pro.Masters;
using UnityEngine;
using UnityEngine.UI;

namespace Pro.UI
{
    public class Page_Prize : Page_Menu
    {
        [Tooltip("名次奖励_金币")]                        [SerializeField]
        protected Text m_gold_rank;         // 名次奖励_金币
        [Tooltip("驾驶技巧奖励_金币")]                     [SerializeField]
        protected Text m_gold_drive;        // 驾驶技巧奖励_金币
        [Tooltip("道具使用奖励_金币")]                     [SerializeField]
        protected Text m_gold_prop;         // 道具使用奖励_金币
        [Tooltip("车辆性能奖励_金币")]                     [SerializeField]
        protected Text m_gold_perform;      // 车辆性能奖励_金币
        [Tooltip("奖励总计_金币")]                        [SerializeField]
        protected PicNumberGroup m_gold_sum;   // 奖励总计_金币
        [Tooltip("奖励总计_钻石")]                        [SerializeField]
        protected PicNumberGroup m_diamond_sum;    // 奖励总计_钻石

        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();

            CYBEVIK_NodeUtil.addButtonEvent(m_transform, "Btn_Next", doNext);
            yield return null;
        }

        /// <summary>
        /// The data is refreshed on every show, so reopening the page reflects the latest result.
        /// </summary>
        protected override void OnShown()
        {
            base.OnShown();
            
            setRecordData();
        }

        public virtual void setRecordData()
        {
            RaceRecord record = VehicleMaster.M_Inst.getUserRecord();
            int        rank   = record.m_rank;

            LevelResult result = LevelResult.Inst;
            // The result is generated here unless an earlier call this race already built it, so
            // the texts show the values computed for the current record.
            result.generateRaceResult();
            // Each widget is optional; a null field is skipped without affecting the others.
            if (m_gold_rank     != null) m_gold_rank.text     = string.Empty + result.m_gold_rank;
            if (m_gold_drive    != null) m_gold_drive.text    = string.Empty + result.m_gold_drive;
            if (m_gold_prop     != null) m_gold_prop.text     = string.Empty + result.m_gold_prop;
            if (m_gold_perform  != null) m_gold_perform.text  = string.Empty + result.m_gold_perform;
            if (m_gold_sum      != null) m_gold_sum.setNumber(result.m_gold_sum);
            if (m_diamond_sum   != null) m_diamond_sum.setNumber(result.m_diamond_sum);
        }

        public void doNext()
        {
            // Hands control back to SharedMasters to close out the play session.
            SharedMasters.FinishPlaying();
        }
    }
}
