namespace Priletra.emaw.Core.emaw216 {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnwesenheitMonatTyp : EreignisOhneReaktionTyp {
        
        private string jahrField;
        
        private object itemField;
        
        private ItemChoiceType itemElementNameField;
        
        [System.Xml.Serialization.XmlIgnore]
        public int Monat {
            get {
                return monthlist.IndexOf(ItemElementName) + 1;
            }
            set {
                if (value < 1 || value > 12)
                    throw new System.ArgumentOutOfRangeException();
                ItemElementName = monthlist[value - 1]; 
            }
        }

        public override EreignisArtTyp Art {
            get {
                return global::Priletra.emaw.Core.emaw216.EreignisArtTyp.AnwesenheitMonat;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("april", typeof(AnwesenheitMonat30Typ), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("august", typeof(AnwesenheitMonat31Typ), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("dezember", typeof(AnwesenheitMonat31Typ), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("februar", typeof(AnwesenheitMonat28Oder29Typ), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("januar", typeof(AnwesenheitMonat31Typ), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("juli", typeof(AnwesenheitMonat31Typ), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("juni", typeof(AnwesenheitMonat30Typ), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("maerz", typeof(AnwesenheitMonat31Typ), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("mai", typeof(AnwesenheitMonat31Typ), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("november", typeof(AnwesenheitMonat30Typ), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("oktober", typeof(AnwesenheitMonat31Typ), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("september", typeof(AnwesenheitMonat30Typ), Order=1)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        internal static List<ItemChoiceType> monthlist = new List<ItemChoiceType> {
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
        };
    }

    /// <summary>
    /// This class writes a comment with the date (day.month.year) before each day of a month element for better readability.
    /// Warning: The Deserializer does not read these comments.
    /// </summary>
    public class AnwesenheitMonatTypCommentWriter: XmlTextWriter {

        private bool PutCommentBeforeNextElement;
        private System.Text.StringBuilder ReadJahr;
        private int MonatTagCount;

        private string Jahr;
        private int Monat;
        private int Tag;

        public AnwesenheitMonatTypCommentWriter(System.IO.TextWriter w) : base(w) { }

        public AnwesenheitMonatTypCommentWriter(System.IO.Stream w, System.Text.Encoding Encoding) : base(w, Encoding) { }

        public AnwesenheitMonatTypCommentWriter(string filename, System.Text.Encoding Encoding) : base(filename, Encoding) { }

        public override void WriteStartElement(string prefix, string localName, string ns) {
            if (MonatTagCount > 0) {
                MonatTagCount++;
            }
            if (PutCommentBeforeNextElement) {
                Tag++;
                WriteComment($"Anwesenheit vom: {Tag:00}.{Monat:00}.{Jahr}");
                PutCommentBeforeNextElement = false;
            }
            base.WriteStartElement(prefix, localName, ns);
            if (typeof(ItemChoiceType).GetEnumNames().Contains(localName)) {
                Monat = AnwesenheitMonatTyp.monthlist.IndexOf(typeof(ItemChoiceType).GetEnumValues().OfType<ItemChoiceType>().Single(x => x.ToString() == localName)) + 1;
                MonatTagCount = 1;
                Tag = 0;
            } else if (Monat > 0 && localName == "tag") {
                PutCommentBeforeNextElement = true;
            } else if( localName == "jahr") {
                ReadJahr = new System.Text.StringBuilder();
            }
        }
        public override void WriteEndElement() {
            if (ReadJahr != null) {
                Jahr = ReadJahr.ToString().Trim (new char[] { ' ', '\n', '\r'});
                ReadJahr = null;
            }
            else if (MonatTagCount > 0) {
                MonatTagCount--;
                if (MonatTagCount == 0) {
                    PutCommentBeforeNextElement = false;
                }
            }
            base.WriteEndElement();
        }

        public override void WriteString(string text) {
            ReadJahr?.Append(text);
            base.WriteString (text);
        }
    }
}
