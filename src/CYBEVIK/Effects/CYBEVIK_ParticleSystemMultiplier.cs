/*
 * Scales every ParticleSystem under this object by a shared set of per-field factors. On the first
 * checkInit, which Start triggers, it snapshots each child system's original values into
 * m_baseValues. applyOverlay then writes base times factor back to each system, always starting
 * from the snapshot, so applying it repeatedly never compounds. Assigning ValueParams copies in
 * new factors and reapplies them. Play, Pause and Stop drive all children together and record the
 * last command in m_state. CYBEVIK_ParticleSystemValue holds both the raw snapshots and the factor
 * sets.
 */
using UnityEngine;

namespace CYBEVIK.Effects
{
    /// <summary>
    /// 粒子系统增强器
    /// </summary>
    public class CYBEVIK_ParticleSystemMultiplier : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// A static scratch object shared by every instance; applyOverlay overwrites all its fields
        /// through copyTo before each use, so nothing carries over between systems or instances.
        /// </summary>
        private static CYBEVIK_ParticleSystemValue Temp_PSV = new CYBEVIK_ParticleSystemValue();


        /// <summary>
        /// Per-field factors, where 1 leaves a value unchanged and 2 doubles it relative to the
        /// snapshot.
        /// </summary>
        [SerializeField, Tooltip("当前对应所有粒子系统的增强数值数组")]
        protected CYBEVIK_ParticleSystemValue m_currentMulValue; //当前各个粒子系统的数值数组

        /// <summary>
        /// This array and m_baseValues are parallel: index i in one matches index i in the other,
        /// and both have the same length.
        /// </summary>
        private ParticleSystem[] m_particleSystems; //所有的例子系统
        private CYBEVIK_ParticleSystemValue[] m_baseValues; //所有粒子系统的原始的数值数组

        /// <summary>
        /// Makes checkInit run once, so the snapshot covers only the children present at that first
        /// call.
        /// </summary>
        private bool m_inited; //是否已经完成初始化
        /// <summary>
        /// Starts as Unknown, so the first Play, Pause or Stop always passes its state check and
        /// acts.
        /// </summary>
        private ParticleState m_state = ParticleState.Unknown; //当前状态

        /// <summary>
        /// 重写本函数，以便播放时动态设置所有的增强参数为自己建议的默认值
        /// </summary>
        protected void Start()
        {
            checkInit();
        }
        /// <summary>
        /// 记录初始化所有粒子系统参数
        /// </summary>
        public virtual void checkInit()
        {
            // Later calls return here and leave the original snapshot untouched, even if the
            // systems have been changed since.
            if (m_inited)
                return;

            // Also picks up a ParticleSystem on this object itself; by Unity's default, inactive
            // children are not included.
            m_particleSystems = this.GetComponentsInChildren<ParticleSystem>();
            m_baseValues = new CYBEVIK_ParticleSystemValue[m_particleSystems.Length];
            for (int i = 0; i < m_baseValues.Length; i++)
            {
                m_baseValues[i] = new CYBEVIK_ParticleSystemValue();
                m_baseValues[i].setFromParticleSys(m_particleSystems[i]);
            }
            // The factors are applied here, before m_inited is set, so systems are already scaled
            // when Start finishes.
            applyOverlay();
            m_inited = true;
        }
        protected void Update()
        {
        }
        /// <summary>
        /// 得到或者设置当前的粒子系统增强参数
        /// </summary>
        public CYBEVIK_ParticleSystemValue ValueParams
        {
            set
            {
                // A null assignment is ignored and keeps the current factors.
                if (value == null)
                    return;
                // Copies the values instead of keeping the reference, so later edits to the passed
                // object have no effect until it is assigned again.
                value.copyTo(m_currentMulValue);
                applyOverlay();
            }
            get
            {
                // Returns the live object; editing its fields directly changes nothing on the
                // systems until applyOverlay is called.
                return m_currentMulValue;
            }
        }
        /// <summary>
        /// 根据当前的数值按照增强参数，叠加到所有的粒子系统上或者将粒子系统重置为初始值
        /// </summary>
        public void resetOverlay()
        {
            // Before checkInit has run, the arrays are null and the call does nothing.
            if (m_particleSystems == null ||
                m_currentMulValue == null ||
                m_baseValues == null)
                return;
            for (int i = 0; i < m_baseValues.Length; i++)
            {
                var psv = m_baseValues[i];
                // Writes each snapshot back as is, undoing any factors that were applied.
                psv.setToParticleSys(m_particleSystems[i]);
            }
        }
        /// <summary>
        /// 根据当前的数值按照增强参数，叠加到所有的粒子系统上或者将粒子系统重置为初始值
        /// </summary>
        public void applyOverlay()
        {
            // Restores the baselines first; the loop below then writes base times factor for every
            // system.
            resetOverlay();
            if (m_particleSystems == null ||
                m_currentMulValue == null ||
                m_baseValues == null)
                return;
            for (int i = 0; i < m_particleSystems.Length; i++)
            {
                var psv = m_baseValues[i];
                // Example: a base startSize of 0.5 with a factor of 2 gives 1.0, and a second call
                // gives 1.0 again because it starts from the base.
                psv.copyTo(Temp_PSV);
                Temp_PSV.overlayWith(this.m_currentMulValue);
                // maxParticles is truncated when written, so a base of 33 with a factor of 0.5
                // gives 16.5 and becomes 16.
                Temp_PSV.setToParticleSys(this.m_particleSystems[i]);
            }
        }
        /// <summary>
        /// 设置粒子系统的颜色，如血迹等
        /// </summary>
        public void setStartColor(Color color)
        {
            // Before initialisation there are no systems, so the color is not stored for later.
            if (this.m_particleSystems == null)
                return;
            for (int i = 0; i < m_particleSystems.Length; i++)
            {
                ParticleSystem ps = m_particleSystems[i];
                if (ps != null)
                    ps.startColor = color;
            }
        }
        /// <summary>
        /// 发射一定比率的粒子
        /// </summary>
        public void Emit(float percent)
        {
            if (this.m_particleSystems == null)
                return;
            // The clamped value multiplies maxParticles directly: with percent 0.5 and
            // maxParticles 200, the cast gives 100 particles.
            percent = Mathf.Clamp(percent, 0f, 100f);
            for (int i = 0; i < m_particleSystems.Length; i++)
            {
                ParticleSystem ps = m_particleSystems[i];
                if (ps != null)
                    ps.Emit((int)(ps.maxParticles * percent));
            }
        }
        /// <summary>
        /// 是否正在播放动画
        /// </summary>
        public bool isPlaying()
        {
            // Reflects only the last command issued through this component, not what the particle
            // systems are actually doing.
            return this.m_state == ParticleState.Playing;
        }
        /// <summary>
        /// 是否处于暂停状态
        /// </summary>
        public bool isPaused()
        {
            return this.m_state == ParticleState.Paused;
        }
        /// <summary>
        /// 是否处于结束状态
        /// </summary>
        public bool isStopped()
        {
            return this.m_state == ParticleState.Stopped;
        }
        /// <summary>
        /// 播放所有编辑器内设定的粒子系统
        /// </summary>
        public void Play()
        {
            // A repeated Play while already Playing does nothing, so it does not restart systems
            // that have finished.
            if (this.m_state != ParticleState.Playing)
            {
                this.m_state = ParticleState.Playing;
                // The state changes even when the arrays are still null, so a Play before
                // initialisation plays nothing, and a later Play is skipped.
                if (this.m_particleSystems != null)
                {
                    for (int i = 0; i < m_particleSystems.Length; i++)
                    {
                        ParticleSystem ps = m_particleSystems[i];
                        if (ps != null)
                        {
                            ps.Play();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 暂停播放所有编辑器内设定的粒子系统
        /// </summary>
        public void Pause()
        {
            // Same guard as Play: a repeated Pause does nothing.
            if (this.m_state != ParticleState.Paused)
            {
                this.m_state = ParticleState.Paused;
                if (this.m_particleSystems != null)
                {
                    for (int i = 0; i < m_particleSystems.Length; i++)
                    {
                        ParticleSystem ps = m_particleSystems[i];
                        if (ps != null)
                        {
                            ps.Pause();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 停止播放所有编辑器内设定的粒子系统
        /// </summary>
        public void Stop()
        {
            // A repeated Stop does nothing, so it cannot stop systems that were started some other
            // way.
            if (this.m_state != ParticleState.Stopped)
            {
                this.m_state = ParticleState.Stopped;
                if (this.m_particleSystems != null)
                {
                    for (int i = 0; i < m_particleSystems.Length; i++)
                    {
                        ParticleSystem ps = m_particleSystems[i];
                        if (ps != null)
                        {
                            ps.Stop();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 本组件的生成状态
        /// </summary>
        private enum ParticleState
        {
            /// <summary>
            /// Initial value, distinct from the three commands, so that any first command is
            /// carried out.
            /// </summary>
            Unknown,
            Playing,
            Paused,
            Stopped,
        }
    }

    /// <summary>
    /// 增幅数值类
    /// </summary>
    [System.SerializableAttribute]
    public class CYBEVIK_ParticleSystemValue
    {
        /// <summary>
        /// Range limits only the inspector slider; setFromParticleSys stores raw values such as a
        /// maxParticles of 1000 in these same fields.
        /// </summary>
        [SerializeField]
        [Range(0.01f, 10)]
        [Tooltip("增强参数，用于粒子系统的起始大小的基础值或者缩放值。")]
        public float startSize = 1;
        [SerializeField]
        [Range(0.01f, 10)]
        [Tooltip("增强参数，用于粒子系统的初始速度的基础值或者缩放值。")]
        public float startSpeed = 1;
        [SerializeField]
        [Range(0.01f, 10)]
        [Tooltip("增强参数，用于粒子系统的生命周期的基础值或者缩放值。")]
        public float startLifetime = 1;
        [SerializeField]
        [Range(0.01f, 10)]
        [Tooltip("增强参数，用于粒子系统的发射频率的基础值或者缩放值。")]
        public float emissionRate = 1;
        [SerializeField]
        [Range(0.01f, 10)]
        [Tooltip("增强参数，用于粒子系统的重力变化的基础值或者缩放值。")]
        public float gravityModifier = 1;
        [SerializeField]
        [Range(0.01f, 10)]
        [Tooltip("..增强参数，用于粒子系统的最大粒子数的基础值或者缩放值。")]
        public float maxParticles = 1;
        [SerializeField]
        [Range(0.01f, 10)]
        [Tooltip(" 增强参数，用于粒子系统的起始延时的基础值或者缩放值。")]
        public float startDelay = 1;
        [SerializeField]
        [Range(0.01f, 10)]
        [Tooltip("增强参数，用于粒子系统的起始旋转的基础值或者缩放值。")]
        public float startRotation = 1;

        /// <summary>
        /// 设为每一项为1，相当于1倍的增强效果，即不做任何增强
        /// </summary>
        public void setDefaultValue()
        {
            // Every factor set to 1 makes overlayWith leave all values unchanged.
            startSize = 1;
            startSpeed = 1;
            startLifetime = 1;
            emissionRate = 1;
            gravityModifier = 1;
            maxParticles = 1;
            startDelay = 1;
            startRotation = 1;
        }
        /// <summary>
        /// 将自己的每一项参数复制到另外一个对象上
        /// </summary>
        public void copyTo(CYBEVIK_ParticleSystemValue other)
        {
            // The class does not override Equals, so this is a reference check that skips copying
            // onto itself.
            if (other == null || other.Equals(this))
                return;
            other.startSize = startSize;
            other.startSpeed = startSpeed;
            other.startLifetime = startLifetime;
            other.emissionRate = emissionRate;
            other.gravityModifier = gravityModifier;
            other.maxParticles = maxParticles;
            other.startDelay = startDelay;
            other.startRotation = startRotation;
        }
        /// <summary>
        /// 将自己的增幅设置到指定的粒子系统中,大值将直接覆盖小值
        /// </summary>
        public void setToParticleSys(ParticleSystem ps)
        {
            if (ps == null)
                return;
            ps.startSize = startSize;
            ps.startSpeed = startSpeed;
            ps.startLifetime = startLifetime;
            var emt = ps.emission;
            // The emission rate is written as a constant curve, so a curve or a random range is
            // replaced by a single value.
            emt.rate =new  ParticleSystem.MinMaxCurve(emissionRate);
            ps.gravityModifier = gravityModifier;
            // The cast truncates toward zero, so 2.9 becomes 2.
            ps.maxParticles= (int)maxParticles;
            ps.startDelay = startDelay;
            ps.startRotation = startRotation;
        }
        /// <summary>
        /// 将粒子系统的当前值读取为增幅数值
        /// </summary>
        public void setFromParticleSys(ParticleSystem ps)
        {
            if (ps == null)
                return;
            startSize = ps.startSize;
            startSpeed = ps.startSpeed;
            startLifetime = ps.startLifetime;
            // Reading takes constantMax, so for a two-constant range only the upper value is kept.
            emissionRate = ps.emission.rate.constantMax;
            gravityModifier = ps.gravityModifier;
            maxParticles = ps.maxParticles;
            startDelay = ps.startDelay;
            startRotation = ps.startRotation;
        }
        /// <summary>
        /// 叠加指定的增强数值到本组件的数值上
        /// </summary>
        public void overlayWith(CYBEVIK_ParticleSystemValue psv)
        {
            if (psv == null)
                return;
            // Each field is multiplied by its matching factor.
            startSize *= psv.startSize;
            startSpeed *= psv.startSpeed;
            startLifetime *= psv.startLifetime;
            emissionRate *= psv.emissionRate;
            gravityModifier *= psv.gravityModifier;
            maxParticles *= psv.maxParticles;
            startDelay *= psv.startDelay;
            startRotation *= psv.startRotation;
        }
    }
}
