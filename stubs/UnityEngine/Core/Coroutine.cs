// Stand-in for UnityEngine.Coroutine and the yield instructions (Unity engine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // Runs as a nested enumerator: waits while keepWaiting is true.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal AsyncOperation() { }
        /// <summary>
        /// isDone defaults to true here, and there is no progress, priority or completed event,
        /// unlike Unity's AsyncOperation, which reports loading progress.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }

    // A running coroutine: a stack of enumerators (nested ones on top) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        readonly List<IEnumerator> m_stack = new List<IEnumerator>();
        List<Coroutine> m_waiters;
        object m_wait;
        int m_frame;
        double m_until;
        internal bool m_done;
        bool m_running;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner; m_routine = routine; m_stack.Add(routine);
        }

        internal bool IsDue(EngineHost.Phase phase)
        {
            if (m_done || m_running || m_wait is Coroutine) return false;
            switch (m_wait)
            {
                case WaitForFixedUpdate _: return phase == EngineHost.Phase.Fixed;
                case WaitForEndOfFrame _: return phase == EngineHost.Phase.EndOfFrame;
                case WaitForSeconds _: return phase == EngineHost.Phase.Update && Time.frameCount > m_frame && Time.s_time >= m_until;
                default: return phase == EngineHost.Phase.Update && Time.frameCount > m_frame && EngineHost.IsFinished(m_wait);
            }
        }

        // Runs until the next yield that has to wait.
        internal void Resume()
        {
            m_running = true;
            try
            {
                while (!m_done)
                {
                    IEnumerator top = m_stack[m_stack.Count - 1];
                    bool more;
                    try { more = top.MoveNext(); }
                    catch (Exception e) { EngineHost.LogException(e); Finish(); return; }
                    if (m_done) return; // stopped from inside (owner destroyed or deactivated)
                    if (!more)
                    {
                        m_stack.RemoveAt(m_stack.Count - 1);
                        if (m_stack.Count == 0) { Finish(); return; }
                        continue;
                    }
                    object y = top.Current;
                    if (y is IEnumerator nested) { m_stack.Add(nested); continue; }
                    if (y is Coroutine c)
                    {
                        if (c.m_done) continue;
                        (c.m_waiters ??= new List<Coroutine>()).Add(this);
                    }
                    m_wait = y;
                    m_frame = Time.frameCount;
                    if (y is WaitForSeconds w) m_until = Time.s_time + w.m_seconds;
                    return;
                }
            }
            finally { m_running = false; }
        }

        // Ends the coroutine (done or stopped); coroutines waiting for it go on at once.
        internal void Finish()
        {
            if (m_done) return;
            m_done = true;
            m_stack.Clear();
            m_wait = null;
            m_owner.m_coroutines.Remove(this);
            var waiters = m_waiters;
            m_waiters = null;
            if (waiters == null) return;
            foreach (var w in waiters)
                if (!w.m_done && w.m_wait == this) { w.m_wait = null; if (!w.m_running) w.Resume(); }
        }
    }
}
