namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class EintrittTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp beginnField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Eintritt;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp beginn {
            get {
                return this.beginnField;
            }
            set {
                this.beginnField = value;
            }
        }
    }
}
