#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw212 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class PhaseIVerlaengerungTyp : EreignisMitReaktionTyp {
        
        private PhaseIGrundTyp grundField;
        
        private System.DateTime bisField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PhaseIGrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime bis {
            get {
                return this.bisField;
            }
            set {
                this.bisField = value;
            }
        }
    }
}

#pragma warning restore 1591
