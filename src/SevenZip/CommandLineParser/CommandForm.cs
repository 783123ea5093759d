/*
 * Holds a command's identifier string and its PostStringMode flag, both set by the constructor.
 */
namespace SevenZip.CommandLineParser
{
    public class CommandForm
    {
        public string IDString = "";
        public bool PostStringMode;
        public CommandForm(string idString, bool postStringMode)
        {
            IDString = idString;
            PostStringMode = postStringMode;
        }
    }
}
