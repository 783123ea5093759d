/*
 * Explosion settings. Radius, force and torque are serialized for the inspector. Recovery time and
 * velocity loss are NonSerialized, so they keep their initial values unless set in code.
 */
using System;
using UnityEngine;

namespace Pro.Effects
{
	[Serializable]
	public class ExplosionData
	{
		//爆炸产生的最大半径
		[SerializeField]
		[Tooltip("爆炸半径")]
		public float m_explosionRadius = 10.0f;
		//爆炸力
		[Tooltip("爆炸力")]
		[SerializeField]
		public float m_explosionForce = 1000.0f;
		//爆炸扭矩
		[SerializeField]
		[Tooltip("爆炸产生的旋转扭矩")]
		public float m_explosionTorque = 1500.0f;

		//爆炸力生效后的恢复时间
		[NonSerialized]
		[Tooltip("爆炸力冲击后的恢复时间")]
		public float m_recoverTime = 0.5f;

		//爆炸力导致的速度损失
		[NonSerialized]
		[Tooltip("爆炸力产生的速度损失")]
		public float m_lostVelocity = 0.5f;
	}
}
