/*
 * Pools weapon objects by WeaponType. Store parks a weapon under the StoredWeapons node and in its
 * type's list. getWeapon reuses the first intact pooled weapon of a type or else loads a new
 * prefab, and PreCacheUnits fills the pool with one inactive object per type. OnInitSelf creates
 * the parent nodes, so Store needs that init to have run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using CYBEVIK.Asset;
using CYBEVIK.Math;
using CYBEVIK.Util;
using CYBEVIK.Struct.Base;

using Pro.Drive;

namespace Pro.Masters
{

#region class WeaponsMaster
public class WeaponsMaster : CYBEVIK_BehaviourBase
{
	#region ==== data
	[System.NonSerialized]
	[Tooltip("已经发射出去的武器弹药的父节点，用作分离弹药的临时父节点，攻击完成之后将被存储")]
	public Transform m_FiredAmmos;
	
	[System.NonSerialized]
	[Tooltip("已经发射出去的武器弹药的回收存储表")]
	Dictionary<WeaponType, List<Pro.Prop.WeaponSystem>> m_StoredWeaponsTable = new Dictionary<WeaponType, List<Pro.Prop.WeaponSystem>>();
	[System.NonSerialized]
	[Tooltip("已经使用完的武器的父节点")]
	public Transform m_StoredWeapons;
	
	public static new WeaponsMaster M_Inst;
	public static new WeaponsMaster Inst
	{
		get {
			if (M_Inst == null)
			{
				M_Inst = CYBEVIK_NodeUtil.MatchComponent<WeaponsMaster>(Def.STR_Masters +"/"+ Def.STR_WeaponsMaster);
			}
			return M_Inst;
		}
	}
	#endregion

	#region ==== life cycle
	protected override System.Collections.IEnumerator OnInitSelf()
	{
		base.OnInitSelf().MoveNext();
		
		m_FiredAmmos = CYBEVIK_NodeUtil.Create("FiredAmmos", m_transform);
		m_StoredWeapons = CYBEVIK_NodeUtil.Create("StoredWeapons", m_transform);
		
		AddWaitingInit_Self(RacingMasters.Inst);
		yield return null;
	}
	
	protected override System.Collections.IEnumerator OnInitContacts() 
	{
		return base.OnInitContacts();
	}
	
	protected override void OnUpdate()
	{
	}
	#endregion


	#region ==== store
	public void Store(Pro.Prop.WeaponSystem weapon)
	{
		List<Pro.Prop.WeaponSystem> list = null;
		m_StoredWeaponsTable.TryGetValue(weapon.m_weaponType, out list);
		if (list == null) {
			list = new List<Pro.Prop.WeaponSystem>();
			m_StoredWeaponsTable.Add(weapon.m_weaponType, list);
		}
		// A weapon already in its list is not added twice, but it is still reparented.
		if (list.Contains(weapon) == false) {
			list.Add(weapon);
		}
		weapon.m_transform.parent = m_StoredWeapons;
	}
	#endregion


	#region ==== get weapon
	public GameObject getWeapon(WeaponType weaponType)
	{
		List<Pro.Prop.WeaponSystem> list = null;
		m_StoredWeaponsTable.TryGetValue(weaponType, out list);
		if (list != null && list.Count > 0) {
			for (int i = 0; i < list.Count; i++) {
				var ws = list[i];
				// Pooled weapons that are not intact stay in the list; only the returned one is
				// removed.
				if (ws.isIntact()) {
					list.RemoveAt(i);
					return ws.m_gameobject;
				}
			}
		}
		GameObject go = null;
        string name = null;
		switch (weaponType) {
			case WeaponType.Missle:		name = "weapon_missle";		break;
			case WeaponType.SuperRush:	name = "weapon_rush";		break;
			case WeaponType.Hood:		name = "weapon_hood";		break;
			case WeaponType.FlyBug:		name = "weapon_flyBug";		break;
			case WeaponType.Ballastic:	name = "weapon_ballastic";	break;
			case WeaponType.Diamond:	name = "weapon_diamond";	break;
			case WeaponType.Tornado:	name = "weapon_tornado";	break;
			case WeaponType.Mine:		name = "weapon_mine";	    break;
			// A type without a prefab name yields null.
			default: name = null; break;
		}
		if (name != null) {
			go = CYBEVIK_Resource.LoadGameObject("props/weapons/"+ name);
		}
		return go;
	}
	
	public void PreCacheUnits()
	{
		// Walks the enum numerically from Missle to Mine inclusive, so it relies on their declared
		// order.
		for (WeaponType i = WeaponType.Missle; i <= WeaponType.Mine; i++) {
			GameObject go = getWeapon(i);
			var weapon = go.GetComponent<Pro.Prop.WeaponSystem>();
			Store(weapon);
			// Deactivated after storing, so the cached copies stay hidden in the pool.
			go.SetActive(false);
		}
	}
	#endregion
}
#endregion

}//namespace
