namespace Priletra.emaw.Core.emaw215
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class BeanstandungTeilnahmeTageTyp
    {

        private BeanstandungTageTyp teilnahmetageField;

        private BeanstandungTageTyp anwesenheitstageField;

        private BeanstandungTageTyp urlaubstageField;

        private BeanstandungTageTyp anerkannteteilnahmetageField;

        private BeanstandungTageTyp qualifizierungstageField;

        private BeanstandungTageTyp praktikumstageField;

        private BeanstandungTageTyp fehltageentschuldigtField;

        private BeanstandungTageTyp fehltageunentschuldigtField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public BeanstandungTageTyp teilnahmetage
        {
            get
            {
                return this.teilnahmetageField;
            }
            set
            {
                this.teilnahmetageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public BeanstandungTageTyp anwesenheitstage
        {
            get
            {
                return this.anwesenheitstageField;
            }
            set
            {
                this.anwesenheitstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public BeanstandungTageTyp urlaubstage
        {
            get
            {
                return this.urlaubstageField;
            }
            set
            {
                this.urlaubstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public BeanstandungTageTyp anerkannteteilnahmetage
        {
            get
            {
                return this.anerkannteteilnahmetageField;
            }
            set
            {
                this.anerkannteteilnahmetageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public BeanstandungTageTyp qualifizierungstage
        {
            get
            {
                return this.qualifizierungstageField;
            }
            set
            {
                this.qualifizierungstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public BeanstandungTageTyp praktikumstage
        {
            get
            {
                return this.praktikumstageField;
            }
            set
            {
                this.praktikumstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public BeanstandungTageTyp fehltageentschuldigt
        {
            get
            {
                return this.fehltageentschuldigtField;
            }
            set
            {
                this.fehltageentschuldigtField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public BeanstandungTageTyp fehltageunentschuldigt
        {
            get
            {
                return this.fehltageunentschuldigtField;
            }
            set
            {
                this.fehltageunentschuldigtField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class BeanstandungVorkommaNachkommaTyp
    {

        private VorkommaNachkommaTyp abrechnungField;

        private string beanstandungField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public VorkommaNachkommaTyp abrechnung
        {
            get
            {
                return this.abrechnungField;
            }
            set
            {
                this.abrechnungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string beanstandung
        {
            get
            {
                return this.beanstandungField;
            }
            set
            {
                this.beanstandungField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class BeanstandungDatumTyp
    {

        private DatumTyp abrechnungField;

        private string beanstandungField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public DatumTyp abrechnung
        {
            get
            {
                return this.abrechnungField;
            }
            set
            {
                this.abrechnungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string beanstandung
        {
            get
            {
                return this.beanstandungField;
            }
            set
            {
                this.beanstandungField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class TnTageTyp
    {

        private string teilnahmetageField;

        private string anwesenheitstageField;

        private string urlaubstageField;

        private string anerkannteteilnahmetageField;

        private string qualifizierungstageField;

        private string praktikumstageField;

        private string fehltageentschuldigtField;

        private string fehltageunentschuldigtField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 0)]
        public string teilnahmetage
        {
            get
            {
                return this.teilnahmetageField;
            }
            set
            {
                this.teilnahmetageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 1)]
        public string anwesenheitstage
        {
            get
            {
                return this.anwesenheitstageField;
            }
            set
            {
                this.anwesenheitstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 2)]
        public string urlaubstage
        {
            get
            {
                return this.urlaubstageField;
            }
            set
            {
                this.urlaubstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 3)]
        public string anerkannteteilnahmetage
        {
            get
            {
                return this.anerkannteteilnahmetageField;
            }
            set
            {
                this.anerkannteteilnahmetageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 4)]
        public string qualifizierungstage
        {
            get
            {
                return this.qualifizierungstageField;
            }
            set
            {
                this.qualifizierungstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 5)]
        public string praktikumstage
        {
            get
            {
                return this.praktikumstageField;
            }
            set
            {
                this.praktikumstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 6)]
        public string fehltageentschuldigt
        {
            get
            {
                return this.fehltageentschuldigtField;
            }
            set
            {
                this.fehltageentschuldigtField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 7)]
        public string fehltageunentschuldigt
        {
            get
            {
                return this.fehltageunentschuldigtField;
            }
            set
            {
                this.fehltageunentschuldigtField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHTeilnehmerAbrechnungKorrekturTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHTeilnehmerAbrechnungBeanstandungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHTeilnehmerAbrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TnAbrechnungKorrekturTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TnAbrechnungBeanstandungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TnAbrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHTeilnehmerAnforderungAbrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TnAnforderungAbrechnungTyp))]
    public class TnAbrechnungBasisTyp
    {

        private string lfdnrField;

        private AGHProgrammTyp programmField;

        private string kundennummerField;

        private string cosachidField;

        private string nameField;

        private string vornameField;

        private GeburtsDatumTyp geburtsdatumField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 0)]
        public string lfdnr
        {
            get
            {
                return this.lfdnrField;
            }
            set
            {
                this.lfdnrField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public AGHProgrammTyp programm
        {
            get
            {
                return this.programmField;
            }
            set
            {
                this.programmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string kundennummer
        {
            get
            {
                return this.kundennummerField;
            }
            set
            {
                this.kundennummerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string cosachid
        {
            get
            {
                return this.cosachidField;
            }
            set
            {
                this.cosachidField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public string vorname
        {
            get
            {
                return this.vornameField;
            }
            set
            {
                this.vornameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public GeburtsDatumTyp geburtsdatum
        {
            get
            {
                return this.geburtsdatumField;
            }
            set
            {
                this.geburtsdatumField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AGHTeilnehmerAbrechnungKorrekturTyp : TnAbrechnungBasisTyp
    {

        private KorrekturDatumTyp eintrittField;

        private KorrekturDatumTyp austrittField;

        private KorrekturVorkommaNachkommaTyp tnstundenmonatlichField;

        private AGHKorrekturTeilnahmeTageTyp tntField;

        private KorrekturTageTyp teilnehmerplatz_anerkanntField;

        private KorrekturVorkommaNachkommaTyp fahrkostenmonatlichField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public KorrekturDatumTyp eintritt
        {
            get
            {
                return this.eintrittField;
            }
            set
            {
                this.eintrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public KorrekturDatumTyp austritt
        {
            get
            {
                return this.austrittField;
            }
            set
            {
                this.austrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public KorrekturVorkommaNachkommaTyp tnstundenmonatlich
        {
            get
            {
                return this.tnstundenmonatlichField;
            }
            set
            {
                this.tnstundenmonatlichField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public AGHKorrekturTeilnahmeTageTyp tnt
        {
            get
            {
                return this.tntField;
            }
            set
            {
                this.tntField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public KorrekturTageTyp teilnehmerplatz_anerkannt
        {
            get
            {
                return this.teilnehmerplatz_anerkanntField;
            }
            set
            {
                this.teilnehmerplatz_anerkanntField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public KorrekturVorkommaNachkommaTyp fahrkostenmonatlich
        {
            get
            {
                return this.fahrkostenmonatlichField;
            }
            set
            {
                this.fahrkostenmonatlichField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AGHTeilnehmerAbrechnungBeanstandungTyp : TnAbrechnungBasisTyp
    {

        private BeanstandungDatumTyp eintrittField;

        private BeanstandungDatumTyp austrittField;

        private BeanstandungVorkommaNachkommaTyp tnstundenmonatlichField;

        private AGHBeanstandungTeilnahmeTageTyp tntField;

        private BeanstandungTageTyp teilnehmerplatz_anerkanntField;

        private BeanstandungVorkommaNachkommaTyp fahrkostenmonatlichField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public BeanstandungDatumTyp eintritt
        {
            get
            {
                return this.eintrittField;
            }
            set
            {
                this.eintrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public BeanstandungDatumTyp austritt
        {
            get
            {
                return this.austrittField;
            }
            set
            {
                this.austrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public BeanstandungVorkommaNachkommaTyp tnstundenmonatlich
        {
            get
            {
                return this.tnstundenmonatlichField;
            }
            set
            {
                this.tnstundenmonatlichField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public AGHBeanstandungTeilnahmeTageTyp tnt
        {
            get
            {
                return this.tntField;
            }
            set
            {
                this.tntField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public BeanstandungTageTyp teilnehmerplatz_anerkannt
        {
            get
            {
                return this.teilnehmerplatz_anerkanntField;
            }
            set
            {
                this.teilnehmerplatz_anerkanntField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public BeanstandungVorkommaNachkommaTyp fahrkostenmonatlich
        {
            get
            {
                return this.fahrkostenmonatlichField;
            }
            set
            {
                this.fahrkostenmonatlichField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AGHTeilnehmerAbrechnungTyp : TnAbrechnungBasisTyp
    {

        private DatumTyp eintrittField;

        private DatumTyp austrittField;

        private VorkommaNachkommaTyp tnstundenmonatlichField;

        private AGHTeilnehmerTageTyp tntField;

        private string teilnehmerplatz_anerkanntField;

        private VorkommaNachkommaTyp fahrkostenmonatlichField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public DatumTyp eintritt
        {
            get
            {
                return this.eintrittField;
            }
            set
            {
                this.eintrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public DatumTyp austritt
        {
            get
            {
                return this.austrittField;
            }
            set
            {
                this.austrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public VorkommaNachkommaTyp tnstundenmonatlich
        {
            get
            {
                return this.tnstundenmonatlichField;
            }
            set
            {
                this.tnstundenmonatlichField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public AGHTeilnehmerTageTyp tnt
        {
            get
            {
                return this.tntField;
            }
            set
            {
                this.tntField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 4)]
        public string teilnehmerplatz_anerkannt
        {
            get
            {
                return this.teilnehmerplatz_anerkanntField;
            }
            set
            {
                this.teilnehmerplatz_anerkanntField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public VorkommaNachkommaTyp fahrkostenmonatlich
        {
            get
            {
                return this.fahrkostenmonatlichField;
            }
            set
            {
                this.fahrkostenmonatlichField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class TnAbrechnungKorrekturTyp : TnAbrechnungBasisTyp
    {

        private KorrekturDatumTyp eintrittField;

        private KorrekturDatumTyp austrittField;

        private KorrekturVorkommaNachkommaTyp tnstundenmonatlichField;

        private KorrekturTeilnahmeTageTyp tntField;

        private KorrekturVorkommaNachkommaTyp fahrkostenmonatlichField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public KorrekturDatumTyp eintritt
        {
            get
            {
                return this.eintrittField;
            }
            set
            {
                this.eintrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public KorrekturDatumTyp austritt
        {
            get
            {
                return this.austrittField;
            }
            set
            {
                this.austrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public KorrekturVorkommaNachkommaTyp tnstundenmonatlich
        {
            get
            {
                return this.tnstundenmonatlichField;
            }
            set
            {
                this.tnstundenmonatlichField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public KorrekturTeilnahmeTageTyp tnt
        {
            get
            {
                return this.tntField;
            }
            set
            {
                this.tntField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public KorrekturVorkommaNachkommaTyp fahrkostenmonatlich
        {
            get
            {
                return this.fahrkostenmonatlichField;
            }
            set
            {
                this.fahrkostenmonatlichField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class TnAbrechnungBeanstandungTyp : TnAbrechnungBasisTyp
    {

        private BeanstandungDatumTyp eintrittField;

        private BeanstandungDatumTyp austrittField;

        private BeanstandungVorkommaNachkommaTyp tnstundenmonatlichField;

        private BeanstandungTeilnahmeTageTyp tntField;

        private BeanstandungVorkommaNachkommaTyp fahrkostenmonatlichField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public BeanstandungDatumTyp eintritt
        {
            get
            {
                return this.eintrittField;
            }
            set
            {
                this.eintrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public BeanstandungDatumTyp austritt
        {
            get
            {
                return this.austrittField;
            }
            set
            {
                this.austrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public BeanstandungVorkommaNachkommaTyp tnstundenmonatlich
        {
            get
            {
                return this.tnstundenmonatlichField;
            }
            set
            {
                this.tnstundenmonatlichField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public BeanstandungTeilnahmeTageTyp tnt
        {
            get
            {
                return this.tntField;
            }
            set
            {
                this.tntField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public BeanstandungVorkommaNachkommaTyp fahrkostenmonatlich
        {
            get
            {
                return this.fahrkostenmonatlichField;
            }
            set
            {
                this.fahrkostenmonatlichField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class TnAbrechnungTyp : TnAbrechnungBasisTyp
    {

        private DatumTyp eintrittField;

        private DatumTyp austrittField;

        private VorkommaNachkommaTyp tnstundenmonatlichField;

        private TnTageTyp tntField;

        private VorkommaNachkommaTyp fahrkostenmonatlichField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public DatumTyp eintritt
        {
            get
            {
                return this.eintrittField;
            }
            set
            {
                this.eintrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public DatumTyp austritt
        {
            get
            {
                return this.austrittField;
            }
            set
            {
                this.austrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public VorkommaNachkommaTyp tnstundenmonatlich
        {
            get
            {
                return this.tnstundenmonatlichField;
            }
            set
            {
                this.tnstundenmonatlichField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public TnTageTyp tnt
        {
            get
            {
                return this.tntField;
            }
            set
            {
                this.tntField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public VorkommaNachkommaTyp fahrkostenmonatlich
        {
            get
            {
                return this.fahrkostenmonatlichField;
            }
            set
            {
                this.fahrkostenmonatlichField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AGHTeilnehmerAnforderungAbrechnungTyp : TnAbrechnungBasisTyp
    {

        private DatumTyp eintrittField;

        private DatumTyp austrittField;

        private VorkommaNachkommaTyp tnstundenwoechentlichField;

        private string kalendertageField;

        private VorkommaNachkommaTyp maeprostundeField;

        private VorkommaNachkommaTyp fahrkostenindividuellField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public DatumTyp eintritt
        {
            get
            {
                return this.eintrittField;
            }
            set
            {
                this.eintrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public DatumTyp austritt
        {
            get
            {
                return this.austrittField;
            }
            set
            {
                this.austrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public VorkommaNachkommaTyp tnstundenwoechentlich
        {
            get
            {
                return this.tnstundenwoechentlichField;
            }
            set
            {
                this.tnstundenwoechentlichField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 3)]
        public string kalendertage
        {
            get
            {
                return this.kalendertageField;
            }
            set
            {
                this.kalendertageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public VorkommaNachkommaTyp maeprostunde
        {
            get
            {
                return this.maeprostundeField;
            }
            set
            {
                this.maeprostundeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public VorkommaNachkommaTyp fahrkostenindividuell
        {
            get
            {
                return this.fahrkostenindividuellField;
            }
            set
            {
                this.fahrkostenindividuellField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class TnAnforderungAbrechnungTyp : TnAbrechnungBasisTyp
    {

        private DatumTyp eintrittField;

        private DatumTyp austrittField;

        private VorkommaNachkommaTyp tnstundenwoechentlichField;

        private string tntageField;

        private VorkommaNachkommaTyp maeprostundeField;

        private VorkommaNachkommaTyp fahrkostenindividuellField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public DatumTyp eintritt
        {
            get
            {
                return this.eintrittField;
            }
            set
            {
                this.eintrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public DatumTyp austritt
        {
            get
            {
                return this.austrittField;
            }
            set
            {
                this.austrittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public VorkommaNachkommaTyp tnstundenwoechentlich
        {
            get
            {
                return this.tnstundenwoechentlichField;
            }
            set
            {
                this.tnstundenwoechentlichField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 3)]
        public string tntage
        {
            get
            {
                return this.tntageField;
            }
            set
            {
                this.tntageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public VorkommaNachkommaTyp maeprostunde
        {
            get
            {
                return this.maeprostundeField;
            }
            set
            {
                this.maeprostundeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public VorkommaNachkommaTyp fahrkostenindividuell
        {
            get
            {
                return this.fahrkostenindividuellField;
            }
            set
            {
                this.fahrkostenindividuellField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class UhrzeitTyp
    {

        private string stundeField;

        private string minuteField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string stunde
        {
            get
            {
                return this.stundeField;
            }
            set
            {
                this.stundeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string minute
        {
            get
            {
                return this.minuteField;
            }
            set
            {
                this.minuteField = value;
            }
        }

        public UhrzeitTyp()
        {
        }

        public UhrzeitTyp(UhrzeitTyp Zeit)
        {
            this.stunde = Zeit.stunde;
            this.minute = Zeit.minute;
        }

        public UhrzeitTyp(System.DateTime Zeit)
        {
            this.stunde = Zeit.ToString("HH");
            this.minute = Zeit.ToString("mm");
        }

        public override string ToString()
        {
            return (this.stunde + (":" + (int.Parse(this.minute).ToString("00") + " Uhr")));
        }

        public System.DateTime ToDate()
        {
            System.DateTime Zeit = new System.DateTime(2000, 1, 1,
                    int.Parse(this.stunde), int.Parse(this.minute), 0);
            return Zeit;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class ZeitbereichTyp
    {

        private UhrzeitTyp zeitvonField;

        private UhrzeitTyp zeitbisField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public UhrzeitTyp zeitvon
        {
            get
            {
                return this.zeitvonField;
            }
            set
            {
                this.zeitvonField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public UhrzeitTyp zeitbis
        {
            get
            {
                return this.zeitbisField;
            }
            set
            {
                this.zeitbisField = value;
            }
        }

        public ZeitbereichTyp()
        {
        }

        public ZeitbereichTyp(ZeitbereichTyp Bereich)
        {
            this.zeitvon = new UhrzeitTyp(Bereich.zeitvon);
            this.zeitbis = new UhrzeitTyp(Bereich.zeitbis);
        }

        public ZeitbereichTyp(System.DateTime From, System.DateTime To)
        {
            this.zeitvon = new UhrzeitTyp(From);
            this.zeitbis = new UhrzeitTyp(To);
        }

        public override string ToString()
        {
            return this.zeitvon.ToDate().ToShortTimeString() + "-" + this.zeitbis.ToDate().ToShortTimeString() + " Uhr";
        }

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class DurchfuehrendeStelleTyp
    {

        private ArtDurchfuehrendeStelleTyp ausgeuebtbeiField;

        private string bezeichnungField;

        private AdresseTyp adresseField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public ArtDurchfuehrendeStelleTyp ausgeuebtbei
        {
            get
            {
                return this.ausgeuebtbeiField;
            }
            set
            {
                this.ausgeuebtbeiField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string bezeichnung
        {
            get
            {
                return this.bezeichnungField;
            }
            set
            {
                this.bezeichnungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public AdresseTyp adresse
        {
            get
            {
                return this.adresseField;
            }
            set
            {
                this.adresseField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class EinsatzTyp
    {

        private BerufsbezeichnungTyp berufsbezeichnungField;

        private DatumsbereichTyp dkzzeitraumField;

        private DurchfuehrendeStelleTyp einsatzstelleField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public BerufsbezeichnungTyp berufsbezeichnung
        {
            get
            {
                return this.berufsbezeichnungField;
            }
            set
            {
                this.berufsbezeichnungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public DatumsbereichTyp dkzzeitraum
        {
            get
            {
                return this.dkzzeitraumField;
            }
            set
            {
                this.dkzzeitraumField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public DurchfuehrendeStelleTyp einsatzstelle
        {
            get
            {
                return this.einsatzstelleField;
            }
            set
            {
                this.einsatzstelleField = value;
            }
        }
    }
}
