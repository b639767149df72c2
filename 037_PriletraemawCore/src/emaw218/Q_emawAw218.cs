#pragma warning disable
using System;
using System.IO;

namespace Priletra.emaw.Core.emaw218 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MassnahmereferenzTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TraegerreferenzTyp))]
    public class BAReferenzTyp {
        
        private string quelleField;
        
        private string arbeitsamtsnummerField;
        
        private string lfdnrField;

        public override string ToString()
        {
            return $"{arbeitsamtsnummer}/{lfdnr}/{quelle}";
        }
        public string quelle {
            get {
                return this.quelleField;
            }
            set {
                this.quelleField = value;
            }
        }
        
        public string arbeitsamtsnummer {
            get {
                return this.arbeitsamtsnummerField;
            }
            set {
                this.arbeitsamtsnummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DatumsbereichTyp {
        
        private DatumTyp vonField;
        
        private DatumTyp bisField;

        public DatumsbereichTyp()
        {
            
        }
        public DatumsbereichTyp(DatumsbereichTyp Bereich)
        {
            von = new DatumTyp(Bereich.von);
            bis = new DatumTyp(Bereich.bis);
        }
        public DatumsbereichTyp(DateTime From, DateTime To)
        {
            von = new DatumTyp(From);
            bis = new DatumTyp(To);
        }

        public DatumTyp von {
            get {
                return this.vonField;
            }
            set {
                this.vonField = value;
            }
        }
        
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DatumTyp {
        
        private string tagField;
        
        private string monatField;
        
        private string jahrField;

        public DatumTyp()
        {
            
        }

        public DatumTyp(DateTime Datum)
        {
            tag = Datum.Day.ToString();
            monat = Datum.Month.ToString();
            jahr = Datum.Year.ToString();
        }
        public DatumTyp(DatumTyp Datum)
        {
            tag = Datum.tag;
            monat = Datum.monat;
            jahr = Datum.jahr;
        }
        public override string ToString()
        {
            return ToDate().ToShortDateString();
        }
        public DateTime ToDate()
        {
            if (!Int32.TryParse(jahr, out int jahri)) return new DateTime();
            if (!Int32.TryParse(monat, out int monati)) return new DateTime();
            if (!Int32.TryParse(tag, out int tagi)) return new DateTime();
            
            if (jahri == 0 || monati == 0 || tagi == 0) return new DateTime();
            return new DateTime(jahri, monati, tagi);
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string monat {
            get {
                return this.monatField;
            }
            set {
                this.monatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
    }



    public class emawXML : EmawXmlBase
    {
        private MemoryStream _SchemaStream;
        public override (string EmawVersion, string QuittungVersion) Info { get => (Priletra.emaw.Core.emaw218.Info.EmawVersion.ToString(), Priletra.emaw.Core.emaw218.Info.QuittungVersion.ToString()); }
        public override MemoryStream SchemaStream { get => _SchemaStream ??= new MemoryStream(Priletra.emaw.Core.My.Resources.Resources.emaw_v2_18); }
        public override System.Xml.XmlDocument xmlEmawDocument
        {
            get
            {
                lock (_xmlEmawDocument_sync)
                {
                    if (_xmlEmawDocument == null | xmlEmawDocumentUsed >= 50)
                    {
                        _xmlEmawDocument = new System.Xml.XmlDocument();
                        _xmlEmawDocument.Schemas.Add(NameSpaceUri, System.Xml.XmlReader.Create(SchemaStream));
                        _xmlEmawDocument.PreserveWhitespace = false;
                        SchemaStream.Position = 0;
                        xmlEmawDocumentUsed = 0;
                    }
                    else
                    {
                        xmlEmawDocumentUsed += 1;
                    }

                    return _xmlEmawDocument;
                }
            }
        }

        public static new MemoryStream getXMLStreamFromEmaw<T>(T emaw)
        {
            return EmawXmlBase.getXMLStreamFromEmaw(emaw, GetAwWriter);
        }

        public static new T getEmawFromXMLStream<T>(Stream stream)
        {
            var serializer = Helper.GetXmlSerializer<T>();
            return (T)serializer.Deserialize(stream);
        }
        public void validateEmawStream(MemoryStream stream)
        {
            lock (_xmlEmawDocument_sync)
            {
                validateStream(xmlEmawDocument, stream);
            }
        }

        public static void validateEmawQuittungStream(MemoryStream stream)
        {
            lock (_xmlEmawQuittungDocument_sync)
            {
                validateStream(xmlEmawQuittungDocument, stream);
            }
        }

        public void validateEmawAnmeldungStream(MemoryStream stream)
        {
            lock (_xmlEmawDocument_sync)
            {
                validateStream(xmlEmawDocument, stream);
            }
        }

        public string GetXMLString(EmawTyp emaw)
        {
            return GetXMLString(emaw, GetAwWriter);
        }

        public string GetXMLString(emawquit100.EmawQuittungTyp emaw)
        {
            return GetXMLString(emaw, GetAwWriter);
        }
        public void SaveXMLFile(EmawTyp emaw, string Filename)
        {
            SaveXMLFile(emaw, Filename, GetAwWriter);
        }
        public void SaveXMLFile(emawquit100.EmawQuittungTyp emaw, string Filename)
        {
            SaveXMLFile(emaw, Filename, GetAwWriter);
        }

        static System.Xml.XmlTextWriter GetAwWriter(System.IO.Stream s)
        {
            return new AnwesenheitMonatTypCommentWriter(s, System.Text.Encoding.UTF8);
        }

        public void ValidateEmawTypXML(string emawXMLText)
        {
            lock (_xmlEmawDocument_sync)
            {
                var document = xmlEmawDocument;
                document.LoadXml(emawXMLText);
                document.Validate(ValidationEvent);
            }
        }
        
        public void ValidateEmawAnmeldungTypXML(string emawXMLText)
        {
            lock (_xmlEmawDocument_sync)
            {
                var document = xmlEmawDocument;
                document.LoadXml(emawXMLText);
                document.Validate(ValidationEvent);
            }
        }

        public void ValidateEmawQuittungTypXML(string emawXMLText)
        {
            lock (_xmlEmawQuittungDocument_sync)
            {
                var document = xmlEmawQuittungDocument;
                document.LoadXml(emawXMLText);
                document.Validate(ValidationEvent);
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BestaetigungAufstockungPlatzkapazitaetTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIAblehnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIZustimmungTyp))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class EreignismitBezugTyp : EreignisTyp {
        
        private string bezugsidField;
        
        private string bemerkungField;
        
        private NeinTyp erfordertreaktionField;
        
        private bool erfordertreaktionFieldSpecified;

        public EreignismitBezugTyp()
        {
            this.erfordertreaktion = NeinTyp.N;
            this.erfordertreaktionFieldSpecified = true;
        }
        public string bezugsid {
            get {
                return this.bezugsidField;
            }
            set {
                this.bezugsidField = value;
            }
        }
        
        public string bemerkung {
            get {
                return this.bemerkungField;
            }
            set {
                this.bemerkungField = value;
            }
        }
        
        public NeinTyp erfordertreaktion {
            get {
                return this.erfordertreaktionField;
            }
            set {
                this.erfordertreaktionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool erfordertreaktionSpecified {
            get {
                return this.erfordertreaktionFieldSpecified;
            }
            set {
                this.erfordertreaktionFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BestaetigungAufstockungPlatzkapazitaetTyp : EreignismitBezugTyp {
        
        private DatumsbereichTyp fuerzeitraumvonbisField;
        
        private string gesamtanzahlneuField;

        public override EreignisArtTyp Art => EreignisArtTyp.BestaetigungAufstockungPlatzkapazitaet;

        public DatumsbereichTyp fuerzeitraumvonbis {
            get {
                return this.fuerzeitraumvonbisField;
            }
            set {
                this.fuerzeitraumvonbisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string gesamtanzahlneu {
            get {
                return this.gesamtanzahlneuField;
            }
            set {
                this.gesamtanzahlneuField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PhaseIAblehnungTyp : EreignismitBezugTyp {
        
        private string begruendungField;

        public override EreignisArtTyp Art => EreignisArtTyp.PhaseIAblehnung;

        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PhaseIZustimmungTyp : EreignismitBezugTyp {
        
        private string begruendungField;

        public override EreignisArtTyp Art => EreignisArtTyp.PhaseIZustimmung;

        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AbrechnungAGHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuAnforderungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAnforderungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAnforderungMassnahmeberichtTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNichtantrittVonTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHZusageTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAnmeldungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAAenderungStundenFoerderdauerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAAblehnungMeldungBegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AblehnungAufstockungPlatzkapazitaetTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAAblehnungAenderungStundenanzahlTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FragebogenESFTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WechselAusbildungsformV2Typ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIVerlaengerungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VerlaengerungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BeurteilungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeststellungFoerderbedarfTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeststellungFoerderbedarfABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAMeldungBegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAMitteilungAenderungStundenanzahlTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsABegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAAufforderungBegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AblehnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungKontaktTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBeiTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungREHATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungAMPTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBVBTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBAETyp))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class EreignisMitReaktionTyp : EreignisTyp {
        
        private string bezugsidField;
        
        private string bemerkungField;
        
        private JaTyp erfordertreaktionField;

        public EreignisMitReaktionTyp()
        {
            this.erfordertreaktion = JaTyp.J;
        }

        public string bezugsid {
            get {
                return this.bezugsidField;
            }
            set {
                this.bezugsidField = value;
            }
        }
        
        public string bemerkung {
            get {
                return this.bemerkungField;
            }
            set {
                this.bemerkungField = value;
            }
        }
        
        public JaTyp erfordertreaktion {
            get {
                return this.erfordertreaktionField;
            }
            set {
                this.erfordertreaktionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AblehnungAufstockungPlatzkapazitaetTyp : EreignisMitReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;
        
        private DatumTyp vonField;
        
        private DatumTyp bisField;
        
        private string platzkapazitaetneuField;

        public override EreignisArtTyp Art => EreignisArtTyp.AblehnungAufstockungPlatzkapazitaet;

        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
        
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }
        
        public DatumTyp von {
            get {
                return this.vonField;
            }
            set {
                this.vonField = value;
            }
        }
        
        public DatumTyp bis {
            get {
                return this.bisField;
            }
            set {
                this.bisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string platzkapazitaetneu {
            get {
                return this.platzkapazitaetneuField;
            }
            set {
                this.platzkapazitaetneuField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AblehnungTyp : EreignisMitReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;

        public override EreignisArtTyp Art => EreignisArtTyp.Ablehnung;

        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
        
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AGHAnforderungMassnahmeberichtTyp : EreignisMitReaktionTyp {
        
        private AGHBerichtTyp berichttypField;
        
        private DatumTyp terminbisField;

        public override EreignisArtTyp Art => EreignisArtTyp.AGHAnforderungMassnahmebericht;

        public AGHBerichtTyp berichttyp {
            get {
                return this.berichttypField;
            }
            set {
                this.berichttypField = value;
            }
        }
        
        public DatumTyp terminbis {
            get {
                return this.terminbisField;
            }
            set {
                this.terminbisField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AGHAnmeldungTyp : EreignisMitReaktionTyp {
        
        private AnmeldedatenAGHTyp anmeldedatenField;

        public override EreignisArtTyp Art => EreignisArtTyp.AGHAnmeldung;

        public AnmeldedatenAGHTyp anmeldedaten {
            get {
                return this.anmeldedatenField;
            }
            set {
                this.anmeldedatenField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AGHNichtantrittVonTraegerTyp : EreignisMitReaktionTyp {
        public override EreignisArtTyp Art => EreignisArtTyp.AGHNichtantrittVonTraeger;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AGHZusageTraegerTyp : EreignisMitReaktionTyp {
        
        private DatumsbereichTyp foerderdauerField;
        
        private DatumsbereichTyp foerderdauerneuField;
        
        private VorkommaNachkommaTyp individuellewochenstundenField;
        
        private VorkommaNachkommaTyp individuellewochenstundenneuField;
        
        private KundeZeitverteilungTyp zeitverteilungField;
        
        private KundeZeitverteilungTyp zeitverteilungneuField;
        
        private bool zeitverteilungneuFieldSpecified;
        
        private ArbeitszeitFormTyp arbeitszeitformField;
        
        private bool arbeitszeitformFieldSpecified;
        
        private ArbeitszeitFormTyp arbeitszeitformneuField;
        
        private bool arbeitszeitformneuFieldSpecified;
        
        private ZeitbereichTyp regelmaessigearbeitszeitField;
        
        private ZeitbereichTyp regelmaessigearbeitszeitneuField;
        
        private WochentagTyp[] regelmaessigearbeitstageField;
        
        private WochentagTyp[] regelmaessigearbeitstageneuField;

        public override EreignisArtTyp Art => EreignisArtTyp.AGHZusageTraeger;

        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("foerderdauer-neu")]
        public DatumsbereichTyp foerderdauerneu {
            get {
                return this.foerderdauerneuField;
            }
            set {
                this.foerderdauerneuField = value;
            }
        }
        
        public VorkommaNachkommaTyp individuellewochenstunden {
            get {
                return this.individuellewochenstundenField;
            }
            set {
                this.individuellewochenstundenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("individuellewochenstunden-neu")]
        public VorkommaNachkommaTyp individuellewochenstundenneu {
            get {
                return this.individuellewochenstundenneuField;
            }
            set {
                this.individuellewochenstundenneuField = value;
            }
        }
        
        public KundeZeitverteilungTyp zeitverteilung {
            get {
                return this.zeitverteilungField;
            }
            set {
                this.zeitverteilungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("zeitverteilung-neu")]
        public KundeZeitverteilungTyp zeitverteilungneu {
            get {
                return this.zeitverteilungneuField;
            }
            set {
                this.zeitverteilungneuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zeitverteilungneuSpecified {
            get {
                return this.zeitverteilungneuFieldSpecified;
            }
            set {
                this.zeitverteilungneuFieldSpecified = value;
            }
        }
        
        public ArbeitszeitFormTyp arbeitszeitform {
            get {
                return this.arbeitszeitformField;
            }
            set {
                this.arbeitszeitformField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool arbeitszeitformSpecified {
            get {
                return this.arbeitszeitformFieldSpecified;
            }
            set {
                this.arbeitszeitformFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("arbeitszeitform-neu")]
        public ArbeitszeitFormTyp arbeitszeitformneu {
            get {
                return this.arbeitszeitformneuField;
            }
            set {
                this.arbeitszeitformneuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool arbeitszeitformneuSpecified {
            get {
                return this.arbeitszeitformneuFieldSpecified;
            }
            set {
                this.arbeitszeitformneuFieldSpecified = value;
            }
        }
        
        public ZeitbereichTyp regelmaessigearbeitszeit {
            get {
                return this.regelmaessigearbeitszeitField;
            }
            set {
                this.regelmaessigearbeitszeitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("regelmaessigearbeitszeit-neu")]
        public ZeitbereichTyp regelmaessigearbeitszeitneu {
            get {
                return this.regelmaessigearbeitszeitneuField;
            }
            set {
                this.regelmaessigearbeitszeitneuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("arbeitstag", IsNullable=false)]
        public WochentagTyp[] regelmaessigearbeitstage {
            get {
                return this.regelmaessigearbeitstageField;
            }
            set {
                this.regelmaessigearbeitstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute("regelmaessigearbeitstage-neu")]
        [System.Xml.Serialization.XmlArrayItemAttribute("arbeitstag", IsNullable=false)]
        public WochentagTyp[] regelmaessigearbeitstageneu {
            get {
                return this.regelmaessigearbeitstageneuField;
            }
            set {
                this.regelmaessigearbeitstageneuField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AnmeldungKontaktTyp : EreignisMitReaktionTyp {
        
        private KundeKontaktdatenTyp kundendatenField;
        
        private KontaktTyp ansprechpartnerbaField;

        public override EreignisArtTyp Art => EreignisArtTyp.AnmeldungKontakt;

        public KundeKontaktdatenTyp kundendaten {
            get {
                return this.kundendatenField;
            }
            set {
                this.kundendatenField = value;
            }
        }
        
        public KontaktTyp ansprechpartnerba {
            get {
                return this.ansprechpartnerbaField;
            }
            set {
                this.ansprechpartnerbaField = value;
            }
        }
    }
}
#pragma warning restore
