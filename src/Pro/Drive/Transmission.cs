/*
 * Holds the current gear ratio and derives wheel speed figures from the vehicle. UpdateRPM turns
 * forward speed into wheel revolutions per minute, degrees per second, gear-side RPM and that
 * RPM's share of the motor's full rotor RPM. GroundWheel reads m_rawDPS to spin its tires.
 * UpdateRPM is protected and nothing in this class calls it, and the update hooks are empty, so a
 * subclass drives it and sets m_currentRatio.
 */
using UnityEngine;
using System;
using System.Collections;
using CYBEVIK;
using CYBEVIK.Struct;
using CYBEVIK.Struct.Base;
using CYBEVIK.Data;
using CYBEVIK.Math;
using Pro.Masters;

namespace Pro.Drive
{
	///<summary>
	/// 变速箱：提供档位信息控制发动机的工作，继承自A3D_Behaviour
	/// 主要负责档位信息维护和档位切过时的变速做主相关功能
	///</summary>
	public class Transmission : CYBEVIK_Behaviour
	{
		[NonSerialized]
		[Tooltip("当前变速比，非负数")]
		public float m_currentRatio;

		[NonSerialized]
		[Tooltip("当前齿轮实际转速，单位转/分，向车头前方为正，后方为负。此值由[当前驱动轮平均转速*变速比]获得，当此值超过发动机转子转速时，说明已经处于当前档位下的最高转速，此时将停止输出扭力。")]
		public float m_gearRPM;

		[NonSerialized]
		[Tooltip("当前齿轮实际转速百分比，代表当前齿轮转速与转子最大转速的比值")]
		public float m_gearRPMRate;

		[NonSerialized]
		[Tooltip("根据实时速度计算出的车轮实时转速，单位：转/分[revolution per minite]，向车头前方为正，后方为负")]
		public float m_rawRPM;

		[NonSerialized]
		[Tooltip("根据实时速度计算出的车轮实时转速，单位:度/秒[degree per second]，向车头前方为正，后方为负")]
		public float m_rawDPS;

		//=======================================================
		// Private Parameters
		//=======================================================
		#region Private Parameters
		//赛车对象
		[NonSerialized]
		[Tooltip("赛车对象")]
		protected Vehicle m_vehicle;

		//发动机
		[NonSerialized]
		[Tooltip("发动机对象")]
		public Motor m_motor;
		#endregion
		//=======================================================
		// Private Parameters
		//=======================================================

		//---------------------------------------------------------
		// 初始化
		//---------------------------------------------------------
		#region Init
		protected override IEnumerator OnInitSelf() {
			yield return base.OnInitSelf();

			//Init Private Params
			m_vehicle = GetComponentInParent<Vehicle>();

			AddWaitingInit(m_vehicle, CYBEVIK_InitState.AllInited);

			yield return null;
		}

		protected virtual void initMe(){

		}
		#endregion
		//---------------------------------------------------------
		// 初始化
		//---------------------------------------------------------
		
		
		//---------------------------------------------------------
		// 功能函数
		//---------------------------------------------------------
		#region Actions
		protected override void OnUpdate(){
			
		}
		protected override void OnFixedUpdate() {
			
		}

		/// <summary>
		/// m_rawDPS is m_rawRPM times 6, because one revolution per minute is 360 degrees per 60
		/// seconds. m_gearRPM uses the absolute ratio so a negative reverse ratio does not flip its
		/// sign. m_gearRPMRate divides by the rotor full RPM, so 3000 against 6000 gives 0.5.
		/// </summary>
		protected void UpdateRPM() {
			if (m_vehicle.m_atGround) {
				float velocity = m_vehicle.m_localVelocity.z;
				// Forward local speed divided by m_circumstance gives revolutions per unit time,
				// and times 60 gives RPM. For example, 20 over 2 gives 600.
				m_rawRPM = 60 * velocity / m_motor.m_circumstance;
			} else {
                //在滚动过程中实际上会继续产生一些阻尼，此阻尼始终是会产生到车轮上的，这里用刹车因子表征
                //比如轮胎摩擦阻尼、悬挂弹簧阻尼、滚动阻尼等，这些阻尼会持续的对车辆制动下去
                //主要包括两种类型：1.与速度相关的如滚动阻尼。2.随着时间增长阻尼也增大的如刹车。这里只考虑第2种
                //考虑刹车的情况
                float dampFactor = m_vehicle.getBrakeFactor();
                // In the air, each call eases the wheel speed toward 0 by the brake factor; for
                // example, factor 0.2 takes 600 to 480. With no braking it moves 10% toward the
                // rotor full RPM, so 600 toward 6000 becomes 1140. Lerp clamps its factor to 0..1.
                if(dampFactor>0.001f){
                    m_rawRPM = Mathf.Lerp(m_rawRPM, 0, dampFactor);
                }else{
                    //不考虑刹车的情况
				    m_rawRPM = Mathf.Lerp (m_rawRPM, m_vehicle.m_motor.m_rotorFullRpm, 0.1f);
                }
			}

			//与车轮转速对应的角速度(度/秒)
			m_rawDPS = m_rawRPM * 6;

			//根据实际档位计算出来的转速
			//考虑到倒档的特殊性，需要变速比去绝对值
			m_gearRPM = m_rawRPM * Mathf.Abs(m_currentRatio);

			//与转子满速对应的转速比
			m_gearRPMRate = m_gearRPM / m_motor.m_rotorFullRpm;
		}

		/// <summary>
		/// The base class always reports zero shift progress.
		/// </summary>
		public virtual float getShiftProgress(){
			return 0.0f;
		}
		#endregion
		//---------------------------------------------------------
		// 功能函数
		//---------------------------------------------------------
	}
}
