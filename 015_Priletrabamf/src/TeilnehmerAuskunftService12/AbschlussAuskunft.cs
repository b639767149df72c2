using System.Xml.Serialization;
using System.ComponentModel;

namespace Raldero.bamf.inge.TeilnehmerAuskunftService12 {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AbschlussAuskunft/1.0")]
    public partial class AbschlussAuskunft : object, System.ComponentModel.INotifyPropertyChanged {
        
        private SprachtestergebnisAuskunft[] sprachtestField;
        
        private NachweisB1Auskunft[] b1NachweisField;
        
        private OKurstestergebnisAuskunft[] oKurstestField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sprachtest", Order=0)]
        public SprachtestergebnisAuskunft[] sprachtest {
            get {
                return this.sprachtestField;
            }
            set {
                this.sprachtestField = value;
                this.RaisePropertyChanged("sprachtest");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("b1Nachweis", Order=1)]
        public NachweisB1Auskunft[] b1Nachweis {
            get {
                return this.b1NachweisField;
            }
            set {
                this.b1NachweisField = value;
                this.RaisePropertyChanged("b1Nachweis");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("oKurstest", Order=2)]
        public OKurstestergebnisAuskunft[] oKurstest {
            get {
                return this.oKurstestField;
            }
            set {
                this.oKurstestField = value;
                this.RaisePropertyChanged("oKurstest");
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
