// Stand-in for SevenZip.CoderPropID (7-Zip LZMA SDK).
namespace SevenZip
{
    /// <summary>Named only by ISetCoderProperties (src/SevenZip/CoderPropID.cs); no value is used by the project.</summary>
    public enum CoderPropID
    {
    }
}
