/*************************************************\
		这段程序的作用是控制赛车的侧滑轮廓的。
\*************************************************/

using UnityEngine;
using CYBEVIK.Struct.Base;

namespace Pro.Drive
{
	public class MarkCreate : MonoBehaviour
	{
		[SerializeField][Tooltip("痕迹的预制对象")] public Transform SkidTrailPrefab;        // A prefab that contains the particle system for the skidmarks.
		
		[System.NonSerialized][Tooltip("当前变换对象")] protected Transform m_transform;
		/// <summary>
		/// While true, repeated StartMark calls are ignored, EndMark has work to do, and
		/// updatePosition moves the trail.
		/// </summary>
		[System.NonSerialized][Tooltip("是否正在创建痕迹")] protected bool m_creatingMark;
		[System.NonSerialized][Tooltip("当前使用的痕迹对象")] public Transform m_SkidTrail;
		
		public virtual void Start()
		{
			m_transform = transform;
		}
		
		public virtual void Update()
		{
			updatePosition();
		}
		
		public virtual void StartMark()
		{
			if (m_creatingMark)
			{
				return ;
			}
			m_creatingMark = true;
			
			// 创建痕迹对象，切换其父模型，并更新位置
			if (m_SkidTrail == null)
			{
				// A new trail is made only when none is held, so a trail kept from an earlier
				// start is reused rather than duplicated.
				m_SkidTrail = Instantiate(SkidTrailPrefab);
				if (m_SkidTrail != null)
				{
					m_SkidTrail.parent = m_transform;
					updatePosition();
				}
			}
		}
		
		protected virtual void updatePosition()
		{
			if (!m_creatingMark || m_SkidTrail == null || m_transform == null)
			{
				return ;
			}
			// The trail is both parented here and snapped to this world position every frame, so
			// it stays under the emitter.
			m_SkidTrail.position = m_transform.position;
		}
		
		public virtual void EndMark()
		{
			if (!m_creatingMark) return;
			
			m_creatingMark = false;
			
			// Detaching leaves the trail where it lies; clearing the reference afterwards lets the
			// next StartMark create a fresh one, while a CYBEVIK_Destroyer removes the old one one
			// second later.
			m_SkidTrail.parent = null;
			CYBEVIK_Destroyer destroyer = m_SkidTrail.GetComponent<CYBEVIK_Destroyer>();
			if (destroyer != null)
			{
				destroyer.startDestroy(1f);
			}
			m_SkidTrail = null;
		}
	}
}
