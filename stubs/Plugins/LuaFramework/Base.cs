// Stand-in for Base (LuaFramework): the MonoBehaviour base the framework's managers share; BaseWrap registers it.
using UnityEngine;

public class Base : MonoBehaviour
{
}
