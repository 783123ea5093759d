// Stand-in for fastJSON.Reflection (fastJSON): only the getter delegate that src/fastJSON's Getters holds.
namespace fastJSON
{
    public sealed class Reflection
    {
        /// <summary>Reads one member's value from an object.</summary>
        public delegate object GenericGetter(object obj);
    }
}
