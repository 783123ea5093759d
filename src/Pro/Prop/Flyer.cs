/*
 * Drives one scene object through three states: it stays put, then flies away, then hides, and it
 * can come back. OnInit binds the Transform and records its original pose. Something else must
 * call setState(flying) to start a flight. OnUpdate must be called every frame to advance the
 * timers. A subclass moves the object in OnFly, usually through flyMotion. When the flight time
 * runs out the object is deactivated. After a positive hide time it is reactivated at its original
 * pose. Position and Rotation read and write world or local space depending on UseGlobalAxis.
 */
using CYBEVIK.App;
using UnityEngine;

namespace Pro.Prop
{
    /// <summary>
    /// 飞行器
    /// 用于迷雾风暴的对象
    /// </summary>
    public class Flyer
    {
        [System.NonSerialized][Tooltip("当前状态")]public FlyState m_state = FlyState.stay;
        [System.NonSerialized][Tooltip("原始的位置")]public Vector3 m_orgPos;
        [System.NonSerialized][Tooltip("原始的旋转")]public Quaternion m_orgRot;

        [System.NonSerialized][Tooltip("当前的位置")]public Vector3 m_currentPos;
        [System.NonSerialized][Tooltip("当前的旋转")]public Quaternion m_currentRot;
        /// <summary>
        /// The total angle built up by flyMotion, not a per-frame step. resetToOrgTransform sets it
        /// back to 0.
        /// </summary>
        [System.NonSerialized][Tooltip("旋转的角度")]protected float m_rotateAngle = 0;

        [System.NonSerialized][Tooltip("变换对象")]public Transform m_transform;

        [System.NonSerialized][Tooltip("飞离时间计时")]public float m_flyTimeTick;
        [System.NonSerialized][Tooltip("重置时间计时")]public float m_hideTimeTick;
        [System.NonSerialized][Tooltip("最大飞离时间")]public float m_flyTimeMax;
        /// <summary>
        /// Any value of 0 or less keeps the object hidden, because OnUpdate only restores when this
        /// is positive.
        /// </summary>
        [System.NonSerialized][Tooltip("最大隐藏时间，负数表示永久隐藏，即不会自动显示")]public float m_hideTimeMax;
        /// <summary>
        /// Caches the active state so setShown can skip calls that change nothing.
        /// </summary>
        [System.NonSerialized][Tooltip("当前是否正显示")]protected bool m_isShown = true;
        /// <summary>
        /// Read on every Position or Rotation access. The poses recorded in OnInit belong to
        /// whichever space was in effect then.
        /// </summary>
        [System.NonSerialized][Tooltip("是否全局坐标还是局部坐标")]public bool UseGlobalAxis = true;
        public virtual void OnInit(Transform _transform)
        {
            m_transform = _transform;
            m_state = FlyState.stay;
            m_orgPos = Position;
            m_orgRot = Rotation;
        }
        protected Vector3 Position
        {
            get
            {
                if (UseGlobalAxis)
                    return m_transform.position;
                else
                    return m_transform.localPosition;
            }
            set
            {
                if (UseGlobalAxis)
                    m_transform.position = value;
                else
                    m_transform.localPosition = value;
            }
        }
        protected Quaternion Rotation
        {
            get
            {
                if (UseGlobalAxis)
                    return m_transform.rotation;
                else
                    return m_transform.localRotation;
            }
            set
            {
                if (UseGlobalAxis)
                    m_transform.rotation = value;
                else
                    m_transform.localRotation = value;
            }
        }

        public virtual void OnUpdate()
        {
            if (m_state == FlyState.flying)//飞行状态
            {
                m_flyTimeTick += CYBEVIK_App.deltaTime;
                // The check happens before OnFly, so the frame that runs out the time hides the
                // object without moving it.
                if (m_flyTimeTick > m_flyTimeMax)//飞行的时间达到甚至超出最大飞行时间
                {
                    setShown(false);//隐藏
                    m_flyTimeTick = 0;//重置飞行时间
                    m_state = FlyState.hide;//切换到隐藏状态
                }
                else
                {
                    OnFly();
                }
            }
            else if (m_state == FlyState.hide)//隐藏状态
            {
                m_hideTimeTick += CYBEVIK_App.deltaTime;
                // m_hideTimeTick is not cleared here. resetToOrgTransform on the next line clears
                // it, together with the fly tick and the angle.
                if (m_hideTimeMax > 0 && m_hideTimeTick > m_hideTimeMax)//隐藏达到或超出最大隐藏时间
                {
                    setShown(true);//重新显示
                    resetToOrgTransform();//使用原始位置、旋转
                    m_state = FlyState.stay;//切换到停留状态
                }
            }
        }

        /// <summary>
        /// 飞行时的行为
        /// </summary>
        public virtual void OnFly() { }

        /// <summary>
        /// 设置显示还是隐藏
        /// </summary>
        public virtual void setShown(bool shown)
        {
            // Skips SetActive when the state is already the one asked for.
            if (m_isShown == shown)
            {
                return;
            }
            m_isShown = shown;
            m_transform.gameObject.SetActive(shown);
        }

        /// <summary>
        /// 记住当前变换
        /// </summary>
        public void rememberCurrentTransform()
        {
            // flyMotion adds to m_currentPos, so it builds on whatever was last stored here or by
            // resetToOrgTransform. OnInit does not fill it.
            m_currentPos = Position;
            m_currentRot = Rotation;
        }
        /// <summary>
        /// 应用当前变换
        /// </summary>
        public void appplyCurrentTransform()
        {
            Position = m_currentPos;
            Rotation = m_currentRot;
        }
        
        /// <summary>
        /// 重置到正常的原始变换
        /// </summary>
        public void resetToOrgTransform()
        {
            Position = m_orgPos;
            Rotation = m_orgRot;
            // Syncs the current pose with the original one, so a later flyMotion starts from the
            // original position.
            rememberCurrentTransform();
            m_rotateAngle = 0;
            m_flyTimeTick = 0;
            m_hideTimeTick = 0;
        }

        /// <summary>
        /// 设置当前飞行器状态
        /// </summary>
        public void setState(FlyState state)
        {
            m_state = state;
            // Only the fly timer restarts. A switch to hide keeps any m_hideTimeTick already
            // counted.
            if (m_state == FlyState.flying)
            {
                m_flyTimeTick = 0;
            }
        }

        /// <summary>
        /// Moves the stored current position up at raiseMoveVel per second and turns the original
        /// rotation by the total angle around the axis; e.g. 2 units/s for 0.5 s raises it by 1.
        /// </summary>
        public void flyMotion(float raiseMoveVel, float raiseRotateVel,Vector3 rotationAxis)
        {
            float duration = CYBEVIK_App.deltaTime;
            m_currentPos.y += raiseMoveVel * duration;
            m_rotateAngle += raiseRotateVel * duration;
            // The total angle turns the original rotation about the flyer's own axis, so it goes
            // on from its start pose.
            m_currentRot = m_orgRot * Quaternion.AngleAxis(m_rotateAngle, rotationAxis);
            appplyCurrentTransform();
        }

        /// <summary>
        /// OnUpdate advances only flying and hide. stay waits for setState.
        /// </summary>
        public enum FlyState
        {
            stay,//原地停留
            flying,//飞离
            hide,//模型隐藏了然之后的状态
        }
    }
}
