namespace Raldero.bamf.inge.Data {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestIdentifikation/1.0")]
    public partial class SprachtestIdentifikation {
        
        private string auftragsnummerField;
        
        private string bogennummerField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string auftragsnummer {
            get {
                return this.auftragsnummerField;
            }
            set {
                this.auftragsnummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bogennummer {
            get {
                return this.bogennummerField;
            }
            set {
                this.bogennummerField = value;
            }
        }
    }
}
