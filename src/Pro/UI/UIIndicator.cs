/*
 * Loading-screen indicator. init finds a child Text and the "loadingBar/loadingPct" bar, empties
 * the bar and shows a random tip; indicatePercent later widens the bar. Tips come from the
 * beginner list for levels below m_sepratorOfHand and from the experienced list from that level
 * on.
 */
using System;
using UnityEngine;
using CYBEVIK;
using CYBEVIK.Util;
using CYBEVIK.Math;
using Pro.Datas;
using Pro.Masters;


using CYBEVIK.Struct.Base;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Pro.UI
{
	public class UIIndicator : UnityEngine.MonoBehaviour 
	{
	    private UnityEngine.UI.Text m_text = null;

        private UnityEngine.RectTransform m_loadingBar = null;
        [Tooltip("进度条满值宽度")]
        [SerializeField]
        private float m_loadingBarWidth = 558f;

        [Tooltip("新手玩家Tips")]
        [SerializeField]
        private string[] m_tips_newHand = new string[]{
            "只有前三名才能获得星星", 
            "只有前三名才算过关",
            "持续漂移会积攒氮气，并触发小加速",
            "道具—导弹，会攻击前一名对手",
            "道具—护盾，可以防御攻击",
            "道具—机械虫，会攻击第一名",
            "道具—龙卷风，可以吹起沿途的赛车",
            "道具—加速，超车的利器",
            "赛道上的宝箱可以拿到随机道具",
            "道具—风火轮，无敌冲冲冲！",
            "点击道具图标，即可使用道具",
            "落后不要气馁，多练练就有机会",
            "记得完成每天的任务，奖励多多",
            "获得的道具，会直观地显示在赛车上",
        };

        [SerializeField]
        [Tooltip("熟练玩家Tips")]
        private string[] m_tips_oldHand = new string[]{
            "赛车各有擅长的属性，适合对应的赛道",
            "属性—直线，适合直线赛道",
            "属性—过弯，适合过弯",
            "属性—爬坡，对应赛车的爬坡能力",            
            "赛车的属性，一般来讲，数字越大越好",
            "属性—重量，轻的当然撞不过重的",
            "同一系列的部件，可以激活对应套装",
            "每辆赛车都有专属技能",
            "可以试试不同的套装搭配",
            "记得升级你的赛车和部件",
            "释放道具的时机很重要",
            "释放道具前，记得观察赛况",
        };

        [Tooltip("新手还是熟练玩家分界关卡")]
        [SerializeField]
        private int m_sepratorOfHand = 5;

	    public void  init()
	    {
            checkInitIndicator();

            setBarPercent( 0f );

            if( m_text != null )
            {
                m_text.text = getTip();
            }
	    }

        public void  indicatePercent( float percent )
        {
            checkInitIndicator();
            setBarPercent( percent );
        }

        /// <summary>
        /// Lookups run only while the fields are null, so indicatePercent works even if it is
        /// called before init.
        /// </summary>
        protected void  checkInitIndicator()
        {
            if( m_text == null )
            {
                m_text = GetComponentInChildren< UnityEngine.UI.Text >();
            }            

            if( m_loadingBar == null )
            {
                m_loadingBar = CYBEVIK_NodeUtil.MatchComponent< UnityEngine.RectTransform >( "loadingBar/loadingPct", transform );
            }
        }

        protected string getTip()
        {
            string tips = string.Empty;

            int curLevelID = LevelMaster.M_CurrentLevelID;

            string[] array = m_tips_newHand;
            // Example with the default 5: level 4 gets beginner tips and level 5 gets experienced
            // tips.
            if( curLevelID >= m_sepratorOfHand )
            {
                array = m_tips_oldHand;
            }

            // 随机在提示库里挑选一条提示
            if( array != null && array.Length > 0 )
            {
                // The upper bound sits just below the length, so truncation yields at most Length
                // - 1; the modulo folds any larger value back into range. With 14 tips, the index
                // falls in 0 to 13.
                int id = (int)CYBEVIK_Math.Random( 0f, array.Length - 0.0001f );
                id   = id % array.Length;                        
                tips = array[id]; 
            }

            return tips;
        }

        protected void  setBarPercent( float percent )
        {
            if( m_loadingBar != null )
            {
                UnityEngine.Vector2 vecSize = m_loadingBar.sizeDelta;
                // percent is not clamped. Example: 0.5 with the default width 558 gives 279, and
                // values above 1 widen the bar past its full width.
                vecSize.x = percent * m_loadingBarWidth;
                m_loadingBar.sizeDelta = vecSize;
            }
        }
	}
}
