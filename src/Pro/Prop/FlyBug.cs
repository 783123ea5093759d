/*
 * A tracking weapon that locks onto a target again on every frame while it is ready.
 */
using UnityEngine;
using CYBEVIK;
using CYBEVIK.Data;
using CYBEVIK.App;


namespace Pro.Prop {
/**死神
 */
public class FlyBug : TrackWeapon {

	protected override void OnUpdate (){
		base.OnUpdate ();
		if ( this.m_state == LaunchState.ready ) {
			this.autoLockTarget ();
		}
	}
	
	public override void setData (CYBEVIK_Data data){
		base.setData (data);
	}
}
}
