/*
 * Maps names to assets assigned in the m_links entries, so code can fetch them by name and type.
 * OnInit builds the table once; getAsset needs that table, so it must not run before OnInit.
 */
using UnityEngine;
using System.Collections.Generic;
using CYBEVIK.Struct.Base;

namespace CYBEVIK.Asset
{
	/// <summary>
	/// 
	/// 绑定资源
	/// （使用本方法会让游戏分割变得困难和混乱，尽量不用本方法）
	/// 
	/// </summary>
	public class CYBEVIK_AssetLinker : CYBEVIK_BehaviourNew
	{
		/// <summary>
		/// 资源集合
		/// </summary>
		[SerializeField, TooltipAttribute("资源集合")]public CYBEVIK_AssetLink[] m_links;
		/// <summary>
		/// 资源集合
		/// </summary>
		[SerializeField, TooltipAttribute("资源集合")]public Dictionary<string, UnityEngine.Object> m_linkTable;

		#region overrid methods
		protected override void OnInit()
		{
			base.OnInit();
			// Built only when no table exists yet, so an assigned table is kept as is.
			if (m_linkTable == null)
			{
				m_linkTable = new Dictionary<string, UnityEngine.Object>();
				foreach (CYBEVIK_AssetLink link in m_links)
				{
					// Entries missing a name or an asset are skipped.
					if (link.m_name == null || link.m_asset == null)
					{
						continue;
					}
					if (!m_linkTable.ContainsKey(link.m_name))
					{
						m_linkTable.Add(link.m_name, link.m_asset);
					}
					else
					{
						// A repeated name keeps the asset of its last entry in m_links.
						m_linkTable[link.m_name] = link.m_asset;
					}
				}
			}
		}
		#endregion//overrid methods

		#region public methods

		/// <summary>
		/// 根据满足条件的资源给出
		/// </summary>
		public T getAsset<T>(string assetName) where T : Object
		{
			T retAsset = null;
			// Returns null when the name is unknown or the stored asset is not a T; assetName must
			// not be null, since Dictionary lookups reject null keys.
			if (m_linkTable.ContainsKey(assetName))
			{
				retAsset = m_linkTable[assetName] as T;
			}
			return retAsset;
		}

		#endregion//public methods
	}
}
