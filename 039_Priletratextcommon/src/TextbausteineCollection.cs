/*
 * SmartCollection of TextBaustein items with a client id and lookups by id and by token text;
 * TokenValidationAttribute uses the token lookup.
 */
namespace Priletra.text.common
{
    using Priletra.text.common.Collections;
    using Priletra.text.common.Models;

    public class TextbausteineCollection : SmartCollection<TextBaustein>
    {
        public int ClientId { get; set; }

        public TextBaustein GetItem(int ID)
        {
            return null;
        }

        public TextBaustein GetItemByTokenText(string TokenText)
        {
            return null;
        }
    }
}
