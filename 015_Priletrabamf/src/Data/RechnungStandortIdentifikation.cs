namespace Raldero.bamf.inge.Data {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/RechnungStandortIdentifikation/2.3")]
    public partial class RechnungStandortIdentifikation {
        
        private string kennungField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung {
            get {
                return this.kennungField;
            }
            set {
                this.kennungField = value;
            }
        }
    }
}
