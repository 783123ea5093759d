/*
 * Drives the vehicle from player input each physics step: while the vehicle is working it is held
 * at full throttle and steered from the steer axis; otherwise it brakes with steering zeroed.
 */
using UnityEngine;
using System.Collections;
using CYBEVIK;
using CYBEVIK.Struct.Base;
using CYBEVIK.CrossPlatformInput;

namespace Pro.Drive
{
	public class PlayerInput : CYBEVIK_Behaviour
	{
		protected Vehicle m_vehicle;
		
		[SerializeField][Tooltip("加速输入轴定义，控制前进和后退")] public string accelAxis = Def.Key_Vertical;
		[SerializeField][Tooltip("转向输入轴定义，控制左右转向")] public string steerAxis = Def.Key_Horizontal;
		
		protected override System.Collections.IEnumerator OnInitSelf ()
		{
			base.OnInitSelf().MoveNext();
			
			m_vehicle = GetComponent<Vehicle>();
			AddWaitingInit(m_vehicle, CYBEVIK_InitState.AllInited);
			
			yield return null;
		}
		
		protected override void OnUpdate ()
		{
		}
		
		protected override void OnFixedUpdate()
		{
			float steerInput = 0;
			
			if (m_vehicle.isWorking)
			{
				// 启动汽车功能，并且赋予初始方向轴向系数
				m_vehicle.SetAccel(1);
				
				// 计算转向输入系数
				steerInput = CrossPlatformInputManager.AxisValue(steerAxis);
			}
			else
			{
				m_vehicle.DoBrake();
			}
			// The same value feeds both steering and yaw.
			m_vehicle.SetSteer(steerInput);
			m_vehicle.SetYaw(steerInput);
		}
	}
}
