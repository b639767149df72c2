#pragma warning disable 1591

namespace Priletra.renvaren.Data.Teilnehmer {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PISARenvarenteilnehmerBerufserfahrungszeitraum {
        
        private PISARenvarenteilnehmerBerufserfahrungszeitraumART aRTField;
        
        private string aLSField;
        
        private System.DateTime abField;
        
        private System.DateTime bISField;
        
        private string agField;
        
        /// <remarks/>
        public PISARenvarenteilnehmerBerufserfahrungszeitraumART ART {
            get {
                return this.aRTField;
            }
            set {
                this.aRTField = value;
            }
        }
        
        /// <remarks/>
        public string ALS {
            get {
                return this.aLSField;
            }
            set {
                this.aLSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime AB {
            get {
                return this.abField;
            }
            set {
                this.abField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime BIS {
            get {
                return this.bISField;
            }
            set {
                this.bISField = value;
            }
        }
        
        /// <remarks/>
        public string AG {
            get {
                return this.agField;
            }
            set {
                this.agField = value;
            }
        }
    }
}
