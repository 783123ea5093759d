/*
 * Wraps one loaded GameObject and its ParticleSystem so callers can place, start, stop and destroy
 * an effect through a single object. CreateParticlePlayer loads the object and caches its
 * Transform and ParticleSystem. Each Play overload first moves the cached transform, when there is
 * one, and then starts the system. Every call quietly does nothing when the reference it needs is
 * missing. destroy clears all three references, so later calls on the same instance become no-ops.
 */
using UnityEngine;
using CYBEVIK.Asset;

namespace CYBEVIK.Effects
{
    public class CYBEVIK_Particle
    {
        public GameObject m_CYBEVIK_GoNode;

        private ParticleSystem m_ParticleSystem;
        private Transform m_ParticleTransform;

        public CYBEVIK_Particle() { }

        /*
            CreateParticlePlayer 通过资源名创建播放器
        */
        public static CYBEVIK_Particle CreateParticlePlayer(string assetName)
        {
            var result = new CYBEVIK_Particle();
            // If the load yields null, BuildParticleSystem leaves both caches null and the player
            // stays inert.
            result.m_CYBEVIK_GoNode = CYBEVIK_Resource.LoadGameObject(assetName);
            result.BuildParticleSystem();

            return result;
        }

        /*
            BuildParticleSystem 创建播放器
        */
        public void BuildParticleSystem()
        {
            if (this.m_CYBEVIK_GoNode == null || this.m_CYBEVIK_GoNode == null)
                return;

            this.m_ParticleTransform = this.m_CYBEVIK_GoNode.transform;
            this.m_ParticleSystem = this.m_CYBEVIK_GoNode.GetComponent<ParticleSystem>();

        }

        /*
            Play ... 各种播放
        */
        public void Play()
        {
            if (this.m_ParticleSystem == null)
                return;

            this.m_ParticleSystem.Play();
        }

        public void Play(Transform targetT)
        {
            if (targetT != null && this.m_ParticleTransform != null)
            {
                // Parenting, then zeroing local position and rotation with a unit local scale,
                // puts the effect exactly at the target's origin, and it follows the target from
                // then on.
                this.m_ParticleTransform.parent = targetT;
                this.m_ParticleTransform.localPosition = Vector3.zero;
                this.m_ParticleTransform.localScale = Vector3.one;
                this.m_ParticleTransform.localEulerAngles = Vector3.zero;
            }

            this.Play();
        }

        public void Play(Vector3 pos, bool worldSpace)
        {
            if (this.m_ParticleTransform != null)
            {
                // worldSpace true sets the world position; false sets the position relative to the
                // current parent.
                if (worldSpace)
                    this.m_ParticleTransform.position = pos;
                else
                    this.m_ParticleTransform.localPosition = pos;
            }

            this.Play();
        }

        public void Play(Vector3 pos)
        {
            this.Play(pos, true);
        }

        /*
            Stop 停止
        */
        public void Stop()
        {
            if (this.m_ParticleSystem == null)
                return;

            this.m_ParticleSystem.Stop();
        }

        /*
            destroy 销毁
        */
        public void destroy()
        {
            if (this.m_CYBEVIK_GoNode != null)
                Object.Destroy(this.m_CYBEVIK_GoNode);
            this.m_CYBEVIK_GoNode = null;
            this.m_ParticleSystem = null;
            this.m_ParticleTransform = null;
        }
    }
}
