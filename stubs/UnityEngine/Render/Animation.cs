// Stand-in for UnityEngine.Animation, AnimationState, AnimationClip, QueueMode, Animator (+ info types), RuntimeAnimatorController, AnimationCurve (Unity engine).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public enum QueueMode { PlayNow = 4 }

    public sealed class AnimationClip : Object
    {
        internal AnimationClip() { }
    }

    public sealed class AnimationState
    {
        internal AnimationClip m_clip;
        public string name { get; internal set; }
        public float normalizedTime { get; set; }
        public float normalizedSpeed { get; set; } = 1f;
    }

    // Legacy animation player. Plain: keeps its clips and their states; nothing moves.
    public sealed class Animation : Behaviour
    {
        readonly List<AnimationState> m_states = new List<AnimationState>();

        public bool playAutomatically { get; set; } = true;

        public AnimationState this[string name] => m_states.Find(s => s.name == name);

        public AnimationClip GetClip(string name) => this[name]?.m_clip;

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip is null) throw new ArgumentNullException(nameof(clip));
            var s = this[newName];
            if (s is null) m_states.Add(s = new AnimationState { name = newName });
            s.m_clip = clip;
        }

        // PlayNow: the state starts at once from its beginning. Null for an unknown name.
        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            // Rewinds and returns the named state itself, whereas Unity's PlayQueued makes and
            // returns a duplicate state for the queued play.
            var s = this[animation];
            if (s is null) return null;
            s.normalizedTime = 0f;
            return s;
        }

        public void Stop()
        {
            foreach (var s in m_states) s.normalizedTime = 0f;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        internal RuntimeAnimatorController() { }
    }

    public sealed class AnimatorControllerParameter
    {
        public string name { get; internal set; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public struct AnimatorStateInfo
    {
        public int shortNameHash { get; internal set; }
        public float length { get; internal set; }
        public bool IsName(string name) => Animator.StringToHash(name) == shortNameHash;
    }

    // Plain: no controller graph is run. It keeps the parameters set and the state last played
    // (a state has length 0; with a controller assigned every state counts as present).
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
        AnimatorStateInfo m_state;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimatorControllerParameter[] parameters
        {
            // Lists only names given to a Set* call, which stores any name; Unity lists the
            // controller's declared parameters and warns when an unknown one is set.
            get
            {
                var list = new List<AnimatorControllerParameter>();
                foreach (var k in m_params.Keys) list.Add(new AnimatorControllerParameter { name = k });
                return list.ToArray();
            }
        }

        public void SetBool(string name, bool value) => m_params[name] = value;
        public void SetInteger(string name, int value) => m_params[name] = value;
        public void SetFloat(string name, float value) => m_params[name] = value;

        public bool IsInTransition(int layerIndex) => false;
        public bool HasState(int layerIndex, int stateID) => runtimeAnimatorController != null;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => m_state;
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => new AnimatorClipInfo[0];

        public void Play(string stateName) => Play(StringToHash(stateName));
        public void Play(int stateNameHash) => Play(stateNameHash, 0, 0f);
        /// <summary>
        /// Layer and normalizedTime are ignored here; in Unity they choose the layer and the point
        /// in the state to start from.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime) =>
            m_state = new AnimatorStateInfo { shortNameHash = stateNameHash };

        /// <summary>
        /// Empty, unlike Unity's Update, which advances the controller by deltaTime.
        /// </summary>
        public void Update(float deltaTime) { }
        public void Stop() { }
        public void Rebind() { }

        // CRC-32 of the UTF-8 name, as Unity hashes state and parameter names.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }
    }

    [Serializable]
    public class AnimationCurve { }
}
