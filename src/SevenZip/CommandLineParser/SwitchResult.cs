/*
 * Mutable record for one switch: presence and minus flags, post strings in an untyped ArrayList,
 * and a character index; ThereIs starts false.
 */
namespace SevenZip.CommandLineParser
{
    public class SwitchResult
    {
        public bool ThereIs;
        public bool WithMinus;
        public System.Collections.ArrayList PostStrings = new System.Collections.ArrayList();
        public int PostCharIndex;
        
        public SwitchResult()
        {
            ThereIs = false;
        }
    }
}
