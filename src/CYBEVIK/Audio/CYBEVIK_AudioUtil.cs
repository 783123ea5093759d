/*
 * Tracks which AudioListener is active, switching between a default listener and listeners on
 * cameras. It also keeps the chosen velocity update mode so that each listener made active
 * receives it. Only one listener is enabled at a time through the register and unregister calls.
 */
using UnityEngine;

namespace CYBEVIK.Audio
{
	public class CYBEVIK_AudioUtil 
	{
		private AudioListener m_defaultAudioListener;
		/// <summary>
		/// Static, so the active listener is shared across all instances, while the default
		/// listener belongs to each instance.
		/// </summary>
		private static AudioListener m_activeAudioListener;
		private AudioVelocityUpdateMode m_velocityUpdateMode = AudioVelocityUpdateMode.Fixed;

		public CYBEVIK_AudioUtil ()
		{}

		public void initDefaultListener(Transform _transform)
		{
			if (_transform == null) {
				return;
			}

			AudioListener listener = _transform.GetComponent<AudioListener> ();
			if (listener == null) {
				return;
			}

			m_defaultAudioListener = listener;
			m_activeAudioListener = m_defaultAudioListener;
			setAudioListenerUpdateMode (AudioVelocityUpdateMode.Fixed);
		}

		public void setAudioListenerUpdateMode(AudioVelocityUpdateMode mode)
		{
			// The mode is stored even when no listener is active, so a listener activated later
			// still picks it up.
			m_velocityUpdateMode = mode;
			if (m_activeAudioListener != null) {
				m_activeAudioListener.velocityUpdateMode = mode;
			}
		}

		public void registCameraAudioListener(Camera camera)
		{
			if (camera == null) {
				return;
			}

			AudioListener listener = camera.GetComponent<AudioListener> ();
			// The call is skipped if the camera has no listener or its listener is already active.
			if (listener == null || m_activeAudioListener == listener) {
				return;
			}
				
			if (m_activeAudioListener != null) {
				m_activeAudioListener.enabled = false;
			}

			m_activeAudioListener = listener;
			m_activeAudioListener.enabled = true;
			m_activeAudioListener.velocityUpdateMode = m_velocityUpdateMode;
		}

		public void unregistCameraAudioListener(Camera camera)
		{
			if (camera == null) {
				return;
			}

			AudioListener listener = camera.GetComponent<AudioListener> ();
			// Only the currently active listener can be unregistered. Otherwise the call does
			// nothing.
			if (listener == null || m_activeAudioListener != listener) {
				return;
			}

			// Without a default listener to hand back to, the camera's listener stays enabled.
			if (m_defaultAudioListener == null) {
				return;
			}

			m_activeAudioListener.enabled = false;
			m_activeAudioListener = m_defaultAudioListener;
			m_activeAudioListener.enabled = true;
			m_activeAudioListener.velocityUpdateMode = m_velocityUpdateMode;
		}
	}
}
