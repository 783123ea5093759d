using UnityEngine;
using CYBEVIK.App;
using CYBEVIK.Math;

namespace Pro.Drive
{
	public class GasMotor : Motor
	{
		protected override void OnFixedUpdate ()
		{
			base.OnFixedUpdate ();
		}
		
		protected override void OnUpdate()
		{
			if (m_engineSound != null && m_engineSound.enabled)
			{
				bool released = Mathf.Approximately(m_vehicle.getPlayerAccel(), 0); // if the player's released A (accelerator)

				// Releasing the throttle in the air lets the pitch factor decay smoothly toward
				// zero, at about half its remaining value per second; touching down or pressing
				// again resets it to 1 at once.
				if (!m_vehicle.m_atGround && released)
				{
					// if we're in the air, don't let the car rev
					// the engine really smoothly while the player's in the air
					m_airPitchFactor = Mathf.Lerp(m_airPitchFactor, 0.0f, 0.5f*CYBEVIK_App.deltaTime );
				}
				else
				{
					m_airPitchFactor = 1.0f;
				}
				
				float accelFactor = 1f;
				if ( released && m_vehicle.m_atGround)
				{
					// if we're on the ground, and the player has released A (accelerator),
					// reduce the revving in the engine a bit so the engine sound
					// is more elegant and subdued
					accelFactor = .5f;
				}
				
				float shiftFactor = 1.0f;
				float progress = m_transmission.getShiftProgress();
				if (progress > 0.0f)
				{
					// During a shift the pitch follows a half sine, falling to zero at both ends
					// and peaking at mid-shift.
					shiftFactor = Mathf.Sin(progress* Mathf.PI);
				}
				
				// Pitch scales with gear RPM over full RPM, so a zero m_rotorFullRpm yields an
				// infinite or undefined pitch.
				float rpm = Mathf.Abs(m_transmission.m_gearRPM/m_rotorFullRpm);
				m_sndPitchLerp = rpm * accelFactor * shiftFactor * m_airPitchFactor;
			}
			base.OnUpdate ();
		}
		

	}
}
