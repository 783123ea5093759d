/*
 * Serializable set of camera follow settings: height, distance, field of view and transition time.
 * The constructor leaves the min and max distances at their defaults of 4 and 10.
 */
using UnityEngine;

namespace CYBEVIK.Cameras
{
	[System.Serializable]
	public class CYBEVIK_CameraView 
	{
		[SerializeField] [Tooltip("跟随高度")]
		public float m_height = 1.5f;
		[Tooltip("跟随距离")] [SerializeField]
		public float m_distance = 5.0f;
		[Tooltip("视野角度")] [SerializeField]
		public float m_fieldOfView = 60f;
		[SerializeField] [Tooltip("视角切换过渡时间")]
		public float m_smoothTime = 0.5f;

		[SerializeField] [Tooltip("最小跟随距离")]
		public float m_distanceMin = 4f;
		[Tooltip("最大跟随距离")] [SerializeField]
		public float m_distanceMax = 10f;

		public CYBEVIK_CameraView(float height, float distance, float fieldOfView, float smoothTime)
		{
			m_height = height;
			m_distance = distance;
			m_fieldOfView = fieldOfView;
			m_smoothTime = smoothTime;
		}
	}
}
