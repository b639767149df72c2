using System.Xml.Serialization;
using System.ComponentModel;

namespace Raldero.bamf.inge.TeilnehmerAuskunftService12 {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestergebnisAuskunft/1.0")]
    public partial class SprachtestergebnisAuskunft : object, System.ComponentModel.INotifyPropertyChanged {
        
        private KurstraegerAuskunft traegerField;
        
        private System.DateTime testdatumField;
        
        private string artField;
        
        private string gesamtergebnisField;
        
        private string ausweisnummerField;
        
        private SprachtestdetailsDTZ detailsDTZField;
        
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
        public string art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
                this.RaisePropertyChanged("art");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string gesamtergebnis {
            get {
                return this.gesamtergebnisField;
            }
            set {
                this.gesamtergebnisField = value;
                this.RaisePropertyChanged("gesamtergebnis");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ausweisnummer {
            get {
                return this.ausweisnummerField;
            }
            set {
                this.ausweisnummerField = value;
                this.RaisePropertyChanged("ausweisnummer");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public SprachtestdetailsDTZ detailsDTZ {
            get {
                return this.detailsDTZField;
            }
            set {
                this.detailsDTZField = value;
                this.RaisePropertyChanged("detailsDTZ");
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
