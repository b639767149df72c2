namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AdresseTyp {
        
        private OrtTyp ortField;
        
        private StrasseTyp strField;
        
        private BooleanStringTyp postfachField;
        
        private bool postfachFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public OrtTyp ort {
            get {
                return this.ortField;
            }
            set {
                this.ortField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public StrasseTyp str {
            get {
                return this.strField;
            }
            set {
                this.strField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BooleanStringTyp postfach {
            get {
                return this.postfachField;
            }
            set {
                this.postfachField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool postfachSpecified {
            get {
                return this.postfachFieldSpecified;
            }
            set {
                this.postfachFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class StrasseTyp {
        
        private string strasseField;
        
        private string hausnummerField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string strasse {
            get {
                return this.strasseField;
            }
            set {
                this.strasseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string hausnummer {
            get {
                return this.hausnummerField;
            }
            set {
                this.hausnummerField = value;
            }
        }
        
        public override string ToString() {
            string str = "";
            if (null != strasse) {
                str = str + strasse + " ";
            }
            if (null != hausnummer) {
                str += hausnummer;
            }
            return str.Trim();
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KommunikationswegeTyp {
        
        private string telefonField;
        
        private string faxField;
        
        private string mobilField;
        
        private string emailField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string telefon {
            get {
                return this.telefonField;
            }
            set {
                this.telefonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mobil {
            get {
                return this.mobilField;
            }
            set {
                this.mobilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class BetreuerdatenTyp {
        
        private KontaktTyp betreuerkontaktField;
        
        private AdresseTyp adresseField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KontaktTyp betreuerkontakt {
            get {
                return this.betreuerkontaktField;
            }
            set {
                this.betreuerkontaktField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHKontaktTyp : KontaktTyp {
        
        private string orgzeichenField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string orgzeichen {
            get {
                return this.orgzeichenField;
            }
            set {
                this.orgzeichenField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHKorrekturTeilnahmeTageTyp {
        
        private KorrekturTageTyp kalendertageField;
        
        private KorrekturTageTyp anwesenheitstageField;
        
        private KorrekturTageTyp urlaubstageField;
        
        private KorrekturTageTyp fehltageentschuldigtField;
        
        private KorrekturTageTyp fehltageunentschuldigtField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KorrekturTageTyp kalendertage {
            get {
                return this.kalendertageField;
            }
            set {
                this.kalendertageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KorrekturTageTyp anwesenheitstage {
            get {
                return this.anwesenheitstageField;
            }
            set {
                this.anwesenheitstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KorrekturTageTyp urlaubstage {
            get {
                return this.urlaubstageField;
            }
            set {
                this.urlaubstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KorrekturTageTyp fehltageentschuldigt {
            get {
                return this.fehltageentschuldigtField;
            }
            set {
                this.fehltageentschuldigtField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KorrekturTageTyp fehltageunentschuldigt {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KorrekturTageTyp {
        
        private string abrechnungField;
        
        private string korrekturField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string abrechnung {
            get {
                return this.abrechnungField;
            }
            set {
                this.abrechnungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string korrektur {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHBeanstandungTeilnahmeTageTyp {
        
        private BeanstandungTageTyp kalendertageField;
        
        private BeanstandungTageTyp anwesenheitstageField;
        
        private BeanstandungTageTyp urlaubstageField;
        
        private BeanstandungTageTyp fehltageentschuldigtField;
        
        private BeanstandungTageTyp fehltageunentschuldigtField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BeanstandungTageTyp kalendertage {
            get {
                return this.kalendertageField;
            }
            set {
                this.kalendertageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BeanstandungTageTyp anwesenheitstage {
            get {
                return this.anwesenheitstageField;
            }
            set {
                this.anwesenheitstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BeanstandungTageTyp urlaubstage {
            get {
                return this.urlaubstageField;
            }
            set {
                this.urlaubstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public BeanstandungTageTyp fehltageentschuldigt {
            get {
                return this.fehltageentschuldigtField;
            }
            set {
                this.fehltageentschuldigtField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class BeanstandungTageTyp {
        
        private string abrechnungField;
        
        private string beanstandungField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string abrechnung {
            get {
                return this.abrechnungField;
            }
            set {
                this.abrechnungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHTeilnehmerTageTyp {
        
        private string kalendertageField;
        
        private string anwesenheitstageField;
        
        private string urlaubstageField;
        
        private string fehltageentschuldigtField;
        
        private string fehltageunentschuldigtField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string kalendertage {
            get {
                return this.kalendertageField;
            }
            set {
                this.kalendertageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string anwesenheitstage {
            get {
                return this.anwesenheitstageField;
            }
            set {
                this.anwesenheitstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=2)]
        public string urlaubstage {
            get {
                return this.urlaubstageField;
            }
            set {
                this.urlaubstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
        public string fehltageentschuldigt {
            get {
                return this.fehltageentschuldigtField;
            }
            set {
                this.fehltageentschuldigtField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=4)]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KorrekturTeilnahmeTageTyp {
        
        private KorrekturTageTyp teilnahmetageField;
        
        private KorrekturTageTyp anwesenheitstageField;
        
        private KorrekturTageTyp anerkannteteilnahmetageField;
        
        private KorrekturTageTyp qualifizierungstageField;
        
        private KorrekturTageTyp praktikumstageField;
        
        private KorrekturTageTyp urlaubstageField;
        
        private KorrekturTageTyp fehltageentschuldigtField;
        
        private KorrekturTageTyp fehltageunentschuldigtField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KorrekturTageTyp teilnahmetage {
            get {
                return this.teilnahmetageField;
            }
            set {
                this.teilnahmetageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KorrekturTageTyp anwesenheitstage {
            get {
                return this.anwesenheitstageField;
            }
            set {
                this.anwesenheitstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KorrekturTageTyp anerkannteteilnahmetage {
            get {
                return this.anerkannteteilnahmetageField;
            }
            set {
                this.anerkannteteilnahmetageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KorrekturTageTyp qualifizierungstage {
            get {
                return this.qualifizierungstageField;
            }
            set {
                this.qualifizierungstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KorrekturTageTyp praktikumstage {
            get {
                return this.praktikumstageField;
            }
            set {
                this.praktikumstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public KorrekturTageTyp urlaubstage {
            get {
                return this.urlaubstageField;
            }
            set {
                this.urlaubstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public KorrekturTageTyp fehltageentschuldigt {
            get {
                return this.fehltageentschuldigtField;
            }
            set {
                this.fehltageentschuldigtField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public KorrekturTageTyp fehltageunentschuldigt {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KorrekturVorkommaNachkommaTyp {
        
        private VorkommaNachkommaTyp abrechnungField;
        
        private VorkommaNachkommaTyp korrekturField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public VorkommaNachkommaTyp abrechnung {
            get {
                return this.abrechnungField;
            }
            set {
                this.abrechnungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public VorkommaNachkommaTyp korrektur {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KorrekturDatumTyp {
        
        private DatumTyp abrechnungField;
        
        private DatumTyp korrekturField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp abrechnung {
            get {
                return this.abrechnungField;
            }
            set {
                this.abrechnungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class BeanstandungTeilnahmeTageTyp {
        
        private BeanstandungTageTyp teilnahmetageField;
        
        private BeanstandungTageTyp anwesenheitstageField;
        
        private BeanstandungTageTyp urlaubstageField;
        
        private BeanstandungTageTyp anerkannteteilnahmetageField;
        
        private BeanstandungTageTyp qualifizierungstageField;
        
        private BeanstandungTageTyp praktikumstageField;
        
        private BeanstandungTageTyp fehltageentschuldigtField;
        
        private BeanstandungTageTyp fehltageunentschuldigtField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BeanstandungTageTyp teilnahmetage {
            get {
                return this.teilnahmetageField;
            }
            set {
                this.teilnahmetageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BeanstandungTageTyp anwesenheitstage {
            get {
                return this.anwesenheitstageField;
            }
            set {
                this.anwesenheitstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BeanstandungTageTyp urlaubstage {
            get {
                return this.urlaubstageField;
            }
            set {
                this.urlaubstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public BeanstandungTageTyp anerkannteteilnahmetage {
            get {
                return this.anerkannteteilnahmetageField;
            }
            set {
                this.anerkannteteilnahmetageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public BeanstandungTageTyp qualifizierungstage {
            get {
                return this.qualifizierungstageField;
            }
            set {
                this.qualifizierungstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public BeanstandungTageTyp praktikumstage {
            get {
                return this.praktikumstageField;
            }
            set {
                this.praktikumstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public BeanstandungTageTyp fehltageentschuldigt {
            get {
                return this.fehltageentschuldigtField;
            }
            set {
                this.fehltageentschuldigtField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class BeanstandungVorkommaNachkommaTyp {
        
        private VorkommaNachkommaTyp abrechnungField;
        
        private string beanstandungField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public VorkommaNachkommaTyp abrechnung {
            get {
                return this.abrechnungField;
            }
            set {
                this.abrechnungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class BeanstandungDatumTyp {
        
        private DatumTyp abrechnungField;
        
        private string beanstandungField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp abrechnung {
            get {
                return this.abrechnungField;
            }
            set {
                this.abrechnungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class TnTageTyp {
        
        private string teilnahmetageField;
        
        private string anwesenheitstageField;
        
        private string urlaubstageField;
        
        private string anerkannteteilnahmetageField;
        
        private string qualifizierungstageField;
        
        private string praktikumstageField;
        
        private string fehltageentschuldigtField;
        
        private string fehltageunentschuldigtField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string teilnahmetage {
            get {
                return this.teilnahmetageField;
            }
            set {
                this.teilnahmetageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string anwesenheitstage {
            get {
                return this.anwesenheitstageField;
            }
            set {
                this.anwesenheitstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=2)]
        public string urlaubstage {
            get {
                return this.urlaubstageField;
            }
            set {
                this.urlaubstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
        public string anerkannteteilnahmetage {
            get {
                return this.anerkannteteilnahmetageField;
            }
            set {
                this.anerkannteteilnahmetageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=4)]
        public string qualifizierungstage {
            get {
                return this.qualifizierungstageField;
            }
            set {
                this.qualifizierungstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=5)]
        public string praktikumstage {
            get {
                return this.praktikumstageField;
            }
            set {
                this.praktikumstageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=6)]
        public string fehltageentschuldigt {
            get {
                return this.fehltageentschuldigtField;
            }
            set {
                this.fehltageentschuldigtField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=7)]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlInclude(typeof(AGHTeilnehmerAbrechnungKorrekturTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AGHTeilnehmerAbrechnungBeanstandungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AGHTeilnehmerAbrechnungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(TnAbrechnungKorrekturTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(TnAbrechnungBeanstandungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(TnAbrechnungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(AGHTeilnehmerAnforderungAbrechnungTyp))]
    [System.Xml.Serialization.XmlInclude(typeof(TnAnforderungAbrechnungTyp))]
    public partial class TnAbrechnungBasisTyp {
        
        private string lfdnrField;
        
        private AGHProgrammTyp programmField;
        
        private string kundennummerField;
        
        private string cosachidField;
        
        private string nameField;
        
        private string vornameField;
        
        private GeburtsDatumTyp geburtsdatumField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string lfdnr {
            get {
                return this.lfdnrField;
            }
            set {
                this.lfdnrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AGHProgrammTyp programm {
            get {
                return this.programmField;
            }
            set {
                this.programmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string kundennummer {
            get {
                return this.kundennummerField;
            }
            set {
                this.kundennummerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHTeilnehmerAbrechnungKorrekturTyp : TnAbrechnungBasisTyp {
        
        private KorrekturDatumTyp eintrittField;
        
        private KorrekturDatumTyp austrittField;
        
        private KorrekturVorkommaNachkommaTyp tnstundenmonatlichField;
        
        private AGHKorrekturTeilnahmeTageTyp tntField;
        
        private KorrekturTageTyp teilnehmerplatz_anerkanntField;
        
        private KorrekturVorkommaNachkommaTyp fahrkostenmonatlichField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KorrekturDatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KorrekturDatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KorrekturVorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AGHKorrekturTeilnahmeTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KorrekturTageTyp teilnehmerplatz_anerkannt {
            get {
                return this.teilnehmerplatz_anerkanntField;
            }
            set {
                this.teilnehmerplatz_anerkanntField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHTeilnehmerAbrechnungBeanstandungTyp : TnAbrechnungBasisTyp {
        
        private BeanstandungDatumTyp eintrittField;
        
        private BeanstandungDatumTyp austrittField;
        
        private BeanstandungVorkommaNachkommaTyp tnstundenmonatlichField;
        
        private AGHBeanstandungTeilnahmeTageTyp tntField;
        
        private BeanstandungTageTyp teilnehmerplatz_anerkanntField;
        
        private BeanstandungVorkommaNachkommaTyp fahrkostenmonatlichField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BeanstandungDatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BeanstandungDatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BeanstandungVorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AGHBeanstandungTeilnahmeTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public BeanstandungTageTyp teilnehmerplatz_anerkannt {
            get {
                return this.teilnehmerplatz_anerkanntField;
            }
            set {
                this.teilnehmerplatz_anerkanntField = value;
            }
        }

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
}
