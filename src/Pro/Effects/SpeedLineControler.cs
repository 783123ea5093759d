/*
 * Drives a vehicle's speed lines through two child objects named common and rush. setSpeedLine
 * records the line type and whether the speed exceeds Speed_Min. updateActiveState shows common
 * only when the view is Nearby, the speed is high enough and the type is common, and shows rush
 * when the view is Nearby and the type is rush. LOD changes from the vehicle re-run the same
 * check. For the common type, the speed also sets this transform's Z scale and the multipliers'
 * emission rate.
 */
using UnityEngine;
using CYBEVIK;
using CYBEVIK.Util;
using CYBEVIK.Struct;
using CYBEVIK.Struct.Base;
using Pro.Drive;
using CYBEVIK.Effects;


namespace Pro.Effects
{
	/// <summary>
	/// 提速粒子控制：实际上就两条速度线系统
	/// 一条是普通的速度线，大量低速运动的粒子
	/// 另外提速喷射粒子：代表在有氮气喷射时瞬间大量喷射的粒子
	/// </summary>
	public class SpeedLineControler : CYBEVIK_BehaviourNew
	{
		protected GameObject m_go_common;
		protected GameObject m_go_rush;

		//普通速度线相关
		CYBEVIK_ParticleSystemMultiplier[] m_commonLines;//普通速度线节点下的粒子倍增器

		//所属车辆
		Vehicle m_vehicle;

		[SerializeField]
		[TooltipAttribute("出现速度线需要的最小速度")]
		float Speed_Min = 50.0f;

		[SerializeField]
		[TooltipAttribute("速度线显示最清晰时需要到达的速度")]
		float Speed_Max = 100.0f;

		[SerializeField]
		[TooltipAttribute("速度最小时的速度线长度")]
		float m_lineLen_Min = 0.1f;
		[SerializeField]
		[TooltipAttribute("速度最大时的速度线长度")]
		float m_lineLen_Max = 5f;

		//视角状态，便于调整速度线显示
		protected CYBEVIK_LodState m_viewState = CYBEVIK_LodState.Nearby;

		//标记当前是否处理由速度导致的激活状态
		protected bool m_visibleBySpeed = true;

		//正在使用的线条类型
		protected LineType m_currentType;

		//当前速度线的类型
		public enum LineType{
			empty = 0,
			common = 1,
			rush = 2
		}

		protected override void OnInit () {
			base.OnInit ();

			m_vehicle = GetComponentInParent<Vehicle>();

			m_go_common = CYBEVIK_NodeUtil.Find ("common", m_transform).gameObject;
			m_go_rush = CYBEVIK_NodeUtil.Find ("rush", m_transform).gameObject;

			m_commonLines = m_go_common.GetComponentsInChildren<CYBEVIK_ParticleSystemMultiplier> ();

			//LOD监视
			if(m_vehicle != null){
				// The LOD component is read from the Vehicle's own GameObject.
				CYBEVIK_LodIOC lodIOC = m_vehicle.GetComponent<CYBEVIK_LodIOC>();
				lodIOC.OnViewStateChanged += OnViewStateChanged;
			}


			// It starts at speed 0 as common, which hides the common lines because 0 is not above
			// Speed_Min.
			setSpeedLine (0, LineType.common);
		}

		protected override void OnUpdate () {
			
		}

		//视角状态发生改变
		protected void OnViewStateChanged(CYBEVIK_LodState viewState)
		{
			m_viewState = viewState;
			updateActiveState();
		}

		//按照当前模式和视角状态更新激活状态
		protected void updateActiveState(){
			//可视状态使用视野状态和速度状态
			bool normalSpeedLineActive = m_viewState == CYBEVIK_LodState.Nearby && m_visibleBySpeed && (m_currentType == LineType.common);
			if(m_go_common.activeSelf != normalSpeedLineActive){
				m_go_common.SetActive(normalSpeedLineActive);
			}

			//rush状态除了速度状态不影响
			bool rushSpeedLineActive = m_viewState == CYBEVIK_LodState.Nearby && (m_currentType == LineType.rush);
			if(m_go_rush.activeSelf != rushSpeedLineActive){
				m_go_rush.SetActive(rushSpeedLineActive);
			}
		}

		//设置速度线状态，参数第1个代表速度，第2个代表要设置的线条类型
		public virtual void setSpeedLine(float speed, LineType type)
		{
			//根据速度判断是否激活状态
			m_visibleBySpeed = speed > Speed_Min;
			//根据视角和速度状态判断是否激活状态
			m_currentType = type;
			updateActiveState ();

			//只有普通类型需要管理：速度管理+当前激活
			if (m_currentType == LineType.common) {
				// For example, speed 75 with a 50 to 100 range gives perc 0.5 and length
				// 0.1+0.5*4.9 = 2.55. InverseLerp clamps, so slower speeds give 0.1 and faster
				// ones give 5.
				float perc = Mathf.InverseLerp (Speed_Min, Speed_Max, speed);
				float value = Mathf.Lerp (m_lineLen_Min, m_lineLen_Max, perc);
				//修改尺寸
				Vector3 scale = m_transform.localScale;//共用transform以方便设置，因为很可能面板差别
				// Scaling this shared transform on Z stretches both child line sets along their
				// length.
				scale.z = value;
				m_transform.localScale = scale;

				foreach (var sa in m_commonLines) {
					sa.ValueParams.emissionRate = perc; 
					sa.applyOverlay ();
				}
			}
		}

		//设置速度线状态，参数1代表速度
		public virtual void setSpeedLine(float speed)
		{
			setSpeedLine(speed, LineType.common);
		}

	}
}
