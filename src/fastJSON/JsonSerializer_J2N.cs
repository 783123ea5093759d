/*
 * Holds a name paired with its getter delegate, combinable property flags, and delegates for
 * object-to-string conversion and back.
 */
using System;

namespace fastJSON
{
    internal struct Getters
    {
        public string Name;
        public Reflection.GenericGetter Getter;
    }

    /// <summary>
    /// With [Flags], Filled 1 and CanWrite 2 can be OR-ed into 3.
    /// </summary>
    [Flags]
    internal enum myPropInfoFlags : int
    {
        Filled = 1,
        CanWrite = 2,
    }

    public delegate string Serialize(object data);
    public delegate object Deserialize(string data);
}
