// Stand-in for UnityEngine.AudioSource, AudioClip, AudioListener and AudioVelocityUpdateMode (Unity engine).
namespace UnityEngine
{
    public enum AudioVelocityUpdateMode { Auto = 0, Fixed = 1, Dynamic = 2 }

    // Plain: no sound is made. Play starts the playing state, Pause and Stop end it; it lasts until then.
    public sealed class AudioSource : Behaviour
    {
        bool m_playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public float time { get; set; }
        public bool isPlaying => m_playing;

        public void Play() => m_playing = true;
        public void Pause() => m_playing = false;
        public void Stop() { m_playing = false; time = 0f; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip() { }
        public float length { get; internal set; }
    }

    public sealed class AudioListener : Behaviour
    {
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; }
    }
}
