using System.Xml.Serialization;
using System.ComponentModel;

namespace Raldero.bamf.inge.TeilnehmerAuskunftService12 {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/OKurstestergebnisAuskunft/1.0")]
    public partial class OKurstestergebnisAuskunft : object, System.ComponentModel.INotifyPropertyChanged {
        
        private KurstraegerAuskunft traegerField;
        
        private System.DateTime testdatumField;
        
        private bool bestandenField;
        
        private int punktzahlField;
        
        private bool punktzahlFieldSpecified;
        
        private string ergebnisField;
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime testdatum {
            get {
                return this.testdatumField;
            }
            set {
                this.testdatumField = value;
                this.RaisePropertyChanged("testdatum");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool bestanden {
            get {
                return this.bestandenField;
            }
            set {
                this.bestandenField = value;
                this.RaisePropertyChanged("bestanden");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int punktzahl {
            get {
                return this.punktzahlField;
            }
            set {
                this.punktzahlField = value;
                this.RaisePropertyChanged("punktzahl");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool punktzahlSpecified {
            get {
                return this.punktzahlFieldSpecified;
            }
            set {
                this.punktzahlFieldSpecified = value;
                this.RaisePropertyChanged("punktzahlSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ergebnis {
            get {
                return this.ergebnisField;
            }
            set {
                this.ergebnisField = value;
                this.RaisePropertyChanged("ergebnis");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
