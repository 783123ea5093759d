/*
 * Shows a nitro gauge and animates a prize icon on a UI element. OnInit finds the "bar" and
 * "bar_fg" images under the transform, caches the static prize icon's material and resets the
 * gauge to zero. After that, callers push values in through UpdateBarPercent, UpdateMovePercent,
 * setColorState and toogleIcon. OnUpdate keeps looking up the user's vehicle until VehicleMaster
 * provides one. Both bar images get the same fill amount, so they move together, and only the
 * foreground takes the fire colours.
 */
using System;
using UnityEngine;
using CYBEVIK;
using CYBEVIK.Util;
using CYBEVIK.Struct;
using CYBEVIK.Struct.Base;
using CYBEVIK.UserInterface;
using CYBEVIK.Math;
using Pro.Masters;
using Pro.Datas;


namespace Pro.UI
{
    /**
     *	氮气槽的动画和界面显示
     */
    public class NitroBarView : CYBEVIK_BehaviourNew
    {

        [NonSerialized]
        [Tooltip("自身变换对象")]
        public RectTransform m_transRect = null;

        [NonSerialized]
        [Tooltip("氮气槽百分比图形显示")]
        protected UnityEngine.UI.Image m_img_bar = null;

        [NonSerialized]
        [Tooltip("氮气槽前景百分比图形显示")]
        protected UnityEngine.UI.Image m_img_barFg = null;
        [Tooltip("氮气槽的填充初始、结束百分比")]
        [SerializeField]
        protected CYBEVIK_Region m_barFillRegion = new CYBEVIK_Region(0.2f, 0.8f);

        [Tooltip("奖品静态图标")]
        [SerializeField]
        protected UnityEngine.UI.Image m_prizeIconStatic = null;
        [Tooltip("奖品移动图标")]
        [SerializeField]
        protected RectTransform m_prizeIconMove = null;

        [Tooltip("奖品图标移动开始和结束时的缩放比率")]
        [SerializeField]
        protected CYBEVIK_Region m_prizeScale = new CYBEVIK_Region(0.1f, 1f);
        [SerializeField]
        [Tooltip("奖品图标移动初始位置")]
        protected UnityEngine.Vector2 m_prizePosBegin;
        [SerializeField]
        [Tooltip("奖品图标移动结束位置")]
        protected UnityEngine.Vector2 m_prizePosEnd;

        [NonSerialized]
        [Tooltip("奖品静态图标的材质")]
        protected UnityEngine.Material m_prizeIconStaticMt = null;


        [Tooltip("燃烧火焰的颜色变化")]
        [SerializeField]
        protected UnityEngine.Color[] m_fireColors = new UnityEngine.Color[4];

        [NonSerialized]
        [Tooltip("当前氮气槽的填充百分比")]
        protected float m_fillAmoutNow = -1f;


        [NonSerialized]
        [Tooltip("当前赛车")]
        protected Drive.Vehicle m_vehicle = null;
        

        /**
         *	@note 初始化接口
         */
        protected override void OnInit()
        {
            base.OnInit();

            // 关联氮气槽和奖品UI
			m_transRect = m_transform as RectTransform;
			m_img_bar = CYBEVIK_NodeUtil.MatchComponent< UnityEngine.UI.Image >("bar", m_transform);
			m_img_barFg = CYBEVIK_NodeUtil.MatchComponent< UnityEngine.UI.Image >("bar_fg", m_transform);

            if( m_prizeIconStatic != null )
            {
                m_prizeIconStaticMt = m_prizeIconStatic.material;
            }

            // 氮气单位化0
            UpdateBarPercent( 0f );
		}
        
        /**
		 *	@note 刷新接口
		 */
		protected override void OnUpdate()
		{
			base.OnUpdate();
			// Polled every frame, because VehicleMaster or its user vehicle may not exist yet when
			// this view starts; once a vehicle is found, the reference is kept.
			if( m_vehicle == null && VehicleMaster.M_Inst != null )
			{
				m_vehicle = VehicleMaster.M_Inst.UserVehicle;
			}
		}


        public void setColorState( int id )
        {
            // An id not below the colour array's length leaves the foreground colour unchanged.
            if( m_fireColors != null && m_fireColors.Length > id )
            {
                m_img_barFg.color = m_fireColors[ id ];
            }
        }

        /// <summary>
        /// Changes only the x of the anchored position and keeps y.
        /// </summary>
        protected void setPosX( float x )
        {
            UnityEngine.Vector2 vecAP = m_transRect.anchoredPosition;
            vecAP.x = x;
            m_transRect.anchoredPosition = vecAP;
        }

        // 更新氮气槽的显示
        public void  UpdateBarPercent( float fillPercent )
        {            
            // Compares the raw argument with the stored clamped value, so repeating the same
            // in-range percent does no work.
            if( m_fillAmoutNow != fillPercent )
            {                
                m_fillAmoutNow = UnityEngine.Mathf.Clamp01( fillPercent );

                // 计算值域
                if( m_img_bar != null )
                {
                    // Example with the default region 0.2 to 0.8: a percent of 0.25 gives 0.2 +
                    // 0.6 × 0.25 = 0.35, and a percent of 1 gives 0.8.
                    float fillAmount = UnityEngine.Mathf.Lerp( m_barFillRegion.m_min, m_barFillRegion.m_max, m_fillAmoutNow );
                    m_img_bar.fillAmount = fillAmount;
                    m_img_barFg.fillAmount = fillAmount;
                }

            }
        }

        public void toogleIcon( bool toogle )
        {
            if( m_prizeIconStatic != null )
            {
                // true clears the material so the image falls back to the default UI material;
                // false puts back the one cached in OnInit.
                m_prizeIconStatic.material = ( toogle == true ? null : m_prizeIconStaticMt );
            }
        }

        public void  UpdateMovePercent( float movePct )
        {            
            if( m_prizeIconMove == null )
            {
                return;
            }

            // 图标开始至结束激活
            if( movePct > 0f && movePct < 1f )
            {
                if( m_prizeIconMove.gameObject.activeSelf == false )
                {
                    m_prizeIconMove.gameObject.SetActive( true );
                }
            }
            else
            {
                if( m_prizeIconMove.gameObject.activeSelf == true )
                {
                    m_prizeIconMove.gameObject.SetActive( false );
                }
            }

            // Lerp clamps movePct to 0..1, so values outside that range pin the icon to the begin
            // or end state. Example: 0.5 with the default scale 0.1 to 1 gives 0.55.
            m_prizeIconMove.localScale = UnityEngine.Vector3.one * UnityEngine.Mathf.Lerp( m_prizeScale.m_min, m_prizeScale.m_max, movePct );

            m_prizeIconMove.anchoredPosition = UnityEngine.Vector2.Lerp( m_prizePosBegin, m_prizePosEnd, movePct );            
        }
        
    }


}
