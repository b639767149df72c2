#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw212 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class BeurteilungTyp : EreignisMitReaktionTyp {
        
        private AnlassTyp anlassField;
        
        private DatumsbereichTyp zeitraumField;
        
        private string entscheidungsvorschlagField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnlassTyp anlass {
            get {
                return this.anlassField;
            }
            set {
                this.anlassField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumsbereichTyp zeitraum {
            get {
                return this.zeitraumField;
            }
            set {
                this.zeitraumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string entscheidungsvorschlag {
            get {
                return this.entscheidungsvorschlagField;
            }
            set {
                this.entscheidungsvorschlagField = value;
            }
        }
    }
}

#pragma warning restore 1591
