/*
 * Pools the GameObjects of a simple particle effect. The emitter reuses an idle particle or clones
 * the owning system's template, scatters it within its box and gives it a lifetime, while each
 * particle counts its lifetime down in fixed steps and hides itself when it runs out. update moves
 * expired particles from the active list to the idle list, and emit draws on the idle list before
 * instantiating. init must run before emit, since emit reads the template, parent transform and
 * stored local pose from the parent system.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace CYBEVIK.Effects
{
    [Serializable]
    public class CYBEVIK_SimpleParticleEmitor
    {
        [SerializeField][Tooltip("发射器大小")]
        public Vector3 m_size;

        protected CYBEVIK_SimpleParticleSystem m_parentSPS;
        protected List<CYBEVIK_SimpleParticle> m_active_particles = new List<CYBEVIK_SimpleParticle>();
        protected List<CYBEVIK_SimpleParticle> m_idle_particles = new List<CYBEVIK_SimpleParticle>();

        /*
            init 初始化
        */
        public void init(CYBEVIK_SimpleParticleSystem simpleParticleSystem) 
        {
            this.m_parentSPS = simpleParticleSystem;
        }

        /*
            emit 发送粒子
        */
        public void emit(float lifeTime, int number)
        {
            for(int i = 0; i < number; ++i)
            {
                CYBEVIK_SimpleParticle sp = null;
                // Each axis gets a random offset between -m_size and m_size around the template's
                // local position, and an axis of zero size gets none; for example, m_size (2,0,0)
                // spreads particles only along x.
                Vector3 size = new Vector3();
                if(this.m_size.x != 0)
                    size.x += CYBEVIK.Math.CYBEVIK_Math.Random(-this.m_size.x, this.m_size.x);
                if(this.m_size.y != 0)
                    size.y += CYBEVIK.Math.CYBEVIK_Math.Random(-this.m_size.y, this.m_size.y);
                if(this.m_size.z != 0)
                    size.z += CYBEVIK.Math.CYBEVIK_Math.Random(-this.m_size.z, this.m_size.z);

                // Reused particles are taken from the front of the idle list; in optimize mode they
                // come back where they were, otherwise they move to a new offset.
                if(this.m_idle_particles.Count>0)
                {
                    sp = this.m_idle_particles[0];
                    this.m_idle_particles.RemoveAt(0);
                    this.m_active_particles.Add(sp);
                    Transform transform = sp.m_transform;
                    if(!this.m_parentSPS.m_optimize)
                        transform.localPosition = this.m_parentSPS.m_particleLocalPosition+size;
                }
                else
                {
                    // A new clone is parented under the system and takes the template's local
                    // scale and rotation, which reused particles keep; cloned from the hidden
                    // template, it starts inactive until active enables it.
                    GameObject go = GameObject.Instantiate(this.m_parentSPS.m_particleGO);
                    Transform transform = go.transform;
                    sp = new CYBEVIK_SimpleParticle(transform);
                    transform.parent = this.m_parentSPS.m_transform;
                    transform.localScale = this.m_parentSPS.m_particleLocalScale;
                    transform.localRotation = this.m_parentSPS.m_particleLocalRotation;
                    this.m_active_particles.Add(sp);
                    transform.localPosition = this.m_parentSPS.m_particleLocalPosition+size;
                }

                // A lifetime of zero or less leaves the particle untouched, so it sits in the
                // active list only until the next update returns it to idle.
                sp.active(lifeTime);
            }
        }

        /*
            update 更新
        */
        public void update()
        {
            int length = this.m_active_particles.Count;
            for (int i=0; i<length; ++i)
            {
                CYBEVIK_SimpleParticle sp = this.m_active_particles[i];
                sp.update();
                if (!sp.m_active)
                {
                    // Removing in place shifts later items down, so i and length both step back to
                    // visit the item that moved into slot i.
                    this.m_active_particles.RemoveAt(i);
                    this.m_idle_particles.Add(sp);
                    --i;
                    --length;
                }
            }
        }
    }

    public class CYBEVIK_SimpleParticle
    {
        // 当前粒子状态
        [NonSerialized][Tooltip("当前粒子是否被激活")]
        public bool m_active = true;

        // 该粒子对象影响到transform
        public Transform m_transform;
        public GameObject m_gameobject;

        // 粒子生命周期，其他参数均为自动计算
        public float m_lifeTime;

        public CYBEVIK_SimpleParticle(Transform transform)
        {
            this.m_transform = transform;
            this.m_gameobject = this.m_transform.gameObject;
        }

        /*
            active 激活粒子状态
        */
        public void active(float lifeTime)
        {
            if (lifeTime <= 0.0f)
                return;
            
            this.m_active = true;

            // The lifetime only grows: a particle with 3 left that is activated with 2 keeps 3,
            // while an expired one has 0 left and takes the new value.
            if (lifeTime > this.m_lifeTime)
                this.m_lifeTime = lifeTime;

            if (this.m_gameobject.activeSelf != this.m_active)
                this.m_gameobject.SetActive(this.m_active);
        } 

        /*
            update 更新 粒子对象必须固定帧更新
        */
        public void update()
        {
            if (this.m_active)
            {
                // Called from the system's fixed update, so it ages by the fixed step.
                this.m_lifeTime -= CYBEVIK.App.CYBEVIK_App.fixedDeltaTime;
                if (this.m_lifeTime <= 0.0f)
                {
                    this.m_lifeTime = 0.0f;
                    this.m_active = false;
                    this.m_gameobject.SetActive(this.m_active);
                }
            }
        }
    }
}
