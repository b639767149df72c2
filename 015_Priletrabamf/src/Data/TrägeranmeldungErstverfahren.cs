namespace Raldero.bamf.inge.Data {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TraegeranmeldungErstverfahren/2.3")]
    public partial class TrägeranmeldungErstverfahren {
        
        private KursträgerIdentifikation traegerField;
        
        private System.DateTime anmeldedatumField;
        
        private string bildungsstandField;
        
        private int anzahlSchuljahreField;
        
        private bool anzahlSchuljahreFieldSpecified;
        
        private string schreibkundigkeitField;
        
        private bool angabeKiBeField;
        
        private bool angabeKiBeFieldSpecified;
        
        private bool angabeEinschraenkungField;
        
        private bool angabeEinschraenkungFieldSpecified;
        
        private TeilnahmeEinschränkung[] teilnahmeEinschraenkungField;
        
        private bool einstufungstestVerzichtbarField;
        
        private Einstufungstest einstufungstestdatenField;
        
        private bool einstufungstestZentralisiertField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KursträgerIdentifikation traeger {
            get {
                return this.traegerField;
            }
            set {
                this.traegerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime anmeldedatum {
            get {
                return this.anmeldedatumField;
            }
            set {
                this.anmeldedatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string bildungsstand {
            get {
                return this.bildungsstandField;
            }
            set {
                this.bildungsstandField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int anzahlSchuljahre {
            get {
                return this.anzahlSchuljahreField;
            }
            set {
                this.anzahlSchuljahreField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlSchuljahreSpecified {
            get {
                return this.anzahlSchuljahreFieldSpecified;
            }
            set {
                this.anzahlSchuljahreFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string schreibkundigkeit {
            get {
                return this.schreibkundigkeitField;
            }
            set {
                this.schreibkundigkeitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool angabeKiBe {
            get {
                return this.angabeKiBeField;
            }
            set {
                this.angabeKiBeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool angabeKiBeSpecified {
            get {
                return this.angabeKiBeFieldSpecified;
            }
            set {
                this.angabeKiBeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool angabeEinschraenkung {
            get {
                return this.angabeEinschraenkungField;
            }
            set {
                this.angabeEinschraenkungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool angabeEinschraenkungSpecified {
            get {
                return this.angabeEinschraenkungFieldSpecified;
            }
            set {
                this.angabeEinschraenkungFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnahmeEinschraenkung", Order=7)]
        public TeilnahmeEinschränkung[] teilnahmeEinschraenkung {
            get {
                return this.teilnahmeEinschraenkungField;
            }
            set {
                this.teilnahmeEinschraenkungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool einstufungstestVerzichtbar {
            get {
                return this.einstufungstestVerzichtbarField;
            }
            set {
                this.einstufungstestVerzichtbarField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public Einstufungstest einstufungstestdaten {
            get {
                return this.einstufungstestdatenField;
            }
            set {
                this.einstufungstestdatenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public bool einstufungstestZentralisiert {
            get {
                return this.einstufungstestZentralisiertField;
            }
            set {
                this.einstufungstestZentralisiertField = value;
            }
        }
    }
}
