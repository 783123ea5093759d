// Stand-in for UnityEngine.ParticleSystem and its EmissionModule / MinMaxCurve (Unity engine).
using System.Collections.Generic;

namespace UnityEngine
{
    // Plain: draws and moves nothing. It keeps its settings and play state; particles made by Emit are
    // counted until their startLifetime has passed (game time).
    public sealed class ParticleSystem : Component
    {
        enum State { Playing, Paused, Stopped }
        State m_state = State.Playing; // playOnAwake is on by default
        readonly List<float> m_deaths = new List<float>();
        MinMaxCurve m_rate = new MinMaxCurve(10f);

        public Color startColor { get; set; } = Color.white;
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public float startDelay { get; set; }
        public float startRotation { get; set; }
        public float gravityModifier { get; set; }
        public int maxParticles { get; set; } = 1000;

        public bool isPlaying => m_state == State.Playing;
        public bool isPaused => m_state == State.Paused;
        public bool isStopped => m_state == State.Stopped;

        public int particleCount
        {
            get { m_deaths.RemoveAll(d => d <= Time.time); return m_deaths.Count; }
        }

        // As in Unity, these act on the child systems too.
        public void Play() { foreach (var p in Tree()) p.m_state = State.Playing; }
        public void Pause() { foreach (var p in Tree()) p.m_state = State.Paused; }
        public void Stop() { foreach (var p in Tree()) p.m_state = State.Stopped; }

        public void Emit(int count)
        {
            for (int i = 0; i < count && particleCount < maxParticles; i++) m_deaths.Add(Time.time + startLifetime);
        }

        ParticleSystem[] Tree() => gameObject is null ? new[] { this } : GetComponentsInChildren<ParticleSystem>(true);

        public EmissionModule emission => new EmissionModule(this);

        // A view on the system: setting through a copy changes the system, as in Unity.
        public struct EmissionModule
        {
            readonly ParticleSystem m_ps;
            internal EmissionModule(ParticleSystem ps) { m_ps = ps; }
            public MinMaxCurve rate { get => m_ps.m_rate; set => m_ps.m_rate = value; }
        }

        public struct MinMaxCurve
        {
            // A constant curve keeps its value in constantMax; constantMin stays 0.
            public MinMaxCurve(float constant) { constantMin = 0f; constantMax = constant; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
        }
    }
}
