namespace Raldero.bamf.inge.TeilnehmerAuskunftService12
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    using System.Xml.Serialization;

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.3190.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TraegeranmeldungErstverfahrenAuskunft/1.1")]
    public class TraegeranmeldungErstverfahrenAuskunft : object, System.ComponentModel.INotifyPropertyChanged {
        
        private KurstraegerAuskunft traegerField;

        private System.DateTime anmeldedatumField;

        private string bildungsstandField;

        private int anzahlSchuljahreField;

        private bool anzahlSchuljahreFieldSpecified;

        private string schreibkundigkeitField;

        private bool einstufungstestVerzichtbarField;

        private EinstufungstestAuskunft einstufungstestdatenField;

        private bool einstufungstestZentralisiertField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KurstraegerAuskunft traeger {
            get {
                return this.traegerField;
            }
            set {
                this.traegerField = value;
                this.RaisePropertyChanged("traeger");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime anmeldedatum {
            get {
                return this.anmeldedatumField;
            }
            set {
                this.anmeldedatumField = value;
                this.RaisePropertyChanged("anmeldedatum");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string bildungsstand {
            get {
                return this.bildungsstandField;
            }
            set {
                this.bildungsstandField = value;
                this.RaisePropertyChanged("bildungsstand");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int anzahlSchuljahre {
            get {
                return this.anzahlSchuljahreField;
            }
            set {
                this.anzahlSchuljahreField = value;
                this.RaisePropertyChanged("anzahlSchuljahre");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlSchuljahreSpecified {
            get {
                return this.anzahlSchuljahreFieldSpecified;
            }
            set {
                this.anzahlSchuljahreFieldSpecified = value;
                this.RaisePropertyChanged("anzahlSchuljahreSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string schreibkundigkeit {
            get {
                return this.schreibkundigkeitField;
            }
            set {
                this.schreibkundigkeitField = value;
                this.RaisePropertyChanged("schreibkundigkeit");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool einstufungstestVerzichtbar {
            get {
                return this.einstufungstestVerzichtbarField;
            }
            set {
                this.einstufungstestVerzichtbarField = value;
                this.RaisePropertyChanged("einstufungstestVerzichtbar");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public EinstufungstestAuskunft einstufungstestdaten {
            get {
                return this.einstufungstestdatenField;
            }
            set {
                this.einstufungstestdatenField = value;
                this.RaisePropertyChanged("einstufungstestdaten");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool einstufungstestZentralisiert {
            get {
                return this.einstufungstestZentralisiertField;
            }
            set {
                this.einstufungstestZentralisiertField = value;
                this.RaisePropertyChanged("einstufungstestZentralisiert");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
