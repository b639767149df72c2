namespace Priletra.emaw.Core.emaw211 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string lfdnr {
            get {
                return this.lfdnrField;
            }
            set {
                this.lfdnrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AGHProgrammTyp programm {
            get {
                return this.programmField;
            }
            set {
                this.programmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string kundennummer {
            get {
                return this.kundennummerField;
            }
            set {
                this.kundennummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        /// <remarks/>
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
}
