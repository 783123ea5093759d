/*
 * Plain record of where an explosion happens, where its source was one moment before, and the
 * weapon type. The three-argument constructor fills them through Set, and the empty one leaves
 * defaults for a later Set call.
 */
using UnityEngine;

namespace Pro.Effects
{
	/// <summary>
	/// 爆炸源信息
	/// </summary>
	public class ExplosionSource {
		public ExplosionSource(){
            
        }

		public ExplosionSource(Vector3 posExplosion, Vector3 posBeforeExp, WeaponType weaponType){
			Set (posExplosion, posBeforeExp, weaponType);
		}

		//爆炸应该发生的位置
		[SerializeField]
		[Tooltip("爆炸发生位置")]
		public Vector3 m_posExplosion;

		//爆炸发生的前一刻（必须记录炸弹的前一个活跃帧作为爆炸力传播起点）
		[Tooltip("爆炸发生前位置，发生爆炸前一刻爆炸源所在位置")]
		[SerializeField]
		public Vector3 m_posBeforeExp;

		[SerializeField]
		[Tooltip("引发爆炸的武器类型")]
		public WeaponType m_weaponType;

		//设置属性，很多时候设置发生爆炸的位置即可
		public void Set(Vector3 posExplosion, Vector3 posBeforeExp, WeaponType weaponType){
			m_posExplosion = posExplosion;
			m_posBeforeExp = posBeforeExp;
			m_weaponType = weaponType;
		}
	}
}
