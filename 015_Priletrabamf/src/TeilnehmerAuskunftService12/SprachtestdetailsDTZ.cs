using System.Xml.Serialization;
using System.ComponentModel;

namespace Raldero.bamf.inge.TeilnehmerAuskunftService12 {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestdetailsDTZ/1.0")]
    public partial class SprachtestdetailsDTZ : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string ergebnisHoerenField;
        
        private string ergebnisSchreibenField;
        
        private string ergebnisSprechenField;
        
        private decimal fertigkeitHoerenField;
        
        private decimal fertigkeitSchreibenField;
        
        private decimal fertigkeitSprechenField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ergebnisHoeren {
            get {
                return this.ergebnisHoerenField;
            }
            set {
                this.ergebnisHoerenField = value;
                this.RaisePropertyChanged("ergebnisHoeren");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ergebnisSchreiben {
            get {
                return this.ergebnisSchreibenField;
            }
            set {
                this.ergebnisSchreibenField = value;
                this.RaisePropertyChanged("ergebnisSchreiben");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ergebnisSprechen {
            get {
                return this.ergebnisSprechenField;
            }
            set {
                this.ergebnisSprechenField = value;
                this.RaisePropertyChanged("ergebnisSprechen");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal fertigkeitHoeren {
            get {
                return this.fertigkeitHoerenField;
            }
            set {
                this.fertigkeitHoerenField = value;
                this.RaisePropertyChanged("fertigkeitHoeren");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal fertigkeitSchreiben {
            get {
                return this.fertigkeitSchreibenField;
            }
            set {
                this.fertigkeitSchreibenField = value;
                this.RaisePropertyChanged("fertigkeitSchreiben");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal fertigkeitSprechen {
            get {
                return this.fertigkeitSprechenField;
            }
            set {
                this.fertigkeitSprechenField = value;
                this.RaisePropertyChanged("fertigkeitSprechen");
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
