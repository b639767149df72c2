namespace Raldero.bamf.inge.Data {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/OKurstestergebnisAuskunft/1.0")]
    public partial class OKurstestergebnisAuskunft {
        
        private KursträgerAuskunft traegerField;
        
        private System.DateTime testdatumField;
        
        private bool bestandenField;
        
        private int punktzahlField;
        
        private bool punktzahlFieldSpecified;
        
        private string erreichtePunktzahlField;
        
        private string ergebnisField;
        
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
        public bool bestanden {
            get {
                return this.bestandenField;
            }
            set {
                this.bestandenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int punktzahl {
            get {
                return this.punktzahlField;
            }
            set {
                this.punktzahlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool punktzahlSpecified {
            get {
                return this.punktzahlFieldSpecified;
            }
            set {
                this.punktzahlFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string erreichtePunktzahl {
            get {
                return this.erreichtePunktzahlField;
            }
            set {
                this.erreichtePunktzahlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ergebnis {
            get {
                return this.ergebnisField;
            }
            set {
                this.ergebnisField = value;
            }
        }
    }
}
