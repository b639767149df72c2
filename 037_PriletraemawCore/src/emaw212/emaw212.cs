namespace Priletra.emaw.Core.emaw212 {
    using System;
    using System.Linq;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnwesenheitMonatTyp : EreignisOhneReaktionTyp {
        
        private string jahrField;
        
        private object itemField;
        
        private ItemChoiceType itemElementNameField;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Monat { get {return monthlist.IndexOf(ItemElementName) + 1;} set { if (value < 1 || value > 12) throw new  System.ArgumentOutOfRangeException(); ItemElementName = monthlist[value-1];}}

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
        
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
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        internal static System.Collections.Generic.List<ItemChoiceType> monthlist = new[] {ItemChoiceType.januar, ItemChoiceType.februar, ItemChoiceType.maerz, ItemChoiceType.april, ItemChoiceType.mai, ItemChoiceType.juni, ItemChoiceType.juli, ItemChoiceType.august, ItemChoiceType.september, ItemChoiceType.oktober, ItemChoiceType.november, ItemChoiceType.dezember}.ToList();
    }

    public class AnwesenheitMonatTypCommentWriter : System.Xml.XmlTextWriter
    {
        bool PutCommentBeforeNextElement;
        System.Text.StringBuilder ReadJahr;
        int MonatTagCount;
        string Jahr;
        int Monat;
        int Tag;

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
            if (MonatTagCount > 0)
                MonatTagCount++;

            if (PutCommentBeforeNextElement)
            {
                Tag++;
                WriteComment($"Anwesenheit vom: {Tag:00}.{Monat:00}.{Jahr}");
                PutCommentBeforeNextElement = false;
            }
            base.WriteStartElement(prefix, localName, ns);
            
            if (typeof(ItemChoiceType).GetEnumNames().Contains(localName))
            {
                Monat = AnwesenheitMonatTyp.monthlist.IndexOf(Enum.GetValues(typeof(ItemChoiceType)).OfType<ItemChoiceType>().Single(x => (x.ToString() == localName))) + 1;
                MonatTagCount = 1;
                Tag = 0;
                return;
            }

            if (Monat > 0 && localName == "tag")
            {
                PutCommentBeforeNextElement = true;
                return;
            }

            if (localName == "jahr")
                ReadJahr = new System.Text.StringBuilder();
        }

        public override void WriteEndElement()
        {
            if (ReadJahr != null)
            {
                Jahr = ReadJahr.ToString().Trim(' ', '\n', '\r');
                ReadJahr = null;
            }
            else
            if (MonatTagCount > 0)
            {
                MonatTagCount--;
                if (MonatTagCount == 0)
                    PutCommentBeforeNextElement = false;
            }
            base.WriteEndElement();
        }

        public override void WriteString(string text)
        {
            if (ReadJahr != null)
                ReadJahr.Append(text);
            base.WriteString(text);
        }
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MassnahmereferenzTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TraegerreferenzTyp))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class BAReferenzTyp {
        
        private string quelleField;
        
        private string arbeitsamtsnummerField;
        
        private string lfdnrField;
        
        public override string ToString()
        {
            return $"{arbeitsamtsnummer}/{lfdnr}/{quelle}";
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string quelle {
            get {
                return this.quelleField;
            }
            set {
                this.quelleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string arbeitsamtsnummer {
            get {
                return this.arbeitsamtsnummerField;
            }
            set {
                this.arbeitsamtsnummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=2)]
        public string lfdnr {
            get {
                return this.lfdnrField;
            }
            set {
                this.lfdnrField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class DatumsbereichTyp {
        
        private DatumTyp vonField;
        
        private DatumTyp bisField;
        
        public DatumsbereichTyp()
        {
        }

        public DatumsbereichTyp(DatumsbereichTyp Bereich)
        {
            this.von = new DatumTyp(Bereich.von);
            this.bis = new DatumTyp(Bereich.bis);
        }

        public DatumsbereichTyp(DateTime From, DateTime To)
        {
            this.von = new DatumTyp(From);
            this.bis = new DatumTyp(To);
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp von {
            get {
                return this.vonField;
            }
            set {
                this.vonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp bis {
            get {
                return this.bisField;
            }
            set {
                this.bisField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class DatumTyp {
        
        private string tagField;
        
        private string monatField;
        
        private string jahrField;

        public DatumTyp()
        {
        }

        public DatumTyp(DateTime Datum)
        {
            this.tag = Datum.Day.ToString();
            this.monat = Datum.Month.ToString();
            this.jahr = Datum.Year.ToString();
        }
        
        public DatumTyp(DatumTyp Datum)
        {
            this.tag = Datum.tag;
            this.monat = Datum.monat;
            this.jahr = Datum.jahr;
        }
        
        public override string ToString()
        {
            return ToDate().ToShortDateString();
        }

        public DateTime ToDate()
        {
            int year;

            if (!int.TryParse(jahr, out year))
				return default(DateTime);

            int month;
            
            if (!int.TryParse(monat, out month))
				return default(DateTime);

			int day;
            
            if (!int.TryParse(tag, out day))
				return default(DateTime);

            if (year == 0 || month == 0 || day == 0)
				return default(DateTime);

            return new DateTime(year, month, day);
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string monat {
            get {
                return this.monatField;
            }
            set {
                this.monatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=2)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
    }
}
