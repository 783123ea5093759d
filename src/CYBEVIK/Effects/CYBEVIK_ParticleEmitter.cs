/*
 * Scales a ParticleSystem's emission rate on each physics step by how fast the GameObject is
 * moving. Start records the rate set on the component as the rate for a speed of m_toSpeed units
 * per second. FixedUpdate measures the distance moved since the last step and writes a constant
 * rate proportional to that speed.
 */
using UnityEngine;

namespace CYBEVIK.Effects
{
    public class CYBEVIK_ParticleEmitter : MonoBehaviour
    {
        [SerializeField][Tooltip("预计速度")][Range(1, 100)]
        private float m_toSpeed = 1;

        private Transform m_transform;
        private Vector3 m_posLast;
        private ParticleSystem m_ParticleSystem;
        private ParticleSystem.MinMaxCurve m_rate;
        private float m_emitRateBegin;

        public void Start()
        {
            this.m_ParticleSystem = this.GetComponent<ParticleSystem>();
            if (this.m_ParticleSystem != null)
            {
                // MinMaxCurve is a struct, so edits to m_rate only take effect once it is written
                // back through the emission module.
                this.m_rate = this.m_ParticleSystem.emission.rate;
                this.m_emitRateBegin = this.m_rate.constantMax;
            }
            
            this.m_transform = this.transform;
            this.m_posLast = this.m_transform.position;
        }

        public void FixedUpdate()
        {
            Vector3 pos = this.m_transform.position;
            Vector3 mutVec = pos - this.m_posLast;
            float speedCurr = mutVec.magnitude / Time.fixedDeltaTime;
            
            // Example: a starting rate of 10 with m_toSpeed 5, moving 0.1 in a 0.02 s step, gives
            // speed 5 and a rate of 10; standing still gives 0.
            float countTo = this.m_emitRateBegin * speedCurr / this.m_toSpeed;
            this.m_rate.constantMin = countTo;
            this.m_rate.constantMax = countTo;
            if (this.m_ParticleSystem != null)
            {
                ParticleSystem.EmissionModule emission = this.m_ParticleSystem.emission;
                emission.rate = this.m_rate;
            }
            
            this.m_posLast = pos;
        }
    }
}
