/*
 * Runs a tornado weapon whose actual attack happens in its TornadoAmmo. The system decides when
 * the AI fires, stores itself with WeaponsMaster and hides its shelf on fire, and reports finished
 * once fired and the ammo agrees.
 */
using UnityEngine;
using CYBEVIK.Data;
using CYBEVIK.Struct.Base;
using CYBEVIK.Util.Curcy;
using Pro.Masters;

namespace Pro.Prop
{
	public class Tornado : WeaponSystem
	{
		public Tornado ()
		{
		}

		public override void setData (CYBEVIK_Data data)
		{
			base.setData (data);
		}

		public override bool aiFireRightTime ()
		{
			// 小于第二名即可释放
			int checkOrder = m_vehicle.m_weaponOperator.m_atRankDrving - 2;
			if (checkOrder < 0)
				return false;
			if (checkOrder >= VehicleMaster.M_Inst.m_orderedVehilces.Count)
				return false;
			float relNewDis = m_vehicle.m_relToPathCenter;
			var ammoA = m_weaponAmmo as TornadoAmmo;
			var relDisA = Mathf.Abs (relNewDis);
			// With m_attackR at 5, the vehicle must be within 2.5 of the path centre. m_weaponAmmo
			// must be a TornadoAmmo.
			if (relDisA > ammoA.m_attackR / 2.0f)
				return false;

			return true;
		}

		protected override void OnFired ()
		{
			base.OnFired ();
			WeaponsMaster.M_Inst.Store (this);
			if (m_staticShelf != null) {
				m_staticShelf.gameObject.SetActive (false);
			}
		}

		protected override bool isAttackingFinished ()
		{
			return (m_state >= LaunchState.fired) && ((NaviPathAmmo)m_weaponAmmo).isAttackingFinished ();
		}
	}
}
