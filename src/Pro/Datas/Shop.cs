/*
 * Declares Shop as a data node type with no members of its own.
 */
using UnityEngine;

namespace Pro.Datas{
public class Shop:CYBEVIK.Data.CYBEVIK_Data {
	
}
}
