/*
 * Integer option values; 1 and 2 are separate bits, so both can be OR-ed together.
 */
namespace LuaInterface
{
    public static class ToLuaFlags
    {
        public const int INDEX_ERROR = 1;
        public const int USE_INT64 = 2;
    }
}
