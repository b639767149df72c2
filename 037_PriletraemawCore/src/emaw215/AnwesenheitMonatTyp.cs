using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public partial class AnwesenheitMonatTyp : EreignisOhneReaktionTyp
    {
        private string jahrField;
        private object itemField;
        private ItemChoiceType itemElementNameField;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        internal static List<ItemChoiceType> monthlist = new ItemChoiceType[]{
            ItemChoiceType.januar,
            ItemChoiceType.februar,
            ItemChoiceType.maerz,
            ItemChoiceType.april,
            ItemChoiceType.mai,
            ItemChoiceType.juni,
            ItemChoiceType.juli,
            ItemChoiceType.august,
            ItemChoiceType.september,
            ItemChoiceType.oktober,
            ItemChoiceType.november,
            ItemChoiceType.dezember
        }.ToList();

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Monat
        {
            get { return monthlist.IndexOf(this.ItemElementName) + 1; }
            set
            {
                if (value < 1 || value > 12) throw new System.ArgumentOutOfRangeException();
                this.ItemElementName = monthlist[value - 1];
            }
        }

        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AnwesenheitMonat;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 0)]
        public string jahr
        {
            get
            {
                return this.jahrField;
            }
            set
            {
                this.jahrField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("april", typeof(AnwesenheitMonat30Typ), Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute("august", typeof(AnwesenheitMonat31Typ), Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute("dezember", typeof(AnwesenheitMonat31Typ), Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute("februar", typeof(AnwesenheitMonat28Oder29Typ), Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute("januar", typeof(AnwesenheitMonat31Typ), Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute("juli", typeof(AnwesenheitMonat31Typ), Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute("juni", typeof(AnwesenheitMonat30Typ), Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute("maerz", typeof(AnwesenheitMonat31Typ), Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute("mai", typeof(AnwesenheitMonat31Typ), Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute("november", typeof(AnwesenheitMonat30Typ), Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute("oktober", typeof(AnwesenheitMonat31Typ), Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute("september", typeof(AnwesenheitMonat30Typ), Order = 1)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName
        {
            get
            {
                return this.itemElementNameField;
            }
            set
            {
                this.itemElementNameField = value;
            }
        }
    }

    /// <summary>
    /// Allow to serialize AnwesenheitMonatTyp with comments for each day of input.
    /// Usage:
    /// <code>
    ///var xs = new XmlSerializer(typeof(AnwesenheitMonatTyp));
    ///StringBuilder sb = new();
    ///using (XmlTextWriter Writer = new AnwesenheitMonatTypCommentWriter(new StringWriter(sb)))
    ///{
    ///    xs.Serialize(Writer, Anwesenheit);
    ///}
    ///string xmldata = sb.ToString().Trim();
    /// </code>
    /// Pass <c>stream</c> or <c>filename</c> to AnwesenheitMonatTypCommentWriter to write to file directrly.
    /// </summary>
    public class AnwesenheitMonatTypCommentWriter : System.Xml.XmlTextWriter
    {
        bool PutCommentBeforeNextElement = false;
        System.Text.StringBuilder? ReadJahr = null;
        string Jahr = null;
        int MonatTagCount = 0;
        int Monat = 0;
        int Tag = 0;

        public AnwesenheitMonatTypCommentWriter(System.IO.TextWriter w) : base(w)
        {
        }

        public AnwesenheitMonatTypCommentWriter(System.IO.Stream w, System.Text.Encoding Encoding) : base(w, Encoding)
        {
        }

        public AnwesenheitMonatTypCommentWriter(string filename, System.Text.Encoding Encoding) : base(filename, Encoding)
        {
        }

        public override void WriteStartElement(string prefix, string localName, string ns)
        {
            if (this.MonatTagCount > 0) this.MonatTagCount++;
            if (this.PutCommentBeforeNextElement)
            {
                this.Tag += 1;
                base.WriteComment($"Anwesenheit vom: {this.Tag:00}.{this.Monat:00}.{this.Jahr}");
                this.PutCommentBeforeNextElement = false;
            }
            base.WriteStartElement(prefix, localName, ns);

            if (typeof(ItemChoiceType).GetEnumNames().Contains(localName))
            {
                this.Monat = AnwesenheitMonatTyp.monthlist.IndexOf(((ItemChoiceType[])typeof(ItemChoiceType).GetEnumValues()).OfType<ItemChoiceType>().Single(x => x.ToString() == localName)) + 1;
                this.MonatTagCount = 1;
                this.Tag = 0;
            }
            else if (this.Monat > 0 && localName == "tag")
            {
                this.PutCommentBeforeNextElement = true;
            }
            else if (localName == "jahr")
            {
                this.ReadJahr = new();
            }
        }

        public override void WriteEndElement()
        {
            if (this.ReadJahr != null)
            {
                this.Jahr = this.ReadJahr.ToString().Trim(' ', '\n', '\r');
                this.ReadJahr = null;
            }
            else if (this.MonatTagCount > 0)
            {
                this.MonatTagCount--;

                if (this.MonatTagCount == 0)
                {
                    this.PutCommentBeforeNextElement = false;
                }
            }
            base.WriteEndElement();
        }

        public override void WriteString(string text)
        {
            this.ReadJahr?.Append(text);
            base.WriteString(text);
        }
    }
}
