namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AnwesenheitTagTyp {
        
        private AnwesenheitAuspraegungTyp auspraegungField;
        
        private AbwesenheitGrundDetailTyp detailField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnwesenheitAuspraegungTyp auspraegung {
            get {
                return this.auspraegungField;
            }
            set {
                this.auspraegungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AbwesenheitGrundDetailTyp detail {
            get {
                return this.detailField;
            }
            set {
                this.detailField = value;
            }
        }
    }
}
