/*
 * Extends XmlTextWriter so that serialized attendance months carry a readable date comment for
 * each day. WriteStartElement spots a month element (any ItemChoiceType name) and elements named
 * tag. WriteString collects the text of a jahr element, and WriteEndElement tracks nesting depth
 * to know when the month closes. Jahr comes from the last jahr element written, so it must precede
 * the month in the output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace Priletra.emaw.Core.emaw211
{
    public class AnwesenheitMonatTypCommentWriter : XmlTextWriter
    {

        bool PutCommentBeforeNextElement;
        StringBuilder ReadJahr = null;
        /// <summary>
        /// Depth of open elements inside the current month, counting the month element itself as 1;
        /// 0 means no month is open.
        /// </summary>
        int MonatTagCount;
        string Jahr; int Monat; int Tag;


        public AnwesenheitMonatTypCommentWriter(System.IO.TextWriter w) : base(w) { }

        public AnwesenheitMonatTypCommentWriter(System.IO.Stream w, Encoding Encoding) : base(w, Encoding) { }

        public AnwesenheitMonatTypCommentWriter(string filename, Encoding Encoding) : base(filename, Encoding) { }

        public override void WriteStartElement(string prefix, string localName, string ns)
        {
            if (MonatTagCount > 0)
                MonatTagCount++;

            //Write Comment at Tag start
            if (PutCommentBeforeNextElement)
            {
                // Example: the first tag inside maerz gives Tag 1 and Monat 3, so the comment
                // reads 01.03. followed by the stored Jahr.
                Tag += 1;
                base.WriteComment($"Anwesenheit vom: {Tag.ToString("00")}.{Monat.ToString("00")}.{Jahr}");
                PutCommentBeforeNextElement = false;
            }

            base.WriteStartElement(prefix, localName, ns);

            if (typeof(ItemChoiceType).GetEnumNames().Contains(localName))
            {
                // Maps the element name back to its enum value and then to its 1-based position in
                // monthlist; maerz sits at index 2 and gives 3.
                this.Monat = AnwesenheitMonatTyp.monthlist.IndexOf(((IEnumerable<ItemChoiceType>)Enum.GetValues(typeof(ItemChoiceType))).OfType<ItemChoiceType>().Single(x => (x.ToString() ?? "") == (localName ?? ""))) + 1;
                MonatTagCount = 1;
                Tag = 0;
            }
            else if (Monat > 0 && localName == "tag")
            {
                // Deferring the comment to the next start element places it just after the tag
                // start tag instead of before it.
                PutCommentBeforeNextElement = true;
            }
            else if (localName == "jahr")
            {
                ReadJahr = new StringBuilder();
            }
        }
        public override void WriteEndElement()
        {
            if (ReadJahr != null)
            {
                Jahr = ReadJahr.ToString().Trim(new[] { ' ', '\n', '\r' });
                ReadJahr = null;
            }
            else if (MonatTagCount > 0)
            {
                MonatTagCount--;
                // Depth 0 means the month element itself just closed, so any pending comment is
                // dropped rather than landing outside the month.
                if (MonatTagCount == 0)
                {
                    PutCommentBeforeNextElement = false;
                }
            }
            base.WriteEndElement();
        }

        public override void WriteString(string text)
        {
            if (ReadJahr != null)
            {
                ReadJahr.Append(text);
            }

            base.WriteString(text);
        }
    }
}
