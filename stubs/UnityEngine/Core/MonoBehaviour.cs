// Stand-in for UnityEngine.MonoBehaviour (Unity engine): lifecycle messages, coroutines, Invoke.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_onEnabled, m_started, m_startQueued;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        // Brings the lifecycle in line with the object's state: Awake on first activation, then OnEnable/OnDisable.
        internal void Refresh()
        {
            if (m_destroyed || m_dying || m_go is null) return;
            bool active = m_go.activeInHierarchy;
            if (active && !m_awoken)
            {
                m_awoken = true;
                EngineHost.Send(this, "Awake");
                if (m_destroyed || m_dying) return;
                active = m_go.activeInHierarchy;
            }
            bool want = active && m_enabled;
            if (want && !m_onEnabled)
            {
                m_onEnabled = true;
                EngineHost.QueueStart(this);
                EngineHost.Send(this, "OnEnable");
            }
            else if (!want && m_onEnabled)
            {
                m_onEnabled = false;
                EngineHost.Send(this, "OnDisable");
            }
            if (!active) StopAllCoroutines();
        }

        /// <summary>
        /// Only the IEnumerator form exists here; Unity also starts and stops coroutines by method
        /// name.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in m_coroutines.ToArray()) if (c.m_routine == routine) c.Finish();
        }
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_owner == this) routine.Finish();
        }
        public void StopAllCoroutines()
        {
            foreach (var c in m_coroutines.ToArray()) c.Finish();
        }

        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time, 0f);
        /// <summary>
        /// A repeat rate of zero or less runs once here, while Unity throws UnityException for such
        /// a rate.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => EngineHost.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => EngineHost.CancelInvoke(this, methodName);
    }
}
