/*
 * Wraps three embedded byte resources in a new MemoryStream on each call. Unlike the BLZ and PLZ
 * streams, these are opened writable, and each caller owns and disposes its stream.
 */
namespace Priletra.Resources
{
    public class Dictionaries
    {

        public static System.IO.Stream GetOpenOfficeDictionary()
        {
            return new System.IO.MemoryStream(Priletra.Resources.My.Resources.Resources.de_DE_frami_dic);
        }

        public static System.IO.Stream GetOpenOfficeGrammar()
        {
            return new System.IO.MemoryStream(Priletra.Resources.My.Resources.Resources.de_DE_frami_aff);
        }

        public static System.IO.Stream GetGermanAlphabet()
        {
            return new System.IO.MemoryStream(Priletra.Resources.My.Resources.Resources.GermanAlphabet);
        }

    }
}
