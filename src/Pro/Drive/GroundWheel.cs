/*
 * Places and spins one wheel of a vehicle using a downward raycast each physics step.
 * OnFixedUpdate caches the wheel's rotation, up vector, position and its point velocity on the
 * parent rigidbody. GetWheelContact then casts from above the suspension mount, sets m_grounded,
 * and has SaveContactPoint store the nearest hit in m_contactPoint, flagging the vehicle when the
 * hit collider changes. PositionWheel moves the tire down by the suspension stretch, and OnUpdate
 * turns the tire by the transmission's degrees per second. Init finds the vehicle, rigidbody,
 * parent Suspension and first child as tire, and the update methods use these directly.
 */
using System;
using UnityEngine;
using CYBEVIK;
using CYBEVIK.App;
using CYBEVIK.Struct;
using CYBEVIK.Struct.Base;
using CYBEVIK.Effects;
using Pro.Masters;
using CYBEVIK.Math;

namespace Pro.Drive
{
	///<summary>
	/// 车轮，一个较完整的车轮由以下A3D类组合构成：
	/// 1.车轮本体，车轮本身不执行任何逻辑，只作为位置、旋转的携带者
	/// 2.轮胎，轮胎决定滚动的摩擦力和车身的受力，同时也存储了滑动与附着参数，另外，车身的重心都来自于切线侧力
	/// 3.转向，非转向轮不需要
	/// 4.刹车
	/// 5.悬挂
	/// 6.球笼/万向节/传动轴，传动轴了负责传递动力,这一套系统是可选组件。对于组合引擎来说它不需要
	///</summary>
	public class GroundWheel : CYBEVIK_Behaviour
	{
		/// <summary>
		/// PositionWheel subtracts this from the stretch along the vehicle's down direction, so a
		/// positive value raises the tire toward the mount.
		/// </summary>
		[Header("车轮参数")]
		[Tooltip("车轮可视物体中心点相对悬挂位置的偏差")]
		[SerializeField]
		protected float m_pivotOffset = 0;


		//=======================================================
		// Private Parameters
		//=======================================================
		#region Private Parameters
		//刚体，做位置修改时由此引用调用
		[NonSerialized]
		[Tooltip("车辆刚体")]
		protected Rigidbody m_rigidbody;

		//赛车对象，调用其参数
		[NonSerialized]
		[Tooltip("车辆")]
		protected Vehicle m_vehicle;

		//悬挂器
		[NonSerialized]
		[Tooltip("悬挂")]
		public Suspension m_Suspension;

		//车轮模型，所有的车轮几何参数以此为准
		[NonSerialized]
		[Tooltip("轮胎")]
		public Transform m_tire;

		//轮胎位置
		[NonSerialized]
		[Tooltip("轮胎位置")]
		public Vector3 m_tirePosition;

		//自身当前的旋转角度，绕Z轴
		[NonSerialized]
		[Tooltip("当前的车轮转角幅度，转向轮才会变化，非转向轮为0")]
		[Range(-1.0f, 1.0f)]
		public float m_steerAngle;
		#endregion
		//=======================================================
		// Private Parameters
		//=======================================================

		//=======================================================
		// Public Parameters
		//=======================================================
		#region Public Parameters
		//标记当前车轮是否落地
		[NonSerialized]
		[Tooltip("标记当前车轮是否与地面接触")]
		public bool m_grounded;
		//==============综合几何参数==================================

		//自己的旋转量
		[NonSerialized]
		[Tooltip("当前的旋转量")]
		public Quaternion m_rotation;

		//自己旋转量的反向旋转
		[NonSerialized]
		[Tooltip("当前的旋转量的反向旋转量")]
		public Quaternion m_rotationInverse;

		//自身当前的方向向量
		[NonSerialized]
		[Tooltip("自身上方方向矢量")]
		public Vector3 m_up;

		//世界坐标系下的位置
		[NonSerialized]
		[Tooltip("世界坐标下的自身位置")]
		public Vector3 m_position;

		//车轮中心速度(世界坐标系)
		[NonSerialized]
		[Tooltip("车轮中心速度(世界坐标)")]
		protected Vector3 m_wheelVelocity;

		//由于轮胎原因看起来要翻面
		[NonSerialized]
		[Tooltip("翻面因子，由于车轮的+Z轴朝向赛车的外侧，因此在行驶时，执行一对对立车轮的旋转方向左右恰好是相反的，由此翻面因子来执行调整。一般情况下，右侧车轮翻面因子为1，即不需要翻面，左侧车轮为-1，即需要翻面")]
		public float m_flippedSideFactor = 1;

		//车轮碰撞到的碰撞体
		[NonSerialized]
		[Tooltip("当前车轮与地面的接触点")]
		public WheelContact m_contactPoint = new WheelContact();
		#endregion
		//=======================================================
		// Public Parameters
		//=======================================================
		
		//=======================================================
		// Other
		//=======================================================
		#region Other
		//前后射线法检测
		protected static RaycastHit[] WheelHits = { new RaycastHit(), new RaycastHit(), new RaycastHit() };
		//命中次数
		protected static int HitNum = 0;
		//射线起点相对于悬挂中心向上方向的偏移
		protected static float HitBackDis = 1.0f;
		//射线终点相对于悬挂中心向下方向的偏移
		protected static float HitFrontDis = 0.5f;
		#endregion
		//=======================================================
		// Other
		//=======================================================
		
		//---------------------------------------------------------
		// 初始化
		//---------------------------------------------------------
        #region Init
		protected override System.Collections.IEnumerator OnInitSelf() {
			yield return base.OnInitSelf();

			// The vehicle is found among the ancestors, so the wheel must sit under a Vehicle
			// object.
			m_vehicle = GetComponentInParent<Vehicle>();
			AddWaitingInit(m_vehicle, CYBEVIK_InitState.AllInited);

			yield return null;
		}

        protected override System.Collections.IEnumerator OnInitContacts(){
            yield return base.OnInitContacts();

			// The rigidbody is found the same way; its GetPointVelocity supplies m_wheelVelocity
			// every physics step.
			m_rigidbody = GetComponentInParent<Rigidbody>();
			
            //悬挂引用
            m_Suspension = m_transform.parent.GetComponent<Suspension>();
			
			//车轮轮胎引用（如果为空表示不需要车轮轮胎）
			if(m_transform.childCount > 0)	m_tire = m_transform.GetChild(0);

			//轮胎渲染方向修正的参数
			updateFlippedSideFactor();

            yield return null;
        }
		#endregion
        //---------------------------------------------------------
        // 初始化
        //---------------------------------------------------------

		//---------------------------------------------------------
		// 功能函数
		//---------------------------------------------------------
		#region Actions
		public void updateFlippedSideFactor(){
			if (m_vehicle != null && m_vehicle.m_transform != null) {
				// A negative dot product between the wheel's forward and the vehicle's right gives
				// factor -1. For example, a wheel whose forward points to the vehicle's left is
				// flipped so its spin matches the other side.
				bool flippedSide = Vector3.Dot (m_transform.forward, m_vehicle.m_transform.right) < 0;
				m_flippedSideFactor = flippedSide ? -1 : 1;
			}
		}

		protected override void OnUpdate () {
			RotateWheel ();
		}

		/// <summary>
		/// The cached values must be refreshed before GetWheelContact, because SaveContactPoint
		/// reads m_wheelVelocity, m_rotationInverse and m_up. PositionWheel runs last in the step.
		/// </summary>
		protected override void OnFixedUpdate ()
		{
			//Physics模式下全程调用
			//保存自身变换信息
			//自身变换量
			m_rotation = m_transform.rotation;

			//自身旋转量的反向旋转
			m_rotationInverse = Quaternion.Inverse(m_rotation);

			//自身上方向量
			m_up = m_rotation * CYBEVIK_TransformUtil.Vector3_up;

			//世界坐标系下的自身位置
			m_position = m_transform.position;

			//当前车轮中心速度
			m_wheelVelocity = m_rigidbody.GetPointVelocity (m_position);

			//获取轮胎接触点
			GetWheelContact();

			//定位此次轮胎
			PositionWheel ();
		}

		//车轮中心在一个物理帧内的偏移量
		static Vector3 offset = new Vector3();
		protected void GetWheelContact()
		{
			//悬挂行程到轮胎离地的距离
			float dis = m_vehicle.m_motor.m_suspensionDistance + m_vehicle.m_motor.m_wheelRadius + HitBackDis + HitFrontDis;
			// The ray covers HitBackDis above the mount, the suspension travel, the wheel radius
			// and HitFrontDis below. For example, travel 0.3 and radius 0.35 give 0.3+0.35+1.0+0.5
			// = 2.15. The 0.001 floor keeps the length positive when the motor values are zero or
			// negative.
			if (dis < 0.001f) dis = 0.001f;

			// Hits go into the shared static WheelHits buffer, so at most three are kept and every
			// wheel overwrites them in turn. SaveContactPoint therefore reads them within the same
			// call. Triggers are ignored, and only layers in the drivable mask count.
			HitNum =  Physics.RaycastNonAlloc(m_Suspension.m_position + m_vehicle.m_upDir * HitBackDis, m_vehicle.m_downDir, WheelHits, dis, PhysicsMaster.M_Inst.m_canDriveMaskFlag, QueryTriggerInteraction.Ignore);

			//更新接触状态
			if(HitNum > 0)
			{
				m_grounded = true;
			}else{
				m_grounded = false;
			}

			//碰撞点及碰撞体的更新
			SaveContactPoint();
		}

		//保存碰撞点
		protected void SaveContactPoint()
		{
			if (m_grounded)
			{
				//计算车轮中心在这0.02秒内的偏移量
				offset.x = m_wheelVelocity.x * CYBEVIK_App.fixedDeltaTime;
				// The offset is the wheel centre's travel over one fixed step; for example,
				// velocity (0,0,20) with a 0.02 step gives (0,0,0.4).
				offset.y = m_wheelVelocity.y * CYBEVIK_App.fixedDeltaTime;
				offset.z = m_wheelVelocity.z * CYBEVIK_App.fixedDeltaTime;

				int nearestHitID = 0;
				// Hits are not assumed to be sorted, so a linear scan keeps the smallest distance.
				// For example, distances 1.4, 1.2 and 1.9 select index 1.
				if (HitNum > 1)
				{
					//找出射线法碰撞到的地面的碰撞点，说明是一个非平滑的地面，需要选出最近的碰撞点
					float minDistance = WheelHits[0].distance;
					for (int i = 1; i < HitNum; i++)
					{
						float curDis = WheelHits[i].distance;
						if (curDis < minDistance)
						{
							minDistance = curDis;
							nearestHitID = i;
						}
					}
				}

				// Ray distances start HitBackDis above the mount, so subtracting it measures from
				// the mount. A hit at 1.4 becomes 0.4, and ground above the mount gives a negative
				// value.
				float dis = WheelHits[nearestHitID].distance - HitBackDis;
				// The velocity is converted into the wheel's local frame. The vehicle's changed
				// flag is only set here, never cleared.
				if(m_contactPoint.SaveParams(ref WheelHits[nearestHitID], dis, offset, m_rotationInverse * m_wheelVelocity)) {
					m_vehicle.m_wheelColliderChanged = true;
				}
			}else{
				//车轮未落地时清除接触参数
				m_contactPoint.clearParams(m_up);
			}
		}

		//定位车轮
		protected void PositionWheel()
		{
			//悬挂伸长量修正车轮由于刚体的密度大小而产生的“深陷”，会导致车轮基于射线法碰撞检测的结果出现不精确
			//的问题。
			float stretchOffset = m_Suspension.m_stretch * m_vehicle.m_motor.m_suspensionDistance;
			// Stretch times travel is how far the tire hangs below the mount, floored at 0. For
			// example, stretch 0.5 with travel 0.3 gives 0.15, and a pivot offset of 0.05 leaves
			// 0.1 along down.
			stretchOffset = Mathf.Max(stretchOffset, 0.0f);

			Vector3 useWheelposOffset = m_vehicle.m_downDir * (stretchOffset - m_pivotOffset);

			//最终轮胎位置
			m_tirePosition = m_Suspension.m_position + useWheelposOffset;

			// For AI vehicles m_tirePosition is still computed, but the tire transform is left
			// where it is.
			if(m_vehicle.m_isAI)return;

			//更新轮胎位置
			if(m_tire != null)
				m_tire.position = m_tirePosition;
		}

		protected void RotateWheel() {
			// Spinning is skipped when the LOD state is at or below Nearby in the enum's order, or
			// when there is no tire.
			if(m_vehicle.m_lod.m_lodState <= CYBEVIK.Util.CYBEVIK_LodState.Nearby || m_tire == null){
				return;
			}

			// The tire turns about its local Z axis. For example, 600 degrees per second over a
			// 1/60 s frame turns it 10 degrees, reversed when the flip factor is -1.
			m_tire.Rotate(CYBEVIK_TransformUtil.Vector3_forward, m_vehicle.m_transmission.m_rawDPS * m_flippedSideFactor * CYBEVIK_App.deltaTime);
		}

		protected virtual void OnDestroy(){
            
        }

		#endregion
		//---------------------------------------------------------
		// 功能函数
		//---------------------------------------------------------
	}
}
