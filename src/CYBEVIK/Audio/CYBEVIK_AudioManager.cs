/*
 * Manages one background-music source and a set of registered effect sources, and routes listener
 * handling through a single shared CYBEVIK_AudioUtil. OnInitSelf resets the registered sources to
 * the UI sources, creates the shared util on first run, and, in debug mode, calls the reload hook.
 * Music requests flow from playBgMusic or playNextBgMusic into loadBgMusic(int), which swaps the
 * clip only when the track index changes. The music and effect on/off flags are static, so every
 * manager instance shares them, and they take effect only when a setter or an Update method is
 * called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using CYBEVIK.Struct.Base;
using CYBEVIK.Asset;
using CYBEVIK.Util.Debuger;

namespace CYBEVIK.Audio
{
	public class CYBEVIK_AudioManager : CYBEVIK_BehaviourBase
	{
		[SerializeField] [Header("背景音乐设置")] [Tooltip("是否处于Debug模式，Debug模式下，音效将从StreamingAssets读取")]
		protected bool m_debugMode;
		// 所有背景音乐的ID
		[Tooltip("所有预制的背景音乐")] [SerializeField]
		protected string[] m_bgMusicNames;
		[Tooltip("背景音乐音源")] [SerializeField]
		protected AudioSource m_bgMusicSource;
		[Tooltip("当前播放的音乐ID")] [SerializeField]
		protected int m_bgMusicID = -1;
		[SerializeField] [Tooltip("界面音效音源")]
		protected AudioSource[] m_uiAudioSource;

		/// <summary>
		/// Holds the sources that ToogleAudioUpdate mutes or unmutes; duplicates and nulls are
		/// never added.
		/// </summary>
		[System.NonSerialized][Tooltip("所有的音效音源")]
		private List<AudioSource> m_allAudios = new List<AudioSource>();

		[System.NonSerialized] [Tooltip("音乐开关")]
		private static bool M_Toogle_Music = false;
		[System.NonSerialized] [Tooltip("音效开关")]
		private static bool M_Toogle_Audio = false;

		/// <summary>
		/// Created once by the first manager to initialise; the static listener helpers below
		/// dereference it directly.
		/// </summary>
		private static CYBEVIK_AudioUtil AU = null;

		protected override IEnumerator OnInitSelf()
		{
			// Runs first so that sources registered before init are dropped and only the UI
			// sources remain.
			ResetAudioRegisters ();

			if (AU == null) {
				AU = new CYBEVIK_AudioUtil ();
				AU.initDefaultListener (this.transform);
			}

			if (m_debugMode) {
				reloadAudioClips ();
			}

			yield return null;
		}

		protected virtual void reloadAudioClips()
		{}
			
		protected override void OnUpdate ()
		{}

		public void registerAudioSource(AudioSource[] audioSources)
		{
			if (audioSources == null) {
				return;
			}

			foreach (AudioSource src in audioSources) {
				registerAudioSource (src);
			}
		}

		public void registerAudioSource(AudioSource audioSource)
		{
			if (audioSource == null) {
				return;
			}

			if (!m_allAudios.Contains (audioSource)) {
				m_allAudios.Add (audioSource);
			}
		}

		/// <summary>
		/// Any source registered from elsewhere is lost here, so it must be registered again
		/// afterwards.
		/// </summary>
		public void ResetAudioRegisters()
		{
			m_allAudios.Clear ();
			registerAudioSource (m_uiAudioSource);
		}

		public void playBgMusic(int id)
		{
			loadBgMusic (id);

			if (m_bgMusicSource == null) {
				return;
			}
			if (!m_bgMusicSource.isPlaying) {
				m_bgMusicSource.Play ();
			}
		}

		public bool isPlayingBgMusic()
		{
			return m_bgMusicSource != null && m_bgMusicSource.isPlaying;
		}

		public void playNextBgMusic()
		{
			if (m_bgMusicNames == null) {
				return;
			}
				
			// Wraps past the last name. With m_bgMusicID at its initial -1 and three names, the
			// result is 0. After index 2 it is 0 again.
			int id = (m_bgMusicID + 1) % m_bgMusicNames.Length;
			playBgMusic (id);
		}

		public void pauseBgMusic()
		{
			if (isPlayingBgMusic()) {
				m_bgMusicSource.Pause ();
			}
		}

		public void stopBgMusic()
		{
			if (isPlayingBgMusic()) {
				m_bgMusicSource.Stop ();
			}
		}

		public void playUIAudio(AudioClip clip, int sourceID)
		{
			// An out-of-range or negative index is ignored silently. A disabled source is enabled
			// so that PlayOneShot can play on it.
			if (m_uiAudioSource == null || sourceID < 0 || sourceID >= m_uiAudioSource.Length) {
				return;
			}
			if (!m_uiAudioSource [sourceID].enabled) {
				m_uiAudioSource [sourceID].enabled = true;
			}

			m_uiAudioSource[sourceID].PlayOneShot (clip);
		}

		public void playUIAudio(AudioClip clip)
		{
			playUIAudio (clip, 0);
		}

		// 静态方法
		public static void PlayOneShot (AudioSource audioSource, AudioClip[] audioClips, float volumeScale)
		{
			if (audioSource != null && audioClips.Length > 0 && audioSource.isActiveAndEnabled) {
				// The int overload of Random.Range excludes the upper bound, so idx always falls
				// within the array.
				int idx = Mathf.RoundToInt(UnityEngine.Random.Range(0, audioClips.Length));
				audioSource.PlayOneShot (audioClips [idx], volumeScale);
			}
		}

		public static void PlayOneShot (AudioSource audioSource, AudioClip[] audioClips)
		{
			PlayOneShot (audioSource, audioClips, 1f);
		}

		public static void PlayOneShot (AudioSource audioSource, AudioClip audioClip, float volumeScale)
		{
			if (audioSource != null && audioClip != null && audioSource.isActiveAndEnabled) {
				audioSource.PlayOneShot (audioClip, volumeScale);
			}
		}

		public static void PlayOneShot (AudioSource audioSource, AudioClip audioClip)
		{
			PlayOneShot (audioSource, audioClip, 1f);
		}
			
		// 静态方法
		public static void setAudioListenerUpdateMode(AudioVelocityUpdateMode mode)
		{
			AU.setAudioListenerUpdateMode (mode);
		}

		/// <summary>
		/// 音乐开关
		/// </summary>
		public bool ToogleMusic
		{
			get 
			{ 
				return M_Toogle_Music;
			}
			set
			{ 
				M_Toogle_Music = value;
				ToogleMusicUpdate ();
			}
		}

		public void ToogleMusicUpdate()
		{
			if (m_bgMusicSource != null) {
				// Turning music off both disables the source and zeroes its volume. Turning it on
				// restores volume 1.
				m_bgMusicSource.enabled = M_Toogle_Music;
				m_bgMusicSource.volume = M_Toogle_Music ? 1 : 0;
			}
		}

		/// <summary>
		/// 音效开关
		/// </summary>
		public bool ToogleAudio
		{
			get 
			{ 
				return M_Toogle_Audio;
			}
			set
			{ 
				M_Toogle_Audio = value; 
				ToogleAudioUpdate ();
			}
		}

		public void ToogleAudioUpdate()
		{
			foreach(AudioSource source in m_allAudios)
			{
				// Only sources in m_allAudios are affected. The music source is not touched unless
				// it was registered.
				source.volume = M_Toogle_Audio ? 1 : 0;
			}
		}

		public static void registCameraAudioListener(Camera camera)
		{
			CYBEVIK_AudioManager.AU.registCameraAudioListener (camera);
		}

		public static void unregistCameraAudioListener(Camera camera)
		{
			CYBEVIK_AudioManager.AU.unregistCameraAudioListener (camera);
		}

		public void loadBgMusic (int id)
		{
			if (m_bgMusicSource == null) {
				return;
			}
			if (!m_bgMusicSource.enabled) {
				m_bgMusicSource.enabled = true;
			}

			// Only a change of track modulo the list length triggers a reload. With three names
			// and current index 1, an id of 4 maps to 1 and leaves the playing clip as it is.
			if (id >= 0 && m_bgMusicNames != null && m_bgMusicID != id % m_bgMusicNames.Length) {
				if (m_bgMusicSource.isPlaying) {
					m_bgMusicSource.Stop ();
				}

				m_bgMusicID = id % m_bgMusicNames.Length;
				AudioClip clip = loadBgMusic (".wav");
				if (clip != null) {
					CYBEVIK_Debug.Log ("playing music:[" + m_bgMusicID + "]" + clip.name);
				} else {
					CYBEVIK_Debug.Log ("fiailed to play music:[" + m_bgMusicID + "]" + this.name);
				}
				m_bgMusicSource.clip = clip;
				// The previous clip is no longer referenced by the source, so Unity can release it
				// here.
				Resources.UnloadUnusedAssets ();
			}
		}

		protected virtual AudioClip loadBgMusic (string suffix = ".wav")
		{
			string path;
			AudioClip clip = null;
			// In debug mode it first tries "Audio/Bg/<name><suffix>" through LoadAsset_SA. If that
			// returns null, it falls back to "masters/audio/<name>" without the suffix.
			if (m_debugMode) {
				path = "Audio/Bg/" + m_bgMusicNames [m_bgMusicID] + suffix;
				clip = CYBEVIK_Resource.LoadAsset_SA<AudioClip> (path);
			}
			if (!m_debugMode || clip == null) {
				path = "masters/audio/" + m_bgMusicNames [m_bgMusicID];
				clip = CYBEVIK_Resource.loadAsset<AudioClip> (path);
			}

			return clip;
		}

		protected void reloadAudioClip(ref AudioClip audioClip, string folder, string suffix = ".wav")
		{
			// The replacement is looked up by the current clip's name. If the load returns null,
			// the existing clip is kept.
			if (audioClip != null) {
				AudioClip reloadClip = CYBEVIK_Resource.LoadAsset_SA<AudioClip> (folder + audioClip.name + suffix);
				if (reloadClip != null) {
					audioClip = reloadClip;
				}
			}
		}

		protected void reloadAudioClips(ref AudioClip[] audioClips, string folder, string suffix = ".wav")
		{
			if (audioClips != null) {
				for (int i = 0; i < audioClips.Length; ++i) {
					reloadAudioClip (ref audioClips[i], folder, suffix);
				}
			}
		}
	}
}
