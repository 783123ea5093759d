// Stand-in for NetworkManager (LuaFramework): the socket manager Lua reaches through LuaHelper; plain, it connects nowhere.
public class NetworkManager : Base
{
}
