/*
 * Level-to-cost table entries and an upgrade option that looks up the currency cost for a given
 * level.
 */
using UnityEngine;

namespace CYBEVIK.Data
{
	/// <summary>
	/// 消耗货币升级
	/// </summary>
	[System.Serializable]
	public class CostUpgrade
	{
		[SerializeField] [Tooltip("未升级的等级")]
		public int m_upgrade_level;
		[Tooltip("升级需要的货币数量")] [SerializeField]
		public int m_cost_num;
	}

	[System.Serializable]
	public class CYBEVIK_CostUpgrade : CYBEVIK_UpgradeOptBase
	{
		[SerializeField] [Tooltip("消耗货币升级")]
		public CostUpgrade[] m_cost_upgrade;

		public CYBEVIK_CostUpgrade()
		{
			m_operator = CYBEVIK_UpgradeType.Custom;
		}

		public override float compute(float valueOrg, int level)
		{
			float valueNew = valueOrg;
			// The first entry whose level matches wins, and its cost is returned as a float. If no
			// entry matches, valueOrg is returned unchanged.
			for (int i = 0; i < m_cost_upgrade.Length; i++) {
				if (level == m_cost_upgrade [i].m_upgrade_level) {
					return m_cost_upgrade [i].m_cost_num;
				}
			}
				
			return valueNew;
		}
	}
}
