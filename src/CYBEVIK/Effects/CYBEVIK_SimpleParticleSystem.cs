/*
 * Drives the pooled particle emitter from fixed updates at a set rate. OnInitContacts captures the
 * template particle's GameObject and local pose, hides the template, copies the preset rate into
 * m_speedReal and binds the emitter. Each fixed step then ages and recycles live particles,
 * accumulates time, and emits the whole number of particles that are due. setSpeedPercent rescales
 * the real rate from the preset one.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CYBEVIK.App;
using CYBEVIK.Math;
using CYBEVIK.Struct.Base;

namespace CYBEVIK.Effects
{
    /*
        粒子系统， 需要手动激活位置激活状态，不允许全部激活的情况
    */
    public class CYBEVIK_SimpleParticleSystem : CYBEVIK_Behaviour
    {
        [SerializeField]
        [Tooltip("粒子生命周期，即粒子出现之后的呈现时间")]
        public int m_life;
        
        [SerializeField]
        [Tooltip("预设的粒子发射速度，即每秒钟出现的新粒子数")]
        private int m_speed;

        [NonSerialized]
        [Tooltip("实时粒子发射速度，即每秒钟出现的新粒子数")]
        public int m_speedReal;

        [SerializeField]
        [Tooltip("第一个粒子")]
        public Transform m_particle;

        [NonSerialized]
        [Tooltip("当前粒子系统所在位置")]
        public Vector3 m_position;

        [NonSerialized]
        [Tooltip("第一个粒子GameObject")]
        public GameObject m_particleGO;

        [NonSerialized]
        [Tooltip("第一个粒子的位置状态")]
        public Vector3 m_particleLocalPosition;

        [NonSerialized]
        [Tooltip("第一个粒子的缩放状态")]
        public Vector3 m_particleLocalScale;

        [NonSerialized]
        [Tooltip("第一个粒子的旋转状态")]
        public Quaternion m_particleLocalRotation;

        [SerializeField]
        [Tooltip("是否允许发射")]
        public bool m_enableEmit = true;

        [NonSerialized]
        [Tooltip("发射时间计数")]
        public float m_emitTick = 0;

        [SerializeField]
        [Tooltip("发射器定义")]
        public CYBEVIK_SimpleParticleEmitor m_emitter;
        
        [SerializeField]
        [Tooltip("是否应用优化模式，优化模式下，再次出现的粒子不会改变位置")]
        public bool m_optimize = true;

        [NonSerialized]
        [Tooltip("粒子速度百分比，对粒子速度进行调节")]
        protected float m_speedPercent = 1.0f;

        /*
            OnInitContacts 功能组件初始化
        */
        protected override IEnumerator OnInitContacts()
        {
            // Runs the base coroutine synchronously only up to its first yield, instead of waiting
            // on it.
            base.OnInitContacts().MoveNext();
            this.m_position = this.m_transform.position;
            this.m_particleGO = this.m_particle.gameObject;
            this.m_particleLocalPosition = this.m_particle.localPosition;
            this.m_particleLocalScale = this.m_particle.localScale;
            this.m_particleLocalRotation = this.m_particle.localRotation;
            this.m_speedReal = this.m_speed;
            this.m_emitter.init(this);
            // Hiding the template keeps it out of view; clones made from it start inactive until a
            // particle's active call enables them.
            this.m_particle.gameObject.SetActive(false);

            yield return null;
        }

        /*
            OnUpdate 自然帧更新
        */
        protected override void OnUpdate()
        {
            
        }

        /*
            OnFixedUpdate 固定帧更新
        */
        protected override void OnFixedUpdate()
        {
            this.m_position = this.m_transform.position;

            // Updating before emitting means particles emitted in this step are not aged until the
            // next one.
            this.m_emitter.update();

            if (this.m_enableEmit && this.m_speedReal > 0)
            {
                float emitFrame = 1.0f/this.m_speedReal;
                this.m_emitTick += CYBEVIK_App.fixedDeltaTime;
				// With m_speedReal 10 the interval is 0.1; at a 0.02 step the tick first passes it
				// after six steps (0.12), emitting one particle and carrying 0.02 over, so the
				// average rate holds. The test is strict, so a tick exactly equal to the interval
				// waits one more step.
				if (this.m_emitTick > emitFrame)
				{
                    int count = (int)(this.m_emitTick / emitFrame);
                    this.m_emitTick -= count*emitFrame;
                    // m_life is an int, so particle lifetimes come only in whole numbers.
                    this.m_emitter.emit(this.m_life, count);
                }
            }
        }

        public void setSpeedPercent(float speedPercent)
        {
            if (this.m_speedPercent != speedPercent)
            {
                this.m_speedPercent = speedPercent;
                // The product is truncated: a preset of 15 at 0.5 gives 7. A percent that brings
                // it to 0 stops emission while the leftover tick is kept, and passing the current
                // percent again skips the recalculation.
                this.m_speedReal = (int)(this.m_speed * this.m_speedPercent);
            }
        }
    }
}
