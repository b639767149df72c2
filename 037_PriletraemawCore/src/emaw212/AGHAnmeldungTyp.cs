#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw212 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAnmeldungTyp : EreignisMitReaktionTyp {
        
        private AnmeldedatenAGHTyp anmeldedatenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnmeldedatenAGHTyp anmeldedaten {
            get {
                return this.anmeldedatenField;
            }
            set {
                this.anmeldedatenField = value;
            }
        }
    }
}

#pragma warning restore 1591
