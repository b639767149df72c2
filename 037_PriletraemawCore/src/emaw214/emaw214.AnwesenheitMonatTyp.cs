namespace Priletra.emaw.Core.emaw214 {
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AnwesenheitMonatTyp : EreignisOhneReaktionTyp {
        
        private string jahrField;
        
        private object itemField;
        
        private ItemChoiceType itemElementNameField;
        
        [System.Xml.Serialization.XmlIgnore()]
        public int Monat {
            get {
                return monthlist.IndexOf(ItemElementName) + 1;
            }
            set {
                if ((value < 1 || value > 12)) {
                    throw new System.ArgumentOutOfRangeException();
                }
                ItemElementName = monthlist[value - 1];
            }
        }

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AnwesenheitMonat;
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

        [System.Xml.Serialization.XmlIgnore()]
        internal static List<ItemChoiceType> monthlist = new ItemChoiceType[] { ItemChoiceType.januar, ItemChoiceType.februar, ItemChoiceType.maerz, ItemChoiceType.april, ItemChoiceType.mai, ItemChoiceType.juni, ItemChoiceType.juli, ItemChoiceType.august, ItemChoiceType.september, ItemChoiceType.oktober, ItemChoiceType.november, ItemChoiceType.dezember }.ToList();
    }

    /// <summary>
    /// Writes an XML comment with the date of each day inside the monthly attendance elements.
    /// This is only for writing
    /// </summary>
    public class AnwesenheitMonatTypCommentWriter: XmlTextWriter {
        public AnwesenheitMonatTypCommentWriter(System.IO.TextWriter w) : base(w) { }
        public AnwesenheitMonatTypCommentWriter(System.IO.Stream w, System.Text.Encoding Encoding) : base(w, Encoding) { }
        public AnwesenheitMonatTypCommentWriter(string filename, System.Text.Encoding Encoding) : base(filename, Encoding) { }

        bool PutCommentBeforeNextElement;
        System.Text.StringBuilder ReadJahr;
        int MonatTagCount;
        string Jahr;
        int Monat;
        int Tag;

        public override void WriteStartElement(string prefix, string localName, string ns) {
            if(this.MonatTagCount > 0) { this.MonatTagCount++; }

            if(this.PutCommentBeforeNextElement) { 
                this.Tag++;
                this.WriteComment($"Anwesenheit vom: {this.Tag:00}.{this.Monat:00}.{this.Jahr}");
                this.PutCommentBeforeNextElement = false;
            }
            base.WriteStartElement(prefix, localName, ns);

           
            if(typeof(ItemChoiceType).GetEnumNames().Contains(localName)) {
                this.Monat = AnwesenheitMonatTyp.monthlist.IndexOf(typeof(ItemChoiceType).GetEnumValues().OfType<ItemChoiceType>().Single(x => x.ToString() == localName)) + 1;
                this.MonatTagCount = 1;
                this.Tag = 0;
            } else if(this.Monat > 0 && localName == "tag") {
                this.PutCommentBeforeNextElement = true;
            } else if(localName == "jahr") {
                this.ReadJahr = new System.Text.StringBuilder();
            }
        }
        public override void WriteEndElement() {
            if(this.ReadJahr != null) {
                this.Jahr = this.ReadJahr.ToString().Trim(new[] { ' ', '\n', '\r' });
                this.ReadJahr = null;
            } else if(this.MonatTagCount > 0) {
                this.MonatTagCount--;
                if(this.MonatTagCount == 0) {
                    this.PutCommentBeforeNextElement = false;
                }
            }
            base.WriteEndElement();
        }
        public override void WriteString(string text) {
            this.ReadJahr?.Append(text);
            base.WriteString(text);
        }
    }
}
namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MassnahmereferenzTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TraegerreferenzTyp))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class BAReferenzTyp {
        
        private string quelleField;
        
        private string arbeitsamtsnummerField;
        
        private string lfdnrField;

        public override string ToString() {
            return $"{this.arbeitsamtsnummer}/{this.lfdnr}/{this.quelle}";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string quelle {
            get {
                return this.quelleField;
            }
            set {
                this.quelleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string arbeitsamtsnummer {
            get {
                return this.arbeitsamtsnummerField;
            }
            set {
                this.arbeitsamtsnummerField = value;
            }
        }
        
        /// <remarks/>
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
}
namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class DatumsbereichTyp {
        
        private DatumTyp vonField;
        
        private DatumTyp bisField;

        public DatumsbereichTyp() {}
        public DatumsbereichTyp(DatumsbereichTyp Bereich) {
            this.von = new DatumTyp(Bereich.von);
            this.bis = new DatumTyp(Bereich.bis);
        }
        public DatumsbereichTyp(System.DateTime From, System.DateTime To) { 
            this.von = new DatumTyp(From);
            this.bis = new DatumTyp(To);
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp von {
            get {
                return this.vonField;
            }
            set {
                this.vonField = value;
            }
        }
        
        /// <remarks/>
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
}
namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class DatumTyp {
        
        private string tagField;
        
        private string monatField;
        
        private string jahrField;

        public DatumTyp() {}
        public DatumTyp(System.DateTime Datum) { 
            this.tag = Datum.Day.ToString();
            this.monat = Datum.Month.ToString();
            this.jahr = Datum.Year.ToString();
        }
        public DatumTyp(DatumTyp Datum) {
            this.tag = Datum.tag;
            this.monat = Datum.monat;
            this.jahr = Datum.jahr;
        }
        public override string ToString() {
            return this.ToDate().ToShortDateString();
        }
        public System.DateTime ToDate() {
            if(int.TryParse(this.jahr, out int year) == false) {
                return new System.DateTime(0);
            }
            if(int.TryParse(this.monat, out int month) == false) {
                return new System.DateTime(0);
            }
            if(int.TryParse(this.tag, out int day) == false) {
                return new System.DateTime(0);
            }
            if ( year == 0 || month == 0 || day == 0) {
                return new System.DateTime(0);
            }
            return new System.DateTime(year, month, day);
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string monat {
            get {
                return this.monatField;
            }
            set {
                this.monatField = value;
            }
        }
        
        /// <remarks/>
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
namespace Priletra.emaw.Core.emaw214
{
    using System;
    using System.Text;
    using System.Linq;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.IO;
    using emawquit100;
    /// <summary>
    /// Dieses Objekt implementiert den Xml Zugriff zu eMaw
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class emawXML : EmawXmlBase {
        private MemoryStream _SchemaStream;

        public override (string EmawVersion, string QuittungVersion) Info => ("2.14", "1.00");

        public override MemoryStream SchemaStream => this._SchemaStream ?? (this._SchemaStream = new MemoryStream(Priletra.emaw.Core.My.Resources.Resources.emaw_v2_14));


        /// <summary>
        /// Liefert ein XML Dokument, das den eMAW-Schema Dokumenttype und Pragma überwacht.
        /// </summary>
        /// <returns>XmlDocument</returns>
        public override XmlDocument xmlEmawDocument {
            get {
                lock (_xmlEmawDocument_sync) {
                    if ((_xmlEmawDocument == null | xmlEmawDocumentUsed >= 50)) {
                        _xmlEmawDocument = new XmlDocument();
                        _xmlEmawDocument.Schemas.Add(NameSpaceUri, XmlReader.Create(SchemaStream));
                        _xmlEmawDocument.PreserveWhitespace = false;
                        SchemaStream.Position = 0;
                        xmlEmawDocumentUsed = 0;
                    } else {
                        xmlEmawDocumentUsed += 1;
                    }
                    return _xmlEmawDocument;
                }
            }
        }

        public static MemoryStream getXMLStreamFromEmaw<T>(T emaw) {
            return getXMLStreamFromEmaw<T>(emaw, GetAwWriter);
        }

        public static T getEmawFromXMLStream<T>(Stream stream) {
            XmlSerializer serializer = Helper.GetXmlSerializer<T>();
            return (T)serializer.Deserialize(stream);
        }
        public void validateEmawStream(MemoryStream stream) {
            lock(_xmlEmawDocument_sync) {
                validateStream(this.xmlEmawDocument, stream);
            }
        }

        public static void validateEmawQuittungStream(MemoryStream stream) {
            lock(_xmlEmawQuittungDocument_sync) {
                validateStream(xmlEmawQuittungDocument, stream);
            }
        }
        public void validateEmawAnmeldungStream(MemoryStream stream) {
            lock(_xmlEmawDocument_sync) {
                validateStream(this.xmlEmawDocument, stream);
            }
        }
        public string GetXMLString(EmawTyp emaw) {
            return GetXMLString(emaw, GetAwWriter);
        }
        public string GetXMLString(EmawQuittungTyp emaw) {
            return GetXMLString(emaw, GetAwWriter);
        }
        public void SaveXMLFile(EmawTyp emaw, string Filename) {
            SaveXMLFile(emaw, Filename, GetAwWriter);
        }
        public void SaveXMLFile(EmawQuittungTyp emaw, string Filename) {
            SaveXMLFile(emaw, Filename, GetAwWriter);
        }

        private static XmlTextWriter GetAwWriter(Stream stream) {
            return new AnwesenheitMonatTypCommentWriter(stream, Encoding.UTF8);
        }
        
        public void ValidateEmawTypXML(string emawXMLText) {
            lock(_xmlEmawDocument_sync) {
                XmlDocument document = this.xmlEmawDocument;
                document.LoadXml(emawXMLText);
                document.Validate(new ValidationEventHandler(ValidationEvent));
            }
        }
        public void ValidateEmawAnmeldungTypXML(string emawXMLText) {
            lock(_xmlEmawDocument_sync) {
                XmlDocument document = this.xmlEmawDocument;
                document.LoadXml(emawXMLText);
                document.Validate(new ValidationEventHandler(ValidationEvent));
            }
        }
        public void ValidateEmawQuittungTypXML(string emawXMLText) {
            lock(_xmlEmawQuittungDocument_sync) {
                XmlDocument document = emawXML.xmlEmawQuittungDocument;
                document.LoadXml(emawXMLText);
                document.Validate(new ValidationEventHandler(ValidationEvent));
            }
        }
    }
}
