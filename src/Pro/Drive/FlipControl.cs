/*
 * Applies corrective accelerations to an airborne vehicle's rigidbody on every physics step.
 * OnFixedUpdate returns early when the vehicle is on the ground, or when crash-disabling is on and
 * the body is crashing. Otherwise it builds m_velQuat from gravity-up and velocity and caches the
 * pitch, yaw and roll inputs. It then calls side drag, downward push, rotation correction and dive
 * in that order. Every force and torque uses ForceMode.Acceleration, so the rigidbody's mass has
 * no effect.
 */
using UnityEngine;
using System.Collections;
using System;
using CYBEVIK;
using CYBEVIK.Struct.Base;
using CYBEVIK.Math;
using CYBEVIK.App;


namespace Pro.Drive
{
	public class FlipControl : CYBEVIK_Behaviour {
		protected Rigidbody m_rigidbody;
		protected Vehicle m_vehicle;
		
		[NonSerialized]
		[Tooltip("地面的陡峭限制，记录了地面法线矢量和全局上方矢量之间最小的Dot值，即地面法线和全局上面矢量之间的夹角不能超过此Dot值对应的角度（0.5对应60度），否则认为地面太过陡峭，不再予以校正")]
		protected static float groundSteepnessLimit=0.5f;
		[Tooltip("当赛车高空降落时的俯冲角调整速度")]
		[SerializeField]protected float m_flyDive=0;
		[Tooltip("控制飞行时，用于控制侧向偏移校正的力")]
		[SerializeField]
		[Range(0,100)]
		public float m_flySideDragForce=20f;
		[Tooltip("控制飞行时，用于旋转方位校正的主动扭矩因子，决定了车体在空中恢复到直立方向（指将赛车上方调整到当前位置地面垂直上方）的速度")]
		[SerializeField]
		public Vector3 m_rotationCorrection = new Vector3( 100, 100, 100);
		[Tooltip("控制飞行时，用于旋转校正的角速度阻尼因子，与rotationCorrection一起作用，此参数起到对刚体初始角速度附加修正的作用")]
		[SerializeField]
		[Range(0f,100f)]
		public float angularVelocityDamp = 10;
		[Tooltip("控制飞行时，用于向下压低的力量")]
		[SerializeField]
		[Range(0,100)]
		public float m_flyDownPushForce = 50f;
		[SerializeField]
		[Range(0,100)]
		[Tooltip("低空与中高空分界")]
		public float m_lowSky=2f;
		[Range(0,100)]
		[Tooltip("中高空与高空分界")]
		[SerializeField]
		public float m_highSky=6f;
		
		
		[NonSerialized]
		[Tooltip("Distance to check for ground for reference normal for rotation correction")]
		protected float  groundCheckDistance = 100;
		[NonSerialized]
		[Tooltip("是否在发生车身碰撞时禁止翻转控制")]
		protected bool m_disableDuringCrash=false;
		[NonSerialized]
		[Tooltip("是否使用自由旋转，自由旋转时，将不考虑辅助转向策略")]
		protected bool m_freeSpinFlip=false;
		[NonSerialized]
		[Tooltip("是否允许当玩家没有输入的时候，自动停止翻转，即逐渐消除各向角速度")]
		public bool m_autoStopFlip=true;
		/// <summary>
		/// Rebuilt on every airborne fixed step before the helpers run; only Dive reads it.
		/// </summary>
		[Tooltip("建立一个前方指向重力反方，上方靠近当前赛车速度方向的一个旋转四元数，用于构建校正方向。靠近当前赛车速度方向指的是：当前上方矢量位于当前赛车速度方向与全局上方矢量交叉构成”的平面中，且靠近赛车速度方向一侧的，与全局上方垂直的向量")]
		protected Quaternion m_velQuat;
		/// <summary>
		/// Input snapshot taken in OnFixedUpdate; a direct call to the public
		/// ApplyRotationCorrection sees the last cached yaw.
		/// </summary>
		protected float m_pI;
		protected float m_yI;
		protected float m_rI;
		
		protected override IEnumerator OnInitSelf ()
		{
			// Steps the base initialisation coroutine only as far as its first yield instead of
			// yielding it.
			base.OnInitSelf().MoveNext();
			
			m_rigidbody = GetComponent<Rigidbody>();
			m_vehicle = GetComponent<Vehicle>();
			
			AddWaitingInit(m_vehicle,CYBEVIK_InitState.AllInited);
			yield return null;
		}
		protected override void OnUpdate () {
		}
		
		protected override void OnFixedUpdate(){
			if(m_vehicle.m_atGround)
				return;
			if(m_disableDuringCrash && m_vehicle.m_inBodyCrashing)
				return;
			Vector3 vel=m_vehicle.m_velocity;
			// A zero velocity would give LookRotation no direction, so the vehicle's forward
			// vector stands in.
			if(vel==CYBEVIK_TransformUtil.Vector3_zero){
				vel=m_vehicle.m_forwardDir;
			}
			Vector3 lookDir=m_vehicle.m_gravityUp;
			if(lookDir==CYBEVIK_TransformUtil.Vector3_zero){
				lookDir=m_vehicle.m_upDir;
			}
			
			m_velQuat=CYBEVIK_Math.LookRotation(lookDir,vel);
			m_pI=m_vehicle.m_pitchInput;
			m_yI=m_vehicle.m_yawInput;
			m_rI=m_vehicle.m_rollInput;
			
			ApplySideDragForce();
			ApplySkyPushForce();
			ApplyRotationCorrection();
			Dive();
		}
		private void ApplySideDragForce()
		{
			if (m_vehicle.m_isResetting || m_vehicle.m_atGround || m_vehicle.m_freeMotion)
				return;
			
			// Below m_lowSky there is no side force; above it, yaw input pushes along the path's
			// right, e.g. yaw 0.5 with force 20 gives 10 m/s².
			if (m_vehicle.m_height > m_lowSky)
			{
				float dot=m_flySideDragForce*m_yI;
				if(dot!=0){
					Vector3 sideForce = m_vehicle.m_PathRightDir * dot;
					m_rigidbody.AddForce(sideForce,ForceMode.Acceleration);
				}
			}
		}
		
		private void ApplySkyPushForce()
		{
			if (m_vehicle.m_isResetting || m_vehicle.m_atGround)
				return;
			if (m_vehicle.m_height > m_lowSky)
			{
				// t runs 0..1 between the two heights, and five squarings raise it to the 32nd
				// power: with heights 2 and 6, height 5 gives 0.75^32≈0.0001, so the push is
				// almost nil until near m_highSky, where it reaches m_flyDownPushForce.
				float t=Mathf.InverseLerp(m_lowSky,m_highSky,m_vehicle.m_height);
				t*=t;t*=t;t*=t;t*=t;t*=t;
				
				float force=m_flyDownPushForce*t;
				if(force>0){
					Vector3 downForce = m_vehicle.m_gravityDown * force;
					m_rigidbody.AddForce(downForce,ForceMode.Acceleration);
				}
			}
		}

		public void ApplyRotationCorrection()
		{
			//如果是重置中，或者在地面上，或者是自由转向中，或者车身正在碰撞中，则禁止矫正
			if (m_vehicle.m_isResetting || m_vehicle.m_atGround || m_vehicle.m_freeMotion || m_vehicle.m_inBodyCrashing || !m_vehicle.isWorking)
				return;
			
			//获取相应矢量和dot值
			float fwdDot=m_vehicle.m_forwardDot;
			float rightDot = m_vehicle.m_rightDot;
			float uDot=m_vehicle.m_upDot;
			
			Vector3 corr=CYBEVIK_TransformUtil.Vector3_zero;
			Vector3 angVel=m_vehicle.m_localAngularVel;
			//---根据俯仰角，求一个向上的力，此力用于减少垂直平面俯仰角，即减小顶在天空的角
			float pitchPush=fwdDot*(1-Mathf.Abs(rightDot));
			//---新版的公式，把uDot用于阻尼
			corr.x=pitchPush*m_rotationCorrection.x-angVel.x*uDot*uDot*angularVelocityDamp;
			
			//---根据水平偏角，求校正的垂直力
			//求一个和路径偏移方向上的力，此力用于旋转车辆以尽快的回正
			//全新的公式，现在不再参与长度计算（即不再除以2，而是用全系数），这样的结果是：
			//1、当车轮水平偏移达到45度时，和，车辆车头偏移角达到45度是这个转矢量达到最大值（不会超过1*100），同时dfwdPush等于0
			//2、当车轮水平偏移达到90度时，此转矢量会减半（最大50*100）
			//3、当车轮水平偏移越过90度时，如果车头偏移角小于车轮偏移角，则偏移力会增加，此增幅最大一倍，此时dfwdPush将不为0
			Vector3 pathRightDir=-m_vehicle.m_PathRightDir;
			// When the nose points against the path direction (dPath>0), dPath is added with the
			// same sign as the sideways term, raising it, e.g. 0.7 plus 0.7 gives 1.4.
			float dfwdPush=Vector3.Dot(m_vehicle.m_forwardDir,pathRightDir);
			float dPath=Vector3.Dot(m_vehicle.m_forwardDir,-m_vehicle.m_PathForwardDir);
			if(dPath>0)
				dfwdPush+=dPath*CYBEVIK_Math.Sign(dfwdPush);
			
			//新版的公式，把uDot用于阻尼
			corr.y=dfwdPush*m_rotationCorrection.y-angVel.y*uDot*uDot*angularVelocityDamp;

			// Above the midpoint of the two heights (4 with the defaults) and with yaw input, roll
			// and pitch dots are measured against gravity-up turned by a fixed rotation chosen by
			// the sign of yaw.
			if(m_vehicle.m_height>(m_highSky+m_lowSky)/2&&!m_vehicle.m_freeMotion&&m_yI!=0){
				Vector3 up=m_vehicle.m_gravityUp;
				Quaternion q;
				if(m_yI>0)
					q=CYBEVIK_Math.LookRotation(CYBEVIK_TransformUtil.Vector3_right,CYBEVIK_TransformUtil.Vector3_up);
				else
					q=CYBEVIK_Math.LookRotation(CYBEVIK_TransformUtil.Vector3_left,CYBEVIK_TransformUtil.Vector3_up);
				
				up=q*m_vehicle.m_gravityUp;
				rightDot=Vector3.Dot(m_vehicle.m_rightDir,up);
				fwdDot= Vector3.Dot(m_vehicle.m_forwardDir, up);
			}			
			//---根据横滚角，求一个反向（矢量相反）的力，此力用于减少水平滚转角（不包括反方向倒立的情况（将有另外的反倒立的校正力量进行使其恢复））
			float rollPush=-rightDot*(1-Mathf.Abs(fwdDot));//滚转角越小，此值越大,“ -1* ”的意义是转矢量方向与当前渡转角方向（即右侧作为正方向，左侧作为负方向）相反

			corr.z=rollPush*m_rotationCorrection.z-angVel.z*uDot*uDot*angularVelocityDamp;

			
			// corr is built in local axes to match m_localAngularVel, hence the relative torque.
			m_rigidbody.AddRelativeTorque(corr,ForceMode.Acceleration);
		}
		

		
		protected void Dive(){
			// m_flyDive defaults to 0, so diving stays off unless it is set.
			if(m_flyDive<=0 || m_vehicle.m_freeMotion)
				return;

			// Speed saturates at 100, and a clamped upDot gives no dive torque when the car is
			// upside down: speed 50, upDot 0.8 and dive 2 give 0.5×0.8×2=0.8.
			float dot=Mathf.Clamp01(m_vehicle.m_velSize*0.01f)*Mathf.Clamp01(m_vehicle.m_upDot)*m_flyDive;
			
			m_rigidbody.AddTorque(m_velQuat*CYBEVIK_TransformUtil.Vector3_left*dot,ForceMode.Acceleration);
		}
		
		
		
	}
}
