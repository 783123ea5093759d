/*
 * Each time a scroll cell is refreshed, it is renamed with a 1-based index (index 0 becomes
 * Cell_1), and the Lua function update_rank_item is called with that same index.
 */
using UnityEngine;

public class ScrollIndexCallback3 : MonoBehaviour {
	private void ScrollCellIndex (int idx) {
		string newName = "Cell_" + (idx + 1).ToString ();
		transform.name = newName;
		
		LuaInterface.LuaState lua = LuaClient.GetMainState ();
		
		LuaInterface.LuaFunction function = lua.GetFunction ("update_rank_item", true);
		
		if (function != null) {
			function.BeginPCall ();
			function.Push (idx + 1);
			function.PCall ();
			function.EndPCall ();
			function.Dispose ();
			function = null;
		}
	}
}
