namespace Priletra.emaw.Core.emaw212 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHTeilnehmerAbrechnungBeanstandungTyp : TnAbrechnungBasisTyp {
        
        private BeanstandungDatumTyp eintrittField;
        
        private BeanstandungDatumTyp austrittField;
        
        private BeanstandungVorkommaNachkommaTyp tnstundenmonatlichField;
        
        private AGHBeanstandungTeilnahmeTageTyp tntField;
        
        private BeanstandungTageTyp teilnehmerplatz_anerkanntField;
        
        private BeanstandungVorkommaNachkommaTyp fahrkostenmonatlichField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BeanstandungDatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BeanstandungDatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BeanstandungVorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AGHBeanstandungTeilnahmeTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public BeanstandungTageTyp teilnehmerplatz_anerkannt {
            get {
                return this.teilnehmerplatz_anerkanntField;
            }
            set {
                this.teilnehmerplatz_anerkanntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public BeanstandungVorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHTeilnehmerAbrechnungTyp : TnAbrechnungBasisTyp {
        
        private DatumTyp eintrittField;
        
        private DatumTyp austrittField;
        
        private VorkommaNachkommaTyp tnstundenmonatlichField;
        
        private AGHTeilnehmerTageTyp tntField;
        
        private string teilnehmerplatz_anerkanntField;
        
        private VorkommaNachkommaTyp fahrkostenmonatlichField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public VorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AGHTeilnehmerTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=4)]
        public string teilnehmerplatz_anerkannt {
            get {
                return this.teilnehmerplatz_anerkanntField;
            }
            set {
                this.teilnehmerplatz_anerkanntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public VorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class TnAbrechnungKorrekturTyp : TnAbrechnungBasisTyp {
        
        private KorrekturDatumTyp eintrittField;
        
        private KorrekturDatumTyp austrittField;
        
        private KorrekturVorkommaNachkommaTyp tnstundenmonatlichField;
        
        private KorrekturTeilnahmeTageTyp tntField;
        
        private KorrekturVorkommaNachkommaTyp fahrkostenmonatlichField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KorrekturDatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KorrekturDatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KorrekturVorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KorrekturTeilnahmeTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KorrekturVorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class TnAbrechnungBeanstandungTyp : TnAbrechnungBasisTyp {
        
        private BeanstandungDatumTyp eintrittField;
        
        private BeanstandungDatumTyp austrittField;
        
        private BeanstandungVorkommaNachkommaTyp tnstundenmonatlichField;
        
        private BeanstandungTeilnahmeTageTyp tntField;
        
        private BeanstandungVorkommaNachkommaTyp fahrkostenmonatlichField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BeanstandungDatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BeanstandungDatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BeanstandungVorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public BeanstandungTeilnahmeTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public BeanstandungVorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class TnAbrechnungTyp : TnAbrechnungBasisTyp {
        
        private DatumTyp eintrittField;
        
        private DatumTyp austrittField;
        
        private VorkommaNachkommaTyp tnstundenmonatlichField;
        
        private TnTageTyp tntField;
        
        private VorkommaNachkommaTyp fahrkostenmonatlichField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public VorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public TnTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHTeilnehmerAnforderungAbrechnungTyp : TnAbrechnungBasisTyp {
        
        private DatumTyp eintrittField;
        
        private DatumTyp austrittField;
        
        private VorkommaNachkommaTyp tnstundenwoechentlichField;
        
        private string kalendertageField;
        
        private VorkommaNachkommaTyp maeprostundeField;
        
        private VorkommaNachkommaTyp fahrkostenindividuellField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public VorkommaNachkommaTyp tnstundenwoechentlich {
            get {
                return this.tnstundenwoechentlichField;
            }
            set {
                this.tnstundenwoechentlichField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
        public string kalendertage {
            get {
                return this.kalendertageField;
            }
            set {
                this.kalendertageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VorkommaNachkommaTyp maeprostunde {
            get {
                return this.maeprostundeField;
            }
            set {
                this.maeprostundeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public VorkommaNachkommaTyp fahrkostenindividuell {
            get {
                return this.fahrkostenindividuellField;
            }
            set {
                this.fahrkostenindividuellField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class TnAnforderungAbrechnungTyp : TnAbrechnungBasisTyp {
        
        private DatumTyp eintrittField;
        
        private DatumTyp austrittField;
        
        private VorkommaNachkommaTyp tnstundenwoechentlichField;
        
        private string tntageField;
        
        private VorkommaNachkommaTyp maeprostundeField;
        
        private VorkommaNachkommaTyp fahrkostenindividuellField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public VorkommaNachkommaTyp tnstundenwoechentlich {
            get {
                return this.tnstundenwoechentlichField;
            }
            set {
                this.tnstundenwoechentlichField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
        public string tntage {
            get {
                return this.tntageField;
            }
            set {
                this.tntageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VorkommaNachkommaTyp maeprostunde {
            get {
                return this.maeprostundeField;
            }
            set {
                this.maeprostundeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public VorkommaNachkommaTyp fahrkostenindividuell {
            get {
                return this.fahrkostenindividuellField;
            }
            set {
                this.fahrkostenindividuellField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class UhrzeitTyp {
        
        private string stundeField;
        
        private string minuteField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string stunde {
            get {
                return this.stundeField;
            }
            set {
                this.stundeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string minute {
            get {
                return this.minuteField;
            }
            set {
                this.minuteField = value;
            }
        }

        public UhrzeitTyp() {
        }
        public UhrzeitTyp(UhrzeitTyp Zeit) {
            this.stunde = Zeit.stunde;
            this.minute = Zeit.minute;
        }

        public UhrzeitTyp(System.DateTime Zeit) {
            this.stunde = Zeit.ToString("HH");
            this.minute = Zeit.ToString("mm");
        }
        public override string ToString() {
            return stunde+":"+int.Parse(minute).ToString("00")+" Uhr";
        }
        public System.DateTime ToDate() {
            return new System.DateTime(2000, 1, 1, int.Parse(stunde), int.Parse(minute), 0);
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class ZeitbereichTyp {
        
        private UhrzeitTyp zeitvonField;
        
        private UhrzeitTyp zeitbisField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public UhrzeitTyp zeitvon {
            get {
                return this.zeitvonField;
            }
            set {
                this.zeitvonField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public UhrzeitTyp zeitbis {
            get {
                return this.zeitbisField;
            }
            set {
                this.zeitbisField = value;
            }
        }

        public ZeitbereichTyp() {
        }
        public ZeitbereichTyp(ZeitbereichTyp Bereich) {
            this.zeitvon = new UhrzeitTyp(Bereich.zeitvon);
            this.zeitbis = new UhrzeitTyp(Bereich.zeitbis);
        }
        public ZeitbereichTyp(System.DateTime From, System.DateTime To) {
            this.zeitvon = new UhrzeitTyp(From);
            this.zeitbis = new UhrzeitTyp(To);
        }
        public override string ToString() {
            return this.zeitvon.ToDate().ToShortTimeString()+"-"+ this.zeitbis.ToDate().ToShortTimeString() + " Uhr";
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class DurchfuehrendeStelleTyp {
        
        private ArtDurchfuehrendeStelleTyp ausgeuebtbeiField;
        
        private string bezeichnungField;
        
        private AdresseTyp adresseField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ArtDurchfuehrendeStelleTyp ausgeuebtbei {
            get {
                return this.ausgeuebtbeiField;
            }
            set {
                this.ausgeuebtbeiField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AdresseTyp adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class EinsatzTyp {
        
        private BerufsbezeichnungTyp berufsbezeichnungField;
        
        private DatumsbereichTyp dkzzeitraumField;
        
        private DurchfuehrendeStelleTyp einsatzstelleField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BerufsbezeichnungTyp berufsbezeichnung {
            get {
                return this.berufsbezeichnungField;
            }
            set {
                this.berufsbezeichnungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumsbereichTyp dkzzeitraum {
            get {
                return this.dkzzeitraumField;
            }
            set {
                this.dkzzeitraumField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public DurchfuehrendeStelleTyp einsatzstelle {
            get {
                return this.einsatzstelleField;
            }
            set {
                this.einsatzstelleField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class BerufsbezeichnungTyp {
        
        private string dkzField;
        
        private string berufField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string dkz {
            get {
                return this.dkzField;
            }
            set {
                this.dkzField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beruf {
            get {
                return this.berufField;
            }
            set {
                this.berufField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KundendatenAGHTyp {
        
        private GeburtsDatumTyp geburtsdatumField;
        
        private AdresseTyp adresseField;
        
        private BetreuerdatenTyp betreuerdatenField;
        
        private EinsatzTyp teilnahmeField;
        
        private VorkommaNachkommaTyp individuellewochenstundenField;
        
        private KundeZeitverteilungTyp zeitverteilungField;
        
        private ArbeitszeitFormTyp arbeitszeitformField;
        
        private bool arbeitszeitformFieldSpecified;
        
        private ZeitbereichTyp regelmaessigearbeitszeitField;
        
        private WochentagTyp[] regelmaessigearbeitstageField;
        
        private VorkommaNachkommaTyp individuellemaeField;
        
        private VorkommaNachkommaTyp individuellefahrkostenField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GeburtsDatumTyp geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AdresseTyp adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BetreuerdatenTyp betreuerdaten {
            get {
                return this.betreuerdatenField;
            }
            set {
                this.betreuerdatenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public EinsatzTyp teilnahme {
            get {
                return this.teilnahmeField;
            }
            set {
                this.teilnahmeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VorkommaNachkommaTyp individuellewochenstunden {
            get {
                return this.individuellewochenstundenField;
            }
            set {
                this.individuellewochenstundenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public KundeZeitverteilungTyp zeitverteilung {
            get {
                return this.zeitverteilungField;
            }
            set {
                this.zeitverteilungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public ArbeitszeitFormTyp arbeitszeitform {
            get {
                return this.arbeitszeitformField;
            }
            set {
                this.arbeitszeitformField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool arbeitszeitformSpecified {
            get {
                return this.arbeitszeitformFieldSpecified;
            }
            set {
                this.arbeitszeitformFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public ZeitbereichTyp regelmaessigearbeitszeit {
            get {
                return this.regelmaessigearbeitszeitField;
            }
            set {
                this.regelmaessigearbeitszeitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=8)]
        [System.Xml.Serialization.XmlArrayItemAttribute("arbeitstag", IsNullable=false)]
        public WochentagTyp[] regelmaessigearbeitstage {
            get {
                return this.regelmaessigearbeitstageField;
            }
            set {
                this.regelmaessigearbeitstageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public VorkommaNachkommaTyp individuellemae {
            get {
                return this.individuellemaeField;
            }
            set {
                this.individuellemaeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public VorkommaNachkommaTyp individuellefahrkosten {
            get {
                return this.individuellefahrkostenField;
            }
            set {
                this.individuellefahrkostenField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnmeldedatenAGHTyp {
        
        private DatumsbereichTyp foerderdauerField;
        
        private KundendatenAGHTyp kundendatenField;
        
        private AGHKontaktTyp kontaktagtraegerteamField;
        
        private AGHKontaktTyp kontaktbetreuerteamField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KundendatenAGHTyp kundendaten {
            get {
                return this.kundendatenField;
            }
            set {
                this.kundendatenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AGHKontaktTyp kontaktagtraegerteam {
            get {
                return this.kontaktagtraegerteamField;
            }
            set {
                this.kontaktagtraegerteamField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AGHKontaktTyp kontaktbetreuerteam {
            get {
                return this.kontaktbetreuerteamField;
            }
            set {
                this.kontaktbetreuerteamField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class BegleitungsstundenMonatTyp {
        
        private string monatField;
        
        private string jahrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string monat {
            get {
                return this.monatField;
            }
            set {
                this.monatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class VorkommaNachkomma025SchritteTyp {
        
        private string vorkommaField;
        
        private string nachkommaField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string vorkomma {
            get {
                return this.vorkommaField;
            }
            set {
                this.vorkommaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string nachkomma {
            get {
                return this.nachkommaField;
            }
            set {
                this.nachkommaField = value;
            }
        }

        public VorkommaNachkomma025SchritteTyp() {
        }
        public VorkommaNachkomma025SchritteTyp(VorkommaNachkomma025SchritteTyp Value) {
            this.vorkomma = Value.vorkomma;
            this.nachkomma = Value.nachkomma;
        }
        public VorkommaNachkomma025SchritteTyp(decimal Value) {
            Value = System.Math.Round(Value, 2);

            this.vorkomma = System.Math.Max(0, System.Math.Floor(Value)).ToString();
            this.nachkomma= System.Math.Max(0,System.Math.Floor((Value*100)%100)).ToString("00");

        }
        public VorkommaNachkomma025SchritteTyp(double Value) {
            Value = System.Math.Round(Value, 2);

            this.vorkomma = System.Math.Max(0, System.Math.Floor(Value)).ToString();
            this.nachkomma = System.Math.Max(0, System.Math.Round((Value * 100) % 100)).ToString("00");

        }
        public override string ToString() {
            return vorkomma + "," + (nachkomma.Length==0?"00":nachkomma.Length==1?"0"+nachkomma:nachkomma);
        }
        public decimal ToDecimal() {
            return decimal.Parse(this.ToString().Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
