/*
 * Stores a target transform for view controllers deriving from it. Update is empty.
 */
using UnityEngine;

namespace CYBEVIK.Cameras
{
	public class CYBEVIK_SceneViewCtl : MonoBehaviour 
	{
		protected Transform m_target;
		[SerializeField] [Tooltip("是否以目标为中心")]
		public bool m_targetAsCenter = true;

		public virtual void setTarget(Transform target)
		{
			m_target = target;
		}

		void Update () {}
	}
}
