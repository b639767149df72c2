#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw212 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class MitteilungTyp : EreignisOhneReaktionTyp {
        
        private string anlassField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string anlass {
            get {
                return this.anlassField;
            }
            set {
                this.anlassField = value;
            }
        }
    }
}

#pragma warning restore 1591
