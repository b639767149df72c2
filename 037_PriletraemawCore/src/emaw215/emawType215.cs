namespace Priletra.emaw.Core.emaw215 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class MassnahmeTyp {
        
        private string bezeichnungField;
        
        private MassnahmereferenzTyp massnahmenummerField;
        
        private string mcosachidField;
        
        private string losnummerField;
        
        private string losnummerlfdnrField;
        
        private string vergabenummerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MassnahmereferenzTyp massnahmenummer {
            get {
                return this.massnahmenummerField;
            }
            set {
                this.massnahmenummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mcosachid {
            get {
                return this.mcosachidField;
            }
            set {
                this.mcosachidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
        public string losnummer {
            get {
                return this.losnummerField;
            }
            set {
                this.losnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=4)]
        public string losnummerlfdnr {
            get {
                return this.losnummerlfdnrField;
            }
            set {
                this.losnummerlfdnrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string vergabenummer {
            get {
                return this.vergabenummerField;
            }
            set {
                this.vergabenummerField = value;
            }
        }

        public override string ToString() {
            string result = $"{this.bezeichnung} {this.massnahmenummer}".Trim();
            if (string.IsNullOrEmpty(this.vergabenummer) == false) {
                result += $", Vergabe-Nr: {this.vergabenummer}";
            }
            if (string.IsNullOrEmpty(this.losnummer) == false) {
                result += $", Los: {this.losnummer}";
            }

            return result;
        }
    }
}
namespace Priletra.emaw.Core.emaw215 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class BezeichnungTyp {
        
        private string nameField;
        
        private string zusatzField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string zusatz {
            get {
                return this.zusatzField;
            }
            set {
                this.zusatzField = value;
            }
        }
    }
}
