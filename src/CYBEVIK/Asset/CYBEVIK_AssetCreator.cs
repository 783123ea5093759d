/*
 * During self-initialization, instantiates the prefab at each path in m_paths under this object's
 * transform, in array order, through CYBEVIK_Resource.
 */
using UnityEngine;
using System.Collections;
using CYBEVIK.Struct.Base;

namespace CYBEVIK.Asset
{
	/// <summary>
	/// 
	/// 资源工厂
	/// 
	/// </summary>
	public class CYBEVIK_AssetCreator : CYBEVIK_BehaviourBase
	{
		/// <summary>
		/// 需要预先加载的资源的路径
		/// </summary>
		[SerializeField, TooltipAttribute("需要预先加载的资源的路径")]public string[] m_paths;

		protected override System.Collections.IEnumerator OnInitSelf()
		{
			// Runs the base initialization only up to its first yield before loading.
			base.OnInitSelf().MoveNext();
			foreach (string path in m_paths)
			{
				CYBEVIK_Resource.LoadGameObject(path, m_transform);
			}
			yield return null;
		}

		/// <summary>
		/// 每次Update方法执行时
		/// </summary>
		protected override void OnUpdate(){}
	}
}
