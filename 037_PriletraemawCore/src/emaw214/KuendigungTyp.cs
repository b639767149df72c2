namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KuendigungTyp {
        
        private DatumTyp kuendigungamField;
        
        private DatumTyp kuendigungzumField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp kuendigungam {
            get {
                return this.kuendigungamField;
            }
            set {
                this.kuendigungamField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp kuendigungzum {
            get {
                return this.kuendigungzumField;
            }
            set {
                this.kuendigungzumField = value;
            }
        }
    }
}
