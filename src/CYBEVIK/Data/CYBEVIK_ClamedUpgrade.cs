/*
 * Applies the base upgrade computation and then clamps it to a range. For example, with min 0 and
 * max 10, a base result of 12 becomes 10.
 */
using UnityEngine;

namespace CYBEVIK.Data
{
	/// <summary>
	/// 值域限制升级.
	/// </summary>
	[System.Serializable]
	public class CYBEVIK_ClamedUpgrade : CYBEVIK_UpgradeOpt
	{
		[SerializeField] [Tooltip("最小值")]
		public float m_minValue;
		[Tooltip("最大值")] [SerializeField]
		public float m_maxValue;

		public CYBEVIK_ClamedUpgrade(float min, float max)
		{
			m_minValue = min;
			m_maxValue = max;
		}

		public override float compute(float valueOrg, int level)
		{
			float valueNew = base.compute (valueOrg, level);
			valueNew = Mathf.Clamp (valueNew, m_minValue, m_maxValue);

			return valueNew;
		}
	}
}
