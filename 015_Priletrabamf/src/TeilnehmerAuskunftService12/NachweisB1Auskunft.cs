using System.Xml.Serialization;
using System.ComponentModel;

namespace Raldero.bamf.inge.TeilnehmerAuskunftService12 {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/NachweisB1Auskunft/1.0")]
    public partial class NachweisB1Auskunft : object, System.ComponentModel.INotifyPropertyChanged {
        
        private KurstraegerAuskunft traegerField;
        
        private System.DateTime erfassungsdatumField;
        
        private string ausweisnummerField;
        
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
        public System.DateTime erfassungsdatum {
            get {
                return this.erfassungsdatumField;
            }
            set {
                this.erfassungsdatumField = value;
                this.RaisePropertyChanged("erfassungsdatum");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ausweisnummer {
            get {
                return this.ausweisnummerField;
            }
            set {
                this.ausweisnummerField = value;
                this.RaisePropertyChanged("ausweisnummer");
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
