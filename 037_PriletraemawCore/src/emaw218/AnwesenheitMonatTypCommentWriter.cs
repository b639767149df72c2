/*
 * Adds per-day date comments to serialized attendance months, resolving month names through this
 * namespace's ItemChoiceType and AnwesenheitMonatTyp.monthlist. Because AnwesenheitMonatTyp
 * declares jahr before Item, the year text is captured and stored before the month element opens,
 * so each day comment can include it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace Priletra.emaw.Core.emaw218
{
    public class AnwesenheitMonatTypCommentWriter : XmlTextWriter
    {

        bool PutCommentBeforeNextElement;
        StringBuilder ReadJahr = null;
        /// <summary>
        /// Starts at 1 when a month opens, rises with each nested start and falls with each end;
        /// back at 0 the month is finished.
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
                Tag += 1;
                // Tag counts tag elements within the month from 1; with Monat 12 the eighth one
                // yields 08.12. and the trimmed Jahr.
                base.WriteComment($"Anwesenheit vom: {Tag:00}.{Monat:00}.{Jahr}");
                PutCommentBeforeNextElement = false;
            }

            base.WriteStartElement(prefix, localName, ns);

            if (typeof(ItemChoiceType).GetEnumNames().Contains(localName))
            {
                // Single cannot fail here because Contains already confirmed the name exists in
                // the enum.
                this.Monat = AnwesenheitMonatTyp.monthlist.IndexOf(((IEnumerable<ItemChoiceType>)Enum.GetValues(typeof(ItemChoiceType))).OfType<ItemChoiceType>().Single(x => x.ToString() == localName)) + 1;
                MonatTagCount = 1;
                Tag = 0;
            }
            else if (Monat > 0 && localName == "tag")
            {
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
                if (MonatTagCount == 0)
                {
                    PutCommentBeforeNextElement = false;
                }
            }
            base.WriteEndElement();
        }

        public override void WriteString(string text)
        {
            // Text is only collected while a jahr element is open; every text still reaches the
            // base writer unchanged.
            ReadJahr?.Append(text);

            base.WriteString(text);
        }
    }
}
