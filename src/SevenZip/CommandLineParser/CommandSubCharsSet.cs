/*
 * Plain data holder: a Chars string plus an EmptyAllowed flag, with no behaviour of its own.
 */
namespace SevenZip.CommandLineParser
{
    class CommandSubCharsSet
    {
        public string Chars = "";
        public bool EmptyAllowed;
    }
}
