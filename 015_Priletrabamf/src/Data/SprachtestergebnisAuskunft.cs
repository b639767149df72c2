namespace Raldero.bamf.inge.Data {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestergebnisAuskunft/1.0")]
    public partial class SprachtestergebnisAuskunft {
        
        private KursträgerAuskunft traegerField;
        
        private System.DateTime testdatumField;
        
        private string artField;
        
        private string gesamtergebnisField;

        private string ausweisnummerField;
        
        private SprachtestdetailsDTZ detailsDTZField;
        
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
        public System.DateTime testdatum {
            get {
                return this.testdatumField;
            }
            set {
                this.testdatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string gesamtergebnis {
            get {
                return this.gesamtergebnisField;
            }
            set {
                this.gesamtergebnisField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ausweisnummer {
            get {
                return this.ausweisnummerField;
            }
            set {
                this.ausweisnummerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public SprachtestdetailsDTZ detailsDTZ {
            get {
                return this.detailsDTZField;
            }
            set {
                this.detailsDTZField = value;
            }
        }
    }
}
