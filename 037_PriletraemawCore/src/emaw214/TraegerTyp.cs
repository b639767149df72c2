using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw214 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TraegerTyp {
        
        private TraegerreferenzTyp traegernummerField;
        
        private string tcosachidField;
        
        private BezeichnungTyp bezeichnungField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TraegerreferenzTyp traegernummer {
            get {
                return this.traegernummerField;
            }
            set {
                this.traegernummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string tcosachid {
            get {
                return this.tcosachidField;
            }
            set {
                this.tcosachidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BezeichnungTyp bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
    }
}
