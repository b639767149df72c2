using System;

namespace Priletra.emaw.Core.emaw218 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class KorrekturDatumTyp {
        
        private DatumTyp abrechnungField;

        private DatumTyp korrekturField;

        public DatumTyp abrechnung {
            get {
                return this.abrechnungField;
            }
            set {
                this.abrechnungField = value;
            }
        }
        
        public DatumTyp korrektur {
            get {
                return this.korrekturField;
            }
            set {
                this.korrekturField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class BeanstandungTeilnahmeTageTyp {
        
        private BeanstandungTageTyp teilnahmetageField;
        
        private BeanstandungTageTyp anwesenheitstageField;
        
        private BeanstandungTageTyp urlaubstageField;
        
        private BeanstandungTageTyp anerkannteteilnahmetageField;
        
        private BeanstandungTageTyp qualifizierungstageField;
        
        private BeanstandungTageTyp praktikumstageField;
        
        private BeanstandungTageTyp fehltageentschuldigtField;
        
        private BeanstandungTageTyp fehltageunentschuldigtField;

        public BeanstandungTageTyp teilnahmetage {
            get {
                return this.teilnahmetageField;
            }
            set {
                this.teilnahmetageField = value;
            }
        }

        public BeanstandungTageTyp anwesenheitstage {
            get {
                return this.anwesenheitstageField;
            }
            set {
                this.anwesenheitstageField = value;
            }
        }
        
        public BeanstandungTageTyp urlaubstage {
            get {
                return this.urlaubstageField;
            }
            set {
                this.urlaubstageField = value;
            }
        }
        
        public BeanstandungTageTyp anerkannteteilnahmetage {
            get {
                return this.anerkannteteilnahmetageField;
            }
            set {
                this.anerkannteteilnahmetageField = value;
            }
        }
        
        public BeanstandungTageTyp qualifizierungstage {
            get {
                return this.qualifizierungstageField;
            }
            set {
                this.qualifizierungstageField = value;
            }
        }
        
        public BeanstandungTageTyp praktikumstage {
            get {
                return this.praktikumstageField;
            }
            set {
                this.praktikumstageField = value;
            }
        }
        
        public BeanstandungTageTyp fehltageentschuldigt {
            get {
                return this.fehltageentschuldigtField;
            }
            set {
                this.fehltageentschuldigtField = value;
            }
        }
        
        public BeanstandungTageTyp fehltageunentschuldigt {
            get {
                return this.fehltageunentschuldigtField;
            }
            set {
                this.fehltageunentschuldigtField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class BeanstandungVorkommaNachkommaTyp {
        
        private VorkommaNachkommaTyp abrechnungField;
        
        private string beanstandungField;

        public VorkommaNachkommaTyp abrechnung {
            get {
                return this.abrechnungField;
            }
            set {
                this.abrechnungField = value;
            }
        }
        
        public string beanstandung {
            get {
                return this.beanstandungField;
            }
            set {
                this.beanstandungField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class BeanstandungDatumTyp {
        
        private DatumTyp abrechnungField;
        
        private string beanstandungField;

        public DatumTyp abrechnung {
            get {
                return this.abrechnungField;
            }
            set {
                this.abrechnungField = value;
            }
        }
        
        public string beanstandung {
            get {
                return this.beanstandungField;
            }
            set {
                this.beanstandungField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class TnTageTyp {
        
        private string teilnahmetageField;
        
        private string anwesenheitstageField;
        
        private string urlaubstageField;
        
        private string anerkannteteilnahmetageField;
        
        private string qualifizierungstageField;
        
        private string praktikumstageField;
        
        private string fehltageentschuldigtField;
        
        private string fehltageunentschuldigtField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string teilnahmetage {
            get {
                return this.teilnahmetageField;
            }
            set {
                this.teilnahmetageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string anwesenheitstage {
            get {
                return this.anwesenheitstageField;
            }
            set {
                this.anwesenheitstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string urlaubstage {
            get {
                return this.urlaubstageField;
            }
            set {
                this.urlaubstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string anerkannteteilnahmetage {
            get {
                return this.anerkannteteilnahmetageField;
            }
            set {
                this.anerkannteteilnahmetageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string qualifizierungstage {
            get {
                return this.qualifizierungstageField;
            }
            set {
                this.qualifizierungstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string praktikumstage {
            get {
                return this.praktikumstageField;
            }
            set {
                this.praktikumstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string fehltageentschuldigt {
            get {
                return this.fehltageentschuldigtField;
            }
            set {
                this.fehltageentschuldigtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string fehltageunentschuldigt {
            get {
                return this.fehltageunentschuldigtField;
            }
            set {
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
    public class TnAbrechnungBasisTyp {
        
        private string lfdnrField;
        
        private AGHProgrammTyp programmField;
        
        private string kundennummerField;
        
        private string cosachidField;

        private string nameField;

        private string vornameField;
        
        private GeburtsDatumTyp geburtsdatumField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string lfdnr {
            get {
                return this.lfdnrField;
            }
            set {
                this.lfdnrField = value;
            }
        }

        public AGHProgrammTyp programm {
            get {
                return this.programmField;
            }
            set {
                this.programmField = value;
            }
        }
        
        public string kundennummer {
            get {
                return this.kundennummerField;
            }
            set {
                this.kundennummerField = value;
            }
        }
        
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }

        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }

        public GeburtsDatumTyp geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AGHTeilnehmerAbrechnungKorrekturTyp : TnAbrechnungBasisTyp {
        
        private KorrekturDatumTyp eintrittField;
        
        private KorrekturDatumTyp austrittField;
        
        private KorrekturVorkommaNachkommaTyp tnstundenmonatlichField;
        
        private AGHKorrekturTeilnahmeTageTyp tntField;
        
        private KorrekturTageTyp teilnehmerplatz_anerkanntField;
        
        private KorrekturVorkommaNachkommaTyp fahrkostenmonatlichField;

        public KorrekturDatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        public KorrekturDatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        public KorrekturVorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        public AGHKorrekturTeilnahmeTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        public KorrekturTageTyp teilnehmerplatz_anerkannt {
            get {
                return this.teilnehmerplatz_anerkanntField;
            }
            set {
                this.teilnehmerplatz_anerkanntField = value;
            }
        }
        
        public KorrekturVorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AGHTeilnehmerAbrechnungBeanstandungTyp : TnAbrechnungBasisTyp {
        
        private BeanstandungDatumTyp eintrittField;
        
        private BeanstandungDatumTyp austrittField;
        
        private BeanstandungVorkommaNachkommaTyp tnstundenmonatlichField;
        
        private AGHBeanstandungTeilnahmeTageTyp tntField;
        
        private BeanstandungTageTyp teilnehmerplatz_anerkanntField;
        
        private BeanstandungVorkommaNachkommaTyp fahrkostenmonatlichField;

        public BeanstandungDatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        public BeanstandungDatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        public BeanstandungVorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        public AGHBeanstandungTeilnahmeTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        public BeanstandungTageTyp teilnehmerplatz_anerkannt {
            get {
                return this.teilnehmerplatz_anerkanntField;
            }
            set {
                this.teilnehmerplatz_anerkanntField = value;
            }
        }
        
        public BeanstandungVorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AGHTeilnehmerAbrechnungTyp : TnAbrechnungBasisTyp {
        
        private DatumTyp eintrittField;
        
        private DatumTyp austrittField;
        
        private VorkommaNachkommaTyp tnstundenmonatlichField;
        
        private AGHTeilnehmerTageTyp tntField;
        
        private string teilnehmerplatz_anerkanntField;
        
        private VorkommaNachkommaTyp fahrkostenmonatlichField;

        public DatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        public DatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        public VorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        public AGHTeilnehmerTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string teilnehmerplatz_anerkannt {
            get {
                return this.teilnehmerplatz_anerkanntField;
            }
            set {
                this.teilnehmerplatz_anerkanntField = value;
            }
        }
        
        public VorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class TnAbrechnungKorrekturTyp : TnAbrechnungBasisTyp {
        
        private KorrekturDatumTyp eintrittField;
        
        private KorrekturDatumTyp austrittField;
        
        private KorrekturVorkommaNachkommaTyp tnstundenmonatlichField;
        
        private KorrekturTeilnahmeTageTyp tntField;
        
        private KorrekturVorkommaNachkommaTyp fahrkostenmonatlichField;

        public KorrekturDatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        public KorrekturDatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        public KorrekturVorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        public KorrekturTeilnahmeTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        public KorrekturVorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class TnAbrechnungBeanstandungTyp : TnAbrechnungBasisTyp {
        
        private BeanstandungDatumTyp eintrittField;
        
        private BeanstandungDatumTyp austrittField;
        
        private BeanstandungVorkommaNachkommaTyp tnstundenmonatlichField;
        
        private BeanstandungTeilnahmeTageTyp tntField;
        
        private BeanstandungVorkommaNachkommaTyp fahrkostenmonatlichField;

        public BeanstandungDatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        public BeanstandungDatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        public BeanstandungVorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        public BeanstandungTeilnahmeTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        public BeanstandungVorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class TnAbrechnungTyp : TnAbrechnungBasisTyp {
        
        private DatumTyp eintrittField;
        
        private DatumTyp austrittField;
        
        private VorkommaNachkommaTyp tnstundenmonatlichField;
        
        private TnTageTyp tntField;
        
        private VorkommaNachkommaTyp fahrkostenmonatlichField;

        public DatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        public DatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }

        public VorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        public TnTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        public VorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AGHTeilnehmerAnforderungAbrechnungTyp : TnAbrechnungBasisTyp {
        
        private DatumTyp eintrittField;
        
        private DatumTyp austrittField;
        
        private VorkommaNachkommaTyp tnstundenwoechentlichField;
        
        private string kalendertageField;
        
        private VorkommaNachkommaTyp maeprostundeField;
        
        private VorkommaNachkommaTyp fahrkostenindividuellField;

        public DatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        public DatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        public VorkommaNachkommaTyp tnstundenwoechentlich {
            get {
                return this.tnstundenwoechentlichField;
            }
            set {
                this.tnstundenwoechentlichField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string kalendertage {
            get {
                return this.kalendertageField;
            }
            set {
                this.kalendertageField = value;
            }
        }
        
        public VorkommaNachkommaTyp maeprostunde {
            get {
                return this.maeprostundeField;
            }
            set {
                this.maeprostundeField = value;
            }
        }
        
        public VorkommaNachkommaTyp fahrkostenindividuell {
            get {
                return this.fahrkostenindividuellField;
            }
            set {
                this.fahrkostenindividuellField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class TnAnforderungAbrechnungTyp : TnAbrechnungBasisTyp {
        
        private DatumTyp eintrittField;
        
        private DatumTyp austrittField;
        
        private VorkommaNachkommaTyp tnstundenwoechentlichField;
        
        private string tntageField;
        
        private VorkommaNachkommaTyp maeprostundeField;
        
        private VorkommaNachkommaTyp fahrkostenindividuellField;

        public DatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        public DatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        public VorkommaNachkommaTyp tnstundenwoechentlich {
            get {
                return this.tnstundenwoechentlichField;
            }
            set {
                this.tnstundenwoechentlichField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string tntage {
            get {
                return this.tntageField;
            }
            set {
                this.tntageField = value;
            }
        }
        
        public VorkommaNachkommaTyp maeprostunde {
            get {
                return this.maeprostundeField;
            }
            set {
                this.maeprostundeField = value;
            }
        }
        
        public VorkommaNachkommaTyp fahrkostenindividuell {
            get {
                return this.fahrkostenindividuellField;
            }
            set {
                this.fahrkostenindividuellField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class UhrzeitTyp {
        
        private string stundeField;
        
        private string minuteField;

        public string stunde {
            get {
                return this.stundeField;
            }
            set {
                this.stundeField = value;
            }
        }
        
        public string minute {
            get {
                return this.minuteField;
            }
            set {
                this.minuteField = value;
            }
        }

        public UhrzeitTyp() { }

        public UhrzeitTyp(UhrzeitTyp Zeit) {
            this.stunde = Zeit.stunde;
            this.minute = Zeit.minute;
        }

        public UhrzeitTyp(emaw215.UhrzeitTyp Zeit) {
            this.stunde = Zeit.stunde;
            this.minute = Zeit.minute;
        }

        public UhrzeitTyp(DateTime Zeit) {
            this.stunde = Zeit.ToString("HH");
            this.minute = Zeit.ToString("mm");
        }

        public override string ToString() {
            return this.stunde + ":" + int.Parse(this.minute).ToString("00") +  " Uhr";
        }

        public DateTime ToDate() {
            DateTime d = new DateTime(
                2000,
                1,
                1,
                int.Parse(this.stunde),
                int.Parse(this.minute),
                0
            );
            return d;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class ZeitbereichTyp {
        
        private UhrzeitTyp zeitvonField;
        
        private UhrzeitTyp zeitbisField;
        
        public UhrzeitTyp zeitvon {
            get {
                return this.zeitvonField;
            }
            set {
                this.zeitvonField = value;
            }
        }
        
        public UhrzeitTyp zeitbis {
            get {
                return this.zeitbisField;
            }
            set {
                this.zeitbisField = value;
            }
        }

        public ZeitbereichTyp() { }

        public ZeitbereichTyp(ZeitbereichTyp Bereich) {
            this.zeitvon = new UhrzeitTyp(Bereich.zeitvon);
            this.zeitbis = new UhrzeitTyp(Bereich.zeitbis);
        }

        public ZeitbereichTyp(emaw215.ZeitbereichTyp Bereich) {
            this.zeitvon = new UhrzeitTyp(Bereich.zeitvon);
            this.zeitbis = new UhrzeitTyp(Bereich.zeitbis);
        }

        public ZeitbereichTyp(DateTime From,DateTime To) {
            this.zeitvon = new UhrzeitTyp(From);
            this.zeitbis = new UhrzeitTyp(To);
        }

        public override string ToString() {
            return this.zeitvon.ToDate().ToShortTimeString()+"-"+this.zeitbis.ToDate().ToShortTimeString() + " Uhr";
        }

    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class DurchfuehrendeStelleTyp {
        
        private ArtDurchfuehrendeStelleTyp ausgeuebtbeiField;
        
        private string bezeichnungField;
        
        private AdresseTyp adresseField;

        public ArtDurchfuehrendeStelleTyp ausgeuebtbei {
            get {
                return this.ausgeuebtbeiField;
            }
            set {
                this.ausgeuebtbeiField = value;
            }
        }
        
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
        
        public AdresseTyp adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class EinsatzTyp {
        
        private BerufsbezeichnungTyp berufsbezeichnungField;

        private DatumsbereichTyp dkzzeitraumField;

        private DurchfuehrendeStelleTyp einsatzstelleField;

        public BerufsbezeichnungTyp berufsbezeichnung {
            get {
                return this.berufsbezeichnungField;
            }
            set {
                this.berufsbezeichnungField = value;
            }
        }
        
        public DatumsbereichTyp dkzzeitraum {
            get {
                return this.dkzzeitraumField;
            }
            set {
                this.dkzzeitraumField = value;
            }
        }
        
        public DurchfuehrendeStelleTyp einsatzstelle {
            get {
                return this.einsatzstelleField;
            }
            set {
                this.einsatzstelleField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class LetzteBerufstaetigkeitTyp {
        public string beruf { get; set; }
        public ZeitpunktTyp zeitpunkt { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class ZeitpunktTyp {
        /// <remarks>Time span before the event, as text.</remarks>
        public string menge { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class BerufsbezeichnungTyp {
        
        private string dkzField;
        
        private string berufField;

        public string dkz {
            get {
                return this.dkzField;
            }
            set {
                this.dkzField = value;
            }
        }
        
        public string beruf {
            get {
                return this.berufField;
            }
            set {
                this.berufField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class KundendatenAGHTyp {
        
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

        /// <remarks>Last job before the work opportunity: occupation and how long ago.</remarks>
        public LetzteBerufstaetigkeitTyp letzteberufstaetigkeit { get; set; }

        public GeburtsDatumTyp geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
            }
        }
        
        public AdresseTyp adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }
        
        public BetreuerdatenTyp betreuerdaten {
            get {
                return this.betreuerdatenField;
            }
            set {
                this.betreuerdatenField = value;
            }
        }
        
        public EinsatzTyp teilnahme {
            get {
                return this.teilnahmeField;
            }
            set {
                this.teilnahmeField = value;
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
        
        public KundeZeitverteilungTyp zeitverteilung {
            get {
                return this.zeitverteilungField;
            }
            set {
                this.zeitverteilungField = value;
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
        
        public ZeitbereichTyp regelmaessigearbeitszeit {
            get {
                return this.regelmaessigearbeitszeitField;
            }
            set {
                this.regelmaessigearbeitszeitField = value;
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
        
        public VorkommaNachkommaTyp individuellemae {
            get {
                return this.individuellemaeField;
            }
            set {
                this.individuellemaeField = value;
            }
        }
        
        public VorkommaNachkommaTyp individuellefahrkosten {
            get {
                return this.individuellefahrkostenField;
            }
            set {
                this.individuellefahrkostenField = value;
            }
        }
    }
}
