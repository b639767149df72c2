namespace Raldero.bamf.inge.Data {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/NachweisB1Auskunft/1.0")]
    public partial class NachweisB1Auskunft {
        
        private KursträgerAuskunft traegerField;
        
        private System.DateTime erfassungsdatumField;
        
        private string ausweisnummerField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KursträgerAuskunft traeger {
            get {
                return this.traegerField;
            }
            set {
                this.traegerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime erfassungsdatum {
            get {
                return this.erfassungsdatumField;
            }
            set {
                this.erfassungsdatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ausweisnummer {
            get {
                return this.ausweisnummerField;
            }
            set {
                this.ausweisnummerField = value;
            }
        }
    }
}
