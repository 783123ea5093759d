using UnityEngine;
using System.Collections;
using CYBEVIK.Struct.Base;
using CYBEVIK.Math;
using CYBEVIK.Util.Curcy;
using Pro.Masters;
using Pro.Level;

namespace Pro.Drive
{
	/// <summary>
	/// Picks throttle and steering for a rival car each physics step, toward the navigator's
	/// target, and slows for corners, spinning, nearby targets or recent contact with another AI
	/// car. m_accDesire, set each step from the gap to the player, can stop the car outright.
	/// </summary>
	public class AIController : CYBEVIK_Behaviour
	{
		public enum BrakeCondition
		{
			NeverBrake,                 // the car simply accelerates constantly (good for avoiding, as it doesn't slow down)
			TargetDirectionDifference,  // the car will brake according to the upcoming change in direction of the target. Useful for route-based AI, slowing for corners.
			TargetDistance,             // the car will brake as it approaches its target, regardless of the target's direction. Good for following another car too closely.
		}
		
		[System.NonSerialized][Range(0f, 1f)][Tooltip("当出现最大谨慎值时，赛车所能使用的最大速度百分比")] private float m_CautiousSpeedFactor = 0.6f;               // percentage of max speed to use when being maximally cautious
		[System.NonSerialized][Tooltip("最大谨慎值角度，接近的拐角角度超越此值时，将出现最大谨慎值")][Range(0f, 180f)] private float m_CautiousMaxAngle = 50f;                   // angle of approaching corner to treat as warranting maximum caution
		[System.NonSerialized][Tooltip("谨慎值有效距离，即接近目标到达一定范围内，谨慎因子开始作用")] private float m_CautiousMaxDistance = 20f;                // distance at which distance-based cautiousness begins
		[System.NonSerialized][Tooltip("角速度谨慎因子，此参数与角速度乘积作为谨慎参考值之一")] private float m_CautiousAngularVelocityFactor = 30f;      // how cautious the AI should be when considering its own current angular velocity (i.e. easing off acceleration if spinning!)
		[System.NonSerialized][Tooltip("角度敏感系数，AI用来乘以当前的偏差角计算转向输入，以获得合适的转向输入")] private float m_SteerSensitivity = 0.05f;                 // how sensitively the AI uses steering input to turn to face the target direction
		[System.NonSerialized][Tooltip("加速敏感系数， 用于乘以[期望高速度与当前速度的速度差]来模拟计算输入参数")] private float m_AccelSensitivity = 0.04f;                 // how sensitively the AI uses the accelerator to match the target speed
		[System.NonSerialized][Tooltip("刹车敏感系数， 用于乘以[期望低速度与当前速度的速度差]来模拟计算输入参数")] private float m_BrakeSensitivity = 1f;                    // how sensitively the AI uses the brake to match the target speed
		[System.NonSerialized][Tooltip("为避免AI漫游路线重叠，对跟随目标位置附加的侧向随机偏移范围，也用作赛车碰撞后的固定侧向偏移距离。")] private float m_LateralWanderDistance = 3f;               // the amount that the AI will wander across the road when idle
		[System.NonSerialized][Tooltip("侧向随机偏移随机值的波动速度，采用柏林噪声函数，Y固定，X=本参数*当前时间")] protected float m_LateralWanderSpeed = 0.1f;              // the speed at which the AI will wander across the road
		[System.NonSerialized][Range(0f, 1f)][Tooltip("为避免AI漫游路线重叠，在加速行进时进行的加速随机偏移范围")] protected float m_AccelWanderAmount = 0.1f;               // the amount by which the AI's acceleration will wander
		[System.NonSerialized][Tooltip("AI赛车在加速行进中，加速度随机偏移的变化速度。")] protected float m_AccelWanderSpeed = 0.1f;                // the speed at which the AI's acceleration will wander
		[System.NonSerialized][Tooltip("控制当前的AI赛车行行驶或者停止")] private bool m_Driving = true;                            // whether the AI is currently actively driving or stopped.
		[System.NonSerialized][Tooltip("到达目标的判定范围，即接近此距离后认为到达目标")] private float m_ReachTargetThreshold = 2;                 // proximity to target to consider we 'reached' it, and stopped driving.
		
		[System.NonSerialized][Tooltip("AI赛车的刹车类型，决定何时刹车/加速")] public BrakeCondition m_BrakeCondition;
		[System.NonSerialized][Tooltip("AI编号")] public int m_aiNumber = 1;
		[System.NonSerialized][Tooltip("到达目标之后是否要停止")] protected bool m_StopWhenTargetReached = false;
		[System.NonSerialized][Tooltip("加速期望参数，AI太超前会减小此参数")] public float m_accDesire = 1f;
		
		protected Vehicle m_vehicle;
		protected VehicleAssist m_vehicleAssist;
				
		protected float m_RandomPerlin;                      // A random value for the car to base its wander on (so that AI cars don't all wander in the same pattern)
		protected float m_AvoidOtherCarTime;                 // time until which to avoid the car we recently collided with
		protected float m_AvoidOtherCarSlowdown;             // how much to slow down due to the car we are avoiding
		protected float m_AvoidPathOffset;                   // direction (-1 or 1) in which to offset path to avoid other car, whilst avoidance is in effect
		
		protected Rigidbody m_Rigidbody;
		
		protected float m_CurrentTF = 0;
		
		[System.NonSerialized][Tooltip("AI当前模拟水平输入")] protected float m_steelDriveH;
		[System.NonSerialized][Tooltip("AI当前模拟垂直输入")] protected float m_steelDriveV;
		
		protected Navigator m_navigator;
		
		protected override System.Collections.IEnumerator OnInitSelf ()
		{
			// Advances the base coroutine one step, so the base setup up to its first yield runs
			// here.
			base.OnInitSelf().MoveNext();
			
			m_vehicle = GetComponent<Vehicle>();
			m_navigator = GetComponent<Navigator>();
			m_vehicleAssist = GetComponent<VehicleAssist>();
			m_Rigidbody = GetComponent<Rigidbody>();
			
			// OnInitContacts reads the level, navigator and vehicle, so all of them are registered
			// to reach AllInited first.
			AddWaitingInit(LevelMaster.Inst, CYBEVIK_InitState.AllInited);
			AddWaitingInit(m_navigator, CYBEVIK_InitState.AllInited);
			AddWaitingInit(m_vehicle, CYBEVIK_InitState.AllInited);
			AddWaitingInit(m_vehicleAssist, CYBEVIK_InitState.AllInited);
			
			yield return null;
		}
		
		protected override System.Collections.IEnumerator OnInitContacts ()
		{
			base.OnInitContacts().MoveNext();
			
			m_navigator.setNaviPath(m_vehicle.m_aiPathNumber);
			m_navigator.m_naviTarget.m_followPathCrossF = true;
			
			m_vehicle.m_isAI = true;
			m_vehicle.OnOutOfTrack += OnOutOfTrack;
			m_vehicle.OnResetPosition += OnResetPosition;
			m_vehicle.AddEvent_OnSegmentChanged(OnSegmentChanged);
			
			m_RandomPerlin = Random.value * 100;	// used for generating different wander points on multiple agents.
			
			yield return null;
		}
		
		/// <summary>
		/// Negative IDs mean there is no valid segment. A segment lookahead of zero or less falls
		/// back to the navigator's default.
		/// </summary>
		protected void OnSegmentChanged(int segID, int segPointID)
		{
			if (segID < 0 || segPointID < 0)
			{
				return;
			}
			CYBEVIK_CurvyUtil curvyPath = LevelMaster.M_Inst.CurvyPath;
			CYBEVIK_PathConfigData curSegCfg = curvyPath.getPathConfig(segID);
			int curSegLookAhead = curSegCfg.m_aiLookAhead;
			
			if (curSegLookAhead <= 0)
			{
				m_navigator.resetLookAhead();
			}
			else
			{
				m_navigator.setLookAhead(curSegLookAhead);
			}
		}
		
		protected void OnOutOfTrack()
		{
			if (m_navigator != null && m_navigator.m_naviTarget != null)
			{
				// Freezes the target while the car is off track; OnResetPosition resumes it.
				m_navigator.m_naviTarget.needUpdate = false;
			}
		}
		
		protected void OnResetPosition()
		{
			if (m_navigator != null && m_navigator.m_naviTarget != null)
			{
				m_navigator.m_naviTarget.needUpdate = true;
			}
		}
		
		protected override void OnUpdate()
		{
		}
		
		protected override void OnFixedUpdate ()
		{
			if (m_vehicle == null)
			{
				return;
			}
			NaviTarget naviTarget = null;
			
			if (m_navigator != null)
			{
				naviTarget = m_navigator.m_naviTarget;
				float stepMove = 0;
				
				// Navigation runs before the target is read so that steering uses this step's
				// target.
				m_navigator.navigate(m_vehicle.m_position, ref stepMove);
			}
			
			// m_accDesire is written by AI_DesireSpeed at the end of the previous step (initially
			// 1), so a negative value stops the car from the next step on.
			if (naviTarget == null || m_Driving == false || m_vehicle.isWorking == false || m_accDesire < 0)
			{
				m_vehicle.DoBrake();
				m_vehicle.SetSteer(0);
			}
			// 否则，如果在操控中，具体计算并控制AI赛车行进的模拟操控量值
			else
			{
				float maxSpeed = m_vehicle.m_motor.m_MaxSpeed;
				float curSpeed = m_vehicle.m_velSize;
				float desiredSpeed = maxSpeed;
				
				Vector3 forwardVec = m_vehicle.m_forwardDir;
				// Below 10% of max speed (5 when max is 50) the car's facing is used instead of
				// velocity, whose direction means little near standstill.
				if (curSpeed > maxSpeed * 0.1f)
				{
					forwardVec = m_vehicle.m_velocity;
				}
				
				switch (m_BrakeCondition)
				{
				case BrakeCondition.TargetDirectionDifference:
					{
						float angDeltaTF = Vector3.Angle(naviTarget.m_forward, forwardVec);
						float curAngVelFactor = m_vehicle.m_angularVelocity.magnitude * m_CautiousAngularVelocityFactor;
						
						// Spin (angular speed x 30) and corner angle compete, and the larger wins.
						// InverseLerp clamps to 0..1. With 0.5 rad/s (15) and a 25 degree turn,
						// caution is 25/50 = 0.5 and the desired speed is 0.8 x max. At 50 degrees
						// or more it bottoms out at 0.6 x max.
						float cautiousByAngle = Mathf.InverseLerp(0, m_CautiousMaxAngle, Mathf.Max(curAngVelFactor, angDeltaTF));
						desiredSpeed = Mathf.Lerp(maxSpeed, maxSpeed * m_CautiousSpeedFactor, cautiousByAngle);
						
						break;
					}
				case BrakeCondition.TargetDistance:
					{
						Vector3 deltaPos = naviTarget.m_position - m_vehicle.m_position;
						float targetDist = deltaPos.magnitude;
						// Inverted range: 20 or more away gives 0, 10 away gives 0.5, and on the
						// target gives 1.
						float cautiousByTargetDist = Mathf.InverseLerp(m_CautiousMaxDistance, 0, targetDist);
						
						float curAngVel = m_vehicle.m_angularVelocity.magnitude * m_CautiousAngularVelocityFactor;
						float cautiousByAngle = Mathf.InverseLerp(0, m_CautiousMaxAngle, curAngVel);
						
						float cautious = Mathf.Max(cautiousByAngle, cautiousByTargetDist);
						desiredSpeed = Mathf.Lerp(maxSpeed, maxSpeed * m_CautiousSpeedFactor, cautious);
						
						break;
					}
				case BrakeCondition.NeverBrake:
					break;
				}
				
				Vector3 targetPos = naviTarget.m_position;
				
				// Holds only for one second after the last contact with another AI car, since
				// OnCollisionStay keeps pushing the deadline.
				if (Time.time < m_AvoidOtherCarTime)    // 还在避免时，需要减速并偏离路径
				{
					desiredSpeed *= m_AvoidOtherCarSlowdown;
					targetPos += naviTarget.m_right * m_AvoidPathOffset;
				}
				
				// 根据诸参数和条件，计算加速/刹车力物理输入
				float accOrBrake = desiredSpeed < curSpeed ? m_BrakeSensitivity : m_AccelSensitivity;
				// Braking is 25 times more sensitive than accelerating. Being 5 under target gives
				// +0.2 throttle, while 5 over gives -5, clamped to full brake.
				float accelBrakeInput = Mathf.Clamp((desiredSpeed - curSpeed) * accOrBrake, -1, 1);
				
				// 根据当前汽车和目标位置的姿态差，计算水平转向的系数
				Vector3 targetLocalPos = m_transform.InverseTransformPoint(targetPos);
				// Signed angle from local forward, positive to the right. Target at local (1, 0,
				// 1) is 45 degrees, times 0.05 = 2.25, clamped to full lock. Any offset beyond 20
				// degrees is full lock.
				float targetAngle = Mathf.Atan2(targetLocalPos.x, targetLocalPos.z) * Mathf.Rad2Deg;
				// Steering is inverted whenever curSpeed is negative.
				float steerInput = Mathf.Clamp(targetAngle * m_SteerSensitivity, -1, 1) * CYBEVIK_Math.Sign(curSpeed);
				
				m_steelDriveH = steerInput;
				m_steelDriveV = accelBrakeInput;
				
				// 最终，驱动汽车进行加速度和转向
				m_vehicle.SetAccel(m_steelDriveV);
				m_vehicle.SetSteer(m_steelDriveH);
				
				// 如果达到目标，且需要在这种情况下停下车来
				if (m_StopWhenTargetReached && targetLocalPos.magnitude < m_ReachTargetThreshold)
				{
					m_Driving = false;
				}
			}
			
			// Runs on every step, including braking ones, so m_accDesire can rise back to zero or
			// above and let the car drive again.
			AI_DesireSpeed();
		}
		
		/*
		 * 计算当前帧AI赛车要达到的速度比例系数D
		 * 通过玩家赛车和当前AI赛车的位置来进行判断
		 */ 
		protected void AI_DesireSpeed()
		{
			Vehicle userVehicle = VehicleMaster.M_Inst.UserVehicle;
			
			float result = 1;
			if (userVehicle != null)
			{
				LevelConfig curLevelCfg = LevelMaster.M_Inst.CurrentLevelConfig;
				
				float aiDis = m_vehicle.m_pathDisTotal;
				float userDis = userVehicle.m_pathDisTotal;
				
				float disOffsetAiMinusUser = aiDis - userDis;
				
				result = curLevelCfg.getAIDesiredInput(m_aiNumber, disOffsetAiMinusUser, m_vehicle.getSpeedPercent());
			}
			
			m_accDesire = result;
		}
		
		/// <summary>
		/// Reacts only to other AI-controlled cars. Every step of contact moves the avoidance
		/// deadline to one second ahead.
		/// </summary>
		private void OnCollisionStay(Collision col)
		{
			if (col.rigidbody != null)
			{
				AIController otherCar = col.rigidbody.GetComponent<AIController>();
				
				if (otherCar != null)
				{
					// do not avoid immediately, but remember when we need to until
					m_AvoidOtherCarTime = Time.time + 1; 
					
					// also slow down to make room for acceleration
					if (Vector3.Angle(m_transform.forward, otherCar.m_transform.position - m_transform.position) < 90)
					{
						m_AvoidOtherCarSlowdown = 0.5f;
					}
					else
					{
						m_AvoidOtherCarSlowdown = 1;
					}
					
					// should we pass on left or right. Is the other car on left or right?
					Vector3 otherCarLocalDelta = m_transform.InverseTransformPoint(otherCar.m_transform.position);
					float otherCarAngle = Mathf.Atan2(otherCarLocalDelta.x, otherCarLocalDelta.z);
					// A car on the right (positive angle) shifts the path target 3 units to the
					// left, and a car on the left shifts it to the right.
					m_AvoidPathOffset = m_LateralWanderDistance * -CYBEVIK_Math.Sign(otherCarAngle);
				}
			}
		}
		
		protected void OnDestroy()
		{
			if (m_vehicle != null)
			{
				m_vehicle.OnOutOfTrack -= OnOutOfTrack;
			}
		}
	}
}
