// Stand-in for UnityEngine.TextAsset (Unity engine).
namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(byte[] data) { bytes = data; }
        public byte[] bytes { get; }
    }
}
