/*
 * Spends diamonds from the pack data in DataRoot and reports the outcome through a callback.
 * doCostDiamond stores the callback and tries to deduct the amount. When the balance is short, the
 * doCharge coroutine adds the requested amount and tries again, this time reporting failure as
 * well as success.
 */
using System;
using UnityEngine;
using System.Collections;
using Pro.Datas;
using CYBEVIK.Util.Debuger;
using CYBEVIK.Struct.Base;

namespace Pro.Masters
{
    public class EconomyMaster : CYBEVIK_BehaviourBase
    {
        [SerializeField]
        [Tooltip("单次充电花费，单位：钻石")]
        public int m_chargeBatteryCost =10;

        [SerializeField]
        [Tooltip("单个钻石价格，单位：元")]
        public float m_diamondPrice =0.1f;

        public enum CostResut
        {
            success,
            failed
        }
        /// <summary>
        /// Holds the callback from the latest doCostDiamond call. It is not cleared after use, so
        /// later tryCostDiamond calls report to it too.
        /// </summary>
        private Action<CostResut> m_onCostCallBack;
        #region Singleton
        public static EconomyMaster M_Inst;
        public static EconomyMaster Inst
        {
            get {
                if (M_Inst == null)
                {
                    M_Inst = CYBEVIK_NodeUtil.MatchComponent<EconomyMaster>(Def.STR_Masters + "/" + Def.STR_EconomyMaster);
                }
                return M_Inst;
            }
        }
        #endregion

        protected override void OnUpdate()
        {
            // nothing
        }


        /// <summary>
        /// Example with a balance of 3 and a cost of 10: the first try fails silently, doCharge
        /// raises the balance to 13, and the second try deducts 10, back to 3, reporting success.
        /// StartCoroutine runs doCharge up to its yield at once, so the callback fires before this
        /// method returns.
        /// </summary>
        public void doCostDiamond(int diamondNum,Action<CostResut> onCostCallBack)
        {
            this.m_onCostCallBack = onCostCallBack;

            if (!tryCostDiamond(diamondNum))
            {
                StartCoroutine(doCharge(diamondNum));
            }
        }

        /// <summary>
        /// excuteFail decides whether a short balance is reported as failed. Success is reported
        /// whenever a callback is set.
        /// </summary>
        protected bool tryCostDiamond(int diamondNum,bool excuteFail)
        {
            Datas.RootData rootData = DataRoot.M_Inst.m_data;
            PackData pack = rootData.m_PackData;

            if (pack.m_Diamond >= diamondNum)
            {
                pack.m_Diamond -= diamondNum;
                if (m_onCostCallBack != null)
                {
                    m_onCostCallBack(CostResut.success);
                }
                return true;
            }
            else if (excuteFail && m_onCostCallBack != null)
            {
                m_onCostCallBack(CostResut.failed);
            }
            return false;
        }

        protected bool tryCostDiamond(int diamondNum)
        {
            return tryCostDiamond(diamondNum, false);
        }

        protected IEnumerator doCharge(int diamondNum)
        {
            // Zero or negative amounts end without adding diamonds or calling back.
            if(diamondNum<=0)
                yield break;

            float costMoney = m_diamondPrice * diamondNum;

            Datas.RootData rootData = DataRoot.M_Inst.m_data;
            PackData pack = rootData.m_PackData;

            pack.m_Diamond += diamondNum;


            tryCostDiamond(diamondNum,true);

            yield return null;
        }

    }
}
