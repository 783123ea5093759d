/*
 * Drives a chase camera for a racing vehicle. Views from m_cameraViews set goal height, distance
 * and field of view, and the running values ease toward those goals on each fixed step. Once the
 * race state reaches AllLoaded and a Vehicle target exists, FirstRotate swings the camera from the
 * start pose set by FirstSet to behind the car, then sets BeginAccount. After that,
 * UpdateViewSmooth and UpdatePositionAndRotation follow the vehicle's path frame. Both the
 * component's own Camera and a child Camera get the same field of view, and the former serves as
 * audio listener from OnInitContacts until OnDestroy.
 */
using System;
using UnityEngine;
using System.Collections;
using CYBEVIK.Util.Debuger;
using CYBEVIK.Struct.Base;
using CYBEVIK.Util;
using CYBEVIK;
using CYBEVIK.Math;
using CYBEVIK.Cameras;
using Pro.Drive;
using CYBEVIK.Audio;

namespace Pro.Masters
{
    [RequireComponent(typeof(Camera))]
    public class CameraControl : CYBEVIK_Behaviour
    {
        /// <summary>
        /// Preset views chosen by index through setCameraView, and resetCamera applies index 0.
        /// Each entry supplies the height, distance, distance limits, field of view and smoothing
        /// time that are copied into the fields below.
        /// </summary>
        [SerializeField]
        [Tooltip("所有预制的视角")]
        [Header("赛车视角设置")]
        public CYBEVIK_CameraView[] m_cameraViews = new CYBEVIK_CameraView[]{
            new CYBEVIK_CameraView( 3 ,4 , 60 ,0.5f ),
            new CYBEVIK_CameraView( 3 ,4 , 70 ,0.5f ),
            new CYBEVIK_CameraView( 3 ,4 , 80 ,0.5f ),
            new CYBEVIK_CameraView( 3.5f ,5 , 100 ,0.5f ),
            new CYBEVIK_CameraView( 8 ,9 , 100 ,0.5f )
        };


        /// <summary>
        /// Goal values written by setCameraView; the matching ...Run fields ease toward them rather
        /// than jumping.
        /// </summary>
        [NonSerialized]
        [Tooltip("当前相机期望达到的的目标高度")]
        protected float m_height;

        [NonSerialized]
        [Tooltip("当前相机期望达到的目标距离")]
        protected float m_distance;

        [NonSerialized]
        [Tooltip("当前相机期望达到的目标视野角度")]
        protected float m_fieldOfView;

        [NonSerialized]
        [Tooltip("相机视角之间切换时的变化时间")]
        private float m_smoothViewTime;

        /// <summary>
        /// Values actually used to place the camera. FirstSet seeds them from m_BeginDisAndH, then
        /// FirstRotate or UpdateViewSmooth moves them toward the goals on each fixed step.
        /// </summary>
        [NonSerialized]
        [Tooltip("运行的相机距离目标高度")]
        protected float m_heightRun;
        [NonSerialized]
        [Tooltip("运行的相机距离目标距离")]
        protected float m_distanceRun;

        /// <summary>
        /// Limits copied from the current view. UpdateViewSmooth clamps both the speed-adjusted
        /// goal distance and the running distance to this range.
        /// </summary>
        [NonSerialized]
        [Tooltip("运行的相机距离目标最小距离")]
        protected float m_distanceMin;
        [NonSerialized]
        [Tooltip("运行的相机距离目标最大距离")]
        protected float m_distanceMax;

        [NonSerialized]
        [Tooltip("运行的相机视野角度")]
        protected float m_fieldOfViewRun;

        /// <summary>
        /// x is the start distance and y the start height where FirstSet places the camera before
        /// the intro swing.
        /// </summary>
        [SerializeField]
        [Tooltip("相机初始的距离和高度")]
        protected Vector2 m_BeginDisAndH = new Vector2(50, 50);

        /// <summary>
        /// Smooth time in seconds that FirstRotate uses for distance, height and angle during the
        /// intro swing.
        /// </summary>
        [SerializeField]
        [Range(0,5)]
        [Tooltip("相机初始的旋转和接近速度时间")]
        private float m_BeginSmoothTime = 1f;

        [NonSerialized]
        [Tooltip("远景相机")]
        public Camera m_cameraDistant;

        [NonSerialized]
        [Tooltip("近景相机")]
        public Camera m_cameraNear;

        // target which the camera follow
        [NonSerialized]
        [Tooltip("追踪赛车目标")]
        public Vehicle m_moveTarget = null;

        [NonSerialized]
        [Tooltip("追踪目标")]
        public Transform m_target = null;

        /// <summary>
        /// setCameraTrans and UpdatePositionAndRotation both aim at the vehicle position plus this
        /// much along up, so the vertical part of the look vector is height minus this value.
        /// </summary>
        [Tooltip("相机跟随的目标点在赛车上方一点距离，决定了相机俯仰调整")]
        [SerializeField]
        protected float m_followTargetTop = 2f;

        /// <summary>
        /// Roll offset that UpdateUpward eases toward the vehicle's m_cameraRollDegree.
        /// m_rollQuaternion is rebuilt every time this changes, so the quaternion has been set
        /// whenever the offset is non-zero.
        /// </summary>
        [NonSerialized]
        [Tooltip("当前相机相对前方的偏差桶滚角度")]
        private float m_rollDegreeOffset = 0f;

        [NonSerialized]
        [Tooltip("当前相机相对前方的偏差桶滚旋转")]
        private Quaternion m_rollQuaternion;

        /// <summary>
        /// The current pair gives the forward and up used for the rotation, and the follow pair
        /// gives the goals they are smoothed toward. setCameraTrans sets each pair equal, so
        /// following starts without lag.
        /// </summary>
        private Vector3 m_currentForward;
        private Vector3 m_currentUpward;
        private Vector3 m_followForward;
        private Vector3 m_followUpward;

        private int m_cameraViewID = 0;

        /// <summary>
        /// Start yaw in degrees around the up axis. FirstSet copies it into m_BeginDegreeTick,
        /// which FirstRotate then eases to 0.
        /// </summary>
        [SerializeField][Range(1, 300)]
        [Tooltip("初始角度")]
        private float m_BeginDegree = 180;

        /// <summary>
        /// Running intro angle. Its initial 180 is replaced only when FirstSet runs, and the intro
        /// ends once its magnitude is at most 0.5.
        /// </summary>
        [NonSerialized]
        [Tooltip("初始角度计数")]
        private float m_BeginDegreeTick = 180;

        [Tooltip("相机跟随目标XZ方向变化的平滑过渡时间")]
        [SerializeField]
        private float m_smoothTime_rotXZ = 0.04f;

        [SerializeField]
        [Tooltip("相机跟随目标Y方向变化的平滑过渡时间")]
        private float m_smoothTime_rotY = 0.04f;

        /// <summary>
        /// SmoothDamp velocity state, with m_smoothVar0 for the up vector and m_smoothVar1 for the
        /// follow direction. Each must persist between steps for the damping to work.
        /// </summary>
        private Vector3 m_smoothVar0;
        private Vector3 m_smoothVar1;

        #region Singletone
        public static CameraControl M_Inst;
        /// <summary>
        /// Finds the component on the main camera node under the masters node on first use and
        /// caches it in M_Inst. The lookup runs again only while the cache is null.
        /// </summary>
        public static CameraControl Inst
        {
            get
            {
                if (M_Inst == null)
                {
                    M_Inst = CYBEVIK_NodeUtil.MatchComponent<CameraControl>(Def.STR_Masters + "/" + Def.STR_MainCamera);
                }
                return M_Inst;
            }
        }
        #endregion

        protected override IEnumerator OnInitSelf()
        {
            // Advances the base coroutine by one step only, so any base work after its first yield
            // is not run here.
            base.OnInitSelf().MoveNext();

            m_cameraDistant = m_transform.GetComponent<Camera>();
            // The near camera is the first Camera in the subtree of child 0, the child itself
            // included. This requires at least one child, and the result may be null, which later
            // code checks.
            m_cameraNear = m_cameraDistant.transform.GetChild(0).GetComponentInChildren<Camera>();
            // Both cameras stay disabled until toogleCameras(true) is called.
            toogleCameras(false);
            CYBEVIK_Lod.SetLodCamera(m_cameraDistant);
            // Declares init dependencies on RacingMasters and on AudioMaster reaching AllInited.
            AddWaitingInit_Self(RacingMasters.Inst);
            AddWaitingInit(AudioMaster.Inst, CYBEVIK_InitState.AllInited);

            m_currentForward = m_transform.forward;
            yield return null;
        }

        protected override IEnumerator OnInitContacts()
        {
            base.OnInitContacts().MoveNext();
            CYBEVIK_AudioManager.registCameraAudioListener(m_cameraDistant);

            // Applies view 0 and, if the race is already Racing, the start pose.
            resetCamera();
            yield return null;
        }
        #region Update
        /// <summary>
        /// Velocity state for the distance, height and angle Mathf.SmoothDamp calls in FirstRotate.
        /// </summary>
        private float m_sd_0;
        private float m_sd_1;
        private float m_sd_2;
        protected override void OnUpdate()
        {
        }


        protected override void OnFixedUpdate()
        {
            // Nothing moves until the race reports AllLoaded.
            if (!RacingMasters.ReachState(RacingState.AllLoaded))
            {
                return;
            }

            if (m_moveTarget != null)
            {
                if (!RacingMasters.ReachState(RacingState.BeginAccount))
                {
                    // Mathf.SmoothDamp only approaches 0, so the 0.5 degree threshold is what ends
                    // the intro and moves the race to BeginAccount; follow mode starts on the next
                    // fixed step.
                    FirstRotate();

                    if (Mathf.Abs(m_BeginDegreeTick) > 0.5f)
                    {
                        return;
                    }
                    RacingMasters.SetState(RacingState.BeginAccount);
                }
                else
                {
                    // The view values ease first, so the pose below uses this step's distance and
                    // height.
                    UpdateViewSmooth();
                    UpdatePositionAndRotation();
                }
            }

        }
        #endregion


        #region Function
        // set target to be followed
        public void resetCamera()
        {
            // Every reset falls back to view 0 and discards any view chosen earlier.
            setCameraView(0);

            if (m_target != null)
            {
                m_moveTarget = m_target.GetComponent<Vehicle>();
            }
            else
            {
                m_moveTarget = null;
            }
            // The start pose is set only once the race is in Racing; earlier calls leave the run
            // values as they are.
            if (RacingMasters.ReachState(RacingState.Racing))
            {
                FirstSet();
            }
        }

        public void FirstSet()
        {
            // Without a Vehicle target, no pose is set.
            if (m_moveTarget == null)
            {
                return;
            }
            m_distanceRun = m_BeginDisAndH.x;
            m_heightRun = m_BeginDisAndH.y;
            m_BeginDegreeTick = m_BeginDegree;
            setCameraTrans(m_distanceRun, m_heightRun, m_BeginDegreeTick);
        }

        protected void FirstRotate()
        {
            // Mathf.SmoothDamp reads Time.deltaTime, which inside a fixed update is the fixed
            // step. Each value keeps its own velocity in m_sd_*.
            m_distanceRun = Mathf.SmoothDamp(m_distanceRun, m_distance, ref m_sd_0, m_BeginSmoothTime);
            m_heightRun = Mathf.SmoothDamp(m_heightRun, m_height, ref m_sd_1, m_BeginSmoothTime);

            m_BeginDegreeTick = Mathf.SmoothDamp(m_BeginDegreeTick, 0, ref m_sd_2, m_BeginSmoothTime);

            setCameraTrans(m_distanceRun, m_heightRun, m_BeginDegreeTick);
            // During the intro the field of view jumps straight to the goal instead of easing.
            m_fieldOfViewRun = m_fieldOfView;
            m_cameraDistant.fieldOfView = m_fieldOfViewRun;

            if (m_cameraNear != null)
            {
                m_cameraNear.fieldOfView = m_fieldOfViewRun;
            }
        }

        /// <summary>
        /// Example with distance 50, height 50, degree 180 and a level target forward f: the offset
        /// -50f + 50up, turned half a turn about up, becomes +50f + 50up. The camera therefore
        /// starts ahead of the car looking back, and with degree 0 it sits behind.
        /// </summary>
        protected void setCameraTrans(float distance, float height, float degree)
        {
            Vector3 pos = m_target.position;
            Vector3 up = CYBEVIK_TransformUtil.Vector3_up;
            Vector3 dir = m_target.forward;

            Quaternion q = Quaternion.AngleAxis(degree, up);

            Vector3 p = -dir * distance + up * height;

            p = q * p;
            Vector3 p0 = pos + p;
            m_transform.position = p0;


            // The same offset measured from the look point m_followTargetTop above the target;
            // negating it gives the direction from the camera to the look point.
            p = -dir * distance + up * (height - m_followTargetTop);
            p = q * p;

            m_followForward = -p.normalized;
            m_currentForward = m_followForward;
            m_followUpward = up;
            m_currentUpward = up;
            m_transform.rotation = CYBEVIK_Math.LookRotation(m_currentForward, m_currentUpward);
        }

        public void setCameraView(int viewID)
        {
            // A missing array or out-of-range ID is logged and the current goals are kept.
            // Otherwise only the goals change, and UpdateViewSmooth eases the run values toward
            // them.
            if (m_cameraViews != null && viewID >= 0 && viewID < m_cameraViews.Length)
            {
                m_cameraViewID = Mathf.Clamp(viewID, 0, m_cameraViews.Length - 1);
                m_height = m_cameraViews[m_cameraViewID].m_height;
                m_fieldOfView = m_cameraViews[m_cameraViewID].m_fieldOfView;
                m_distance = m_cameraViews[m_cameraViewID].m_distance;
                m_smoothViewTime = m_cameraViews[m_cameraViewID].m_smoothTime;
                m_distanceMin = m_cameraViews[m_cameraViewID].m_distanceMin;
                m_distanceMax = m_cameraViews[m_cameraViewID].m_distanceMax;
            }
            else
            {
                CYBEVIK_Debug.LogError("m_cameraViews:" + m_cameraViews + "  viewID:" + viewID);
            }
        }

        /// <summary>
        /// resetCamera repeats the Vehicle lookup, then resets the view to 0 and, when Racing, the
        /// start pose.
        /// </summary>
        public void setTrackTarget(Transform transform)
        {
            m_target = transform;
            if (m_target != null)
            {
                m_moveTarget = m_target.GetComponent<Vehicle>();
            }
            else
            {
                m_moveTarget = null;
            }
            resetCamera();
        }


        // according to vehicle's undulating state, and the bank angle
        protected Vector3 UpdateUpward()
        {
            float rollDegree = m_moveTarget.m_cameraRollDegree;

            // The offset moves halfway to the vehicle roll on each call and snaps once within
            // 0.001. For example, roll 10 from 0 gives 5, 7.5, 8.75. The axis is the path forward
            // direction at the moment of the last change.
            if (m_rollDegreeOffset != rollDegree)
            {
                m_rollDegreeOffset += (rollDegree - m_rollDegreeOffset) * 0.5f;
                if (Mathf.Abs(m_rollDegreeOffset - rollDegree) < 0.001f)
                {
                    m_rollDegreeOffset = rollDegree;
                }

                Vector3 dir = m_moveTarget.m_PathForwardDir;

                m_rollQuaternion = Quaternion.AngleAxis(m_rollDegreeOffset, dir);
            }

            Vector3 upwardDir = m_moveTarget.m_PathUpDir;
            
            // A zero offset skips the rotation and returns the path up unchanged.
            if ( m_rollDegreeOffset != 0) 
            {
                upwardDir = m_rollQuaternion * upwardDir;
            }

            return upwardDir;
        }


        // update a new position when the target moved away and make the position smooth
        protected void UpdatePositionAndRotation()
        {
            Vector3 pos = m_moveTarget.m_position;

            Vector3 up = m_moveTarget.m_PathUpDir;
            Vector3 tnormal = m_moveTarget.m_PathForwardDir;
            Vector3 dir = m_moveTarget.m_forwardDir;

            Vector3 followForward;
            // up x dir followed by side x up removes the part of the heading along path up,
            // leaving its direction in the path plane. If heading and up are parallel the result
            // is zero, the dot is 0, and the else branch runs.
            Vector3 sideDir = Vector3.Cross(up, dir);
            Vector3 trueFoward = Vector3.Cross(sideDir, up);
            float foward_sign = Vector3.Dot(trueFoward, tnormal);
            // The heading is followed only while it points along the path forward and the angular
            // speed magnitude is under 180. Otherwise the line from the camera to the vehicle,
            // flattened the same way, is used instead of the car's own heading.
            if (foward_sign > 0 && m_moveTarget.m_angularVelMagnitude < 180f) // angle(trueFoward,tnormal) < 90
            {
                followForward = trueFoward;
            }
            else 
            {
                Vector3 tmoveDir = pos - m_transform.position;
                Vector3 oside = Vector3.Cross(up, tmoveDir);
                followForward = Vector3.Cross(oside, up);
            }

            followForward.Normalize();
            // Renormalised because SmoothDamp between unit vectors yields shorter vectors, which
            // would otherwise pull the camera closer through the distance multiplication below.
            m_followForward = Vector3.SmoothDamp(m_followForward, followForward, ref m_smoothVar1,  m_smoothTime_rotXZ);
            m_followForward.Normalize();

            float distance = m_distanceRun;
            Vector3 offset;
            // The camera position works out as pos - followForward*distance + up*m_heightRun,
            // placing it behind and above along path up.
            offset = m_followForward * distance - up * m_heightRun;
            Vector3 position = pos - offset;

            m_transform.position = position;

            // when velocity change, distance change,so we adjust it to make camera keep in a same slope. 
            // obviously, offset2 is vector of forward and look_at position must be same orders of magnitude while height might not.   
            Vector3 offset2 = m_followForward * distance - up * (m_heightRun - m_followTargetTop);

            // offset2 equals the look point (pos + up*m_followTargetTop) minus the camera
            // position, so the view aims above the vehicle.
            m_currentForward = offset2.normalized;

            m_followUpward = UpdateUpward();
            // Up is smoothed separately with its own time and renormalised before the rotation is
            // built.
            m_currentUpward = Vector3.SmoothDamp(m_currentUpward, m_followUpward, ref m_smoothVar0, m_smoothTime_rotY);
            m_currentUpward.Normalize();

            m_transform.rotation = CYBEVIK_Math.LookRotation(m_currentForward, m_currentUpward);
        }

        protected void UpdateViewSmooth()
        {
            // update height
            if (m_heightRun != m_height)
            {
                m_heightRun = CYBEVIK_Math.SmoothDamp(m_heightRun, m_height, m_smoothViewTime);
            }
            // update distance
            float speedPressure = m_moveTarget.m_velSizeKPH * 0.02f;
            speedPressure = Mathf.Clamp(speedPressure, 0f, 6f);

            float distance = m_distance + speedPressure;
            distance = Mathf.Clamp(distance, m_distanceMin, m_distanceMax);

            float distancePre = m_distanceRun;
            // After easing, the result is clamped on the side it moves toward, so it never passes
            // m_distanceMax while growing or m_distanceMin while shrinking.
            if (m_distanceRun != distance)
            {
                m_distanceRun = CYBEVIK_Math.SmoothDamp(m_distanceRun, distance, m_smoothViewTime);
                if (distancePre < m_distanceRun)
                {
                    m_distanceRun = Mathf.Min(m_distanceRun, m_distanceMax);
                }
                else
                {
                    m_distanceRun = Mathf.Max(m_distanceRun, m_distanceMin);
                }
            }

            // update field of view 
            if (m_fieldOfViewRun != m_fieldOfView)
            {
                m_fieldOfViewRun = CYBEVIK_Math.SmoothDamp(m_fieldOfViewRun, m_fieldOfView, m_smoothViewTime);
            }
            // A non-positive field of view is never applied, and each camera is written only when
            // its value differs.
            if (m_fieldOfViewRun > 0)
            {
                if (m_fieldOfViewRun != m_cameraDistant.fieldOfView)
                {
                    m_cameraDistant.fieldOfView = m_fieldOfViewRun;
                }
                if (m_cameraNear != null && m_fieldOfViewRun != m_cameraNear.fieldOfView)
                {
                    m_cameraNear.fieldOfView = m_fieldOfViewRun;
                }
            }
        }

        /// <summary>
        /// The null checks allow calls before OnInitSelf has found the cameras.
        /// </summary>
        public void toogleCameras(bool toogle)
        {
            if (m_cameraDistant != null)
            {
                m_cameraDistant.enabled = toogle;
            }
            if (m_cameraNear != null)
            {
                m_cameraNear.enabled = toogle;
            }
        }

        /// <summary>
        /// Unregisters the audio listener registered in OnInitContacts.
        /// </summary>
        void OnDestroy()
        {
            if (m_cameraDistant != null)
            {
                CYBEVIK_AudioManager.unregistCameraAudioListener(m_cameraDistant);
                m_cameraDistant = null;
            }
        }
        #endregion
    }
}
