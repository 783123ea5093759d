/*
 * Spins its transform on every physics step by a fixed Euler rotation. Start turns m_rotateVel
 * into a per-step increment by multiplying it by the fixed timestep, so (0, 90, 0) at 0.02 s gives
 * 1.8 degrees a step. Later edits to m_rotateVel or to the timestep have no effect.
 */
using UnityEngine;

namespace CYBEVIK.Math
{
	public class CYBEVIK_Rotate : MonoBehaviour 
	{
		[SerializeField][Tooltip("旋转速度")]
		public Vector3 m_rotateVel;

		private void Start()
		{
			this.m_tansform = transform;

			this.m_rotateVelCurrent = this.m_rotateVel*Time.fixedDeltaTime;
		}

		private void FixedUpdate()
		{
			this.m_tansform.Rotate(this.m_rotateVelCurrent);
		}

		[System.NonSerialized][Tooltip("变换对象")]
		private Transform m_tansform;

		[System.NonSerialized][Tooltip("当前旋转速度")]
		private Vector3 m_rotateVelCurrent;
	}
}
