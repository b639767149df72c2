using System.Xml.Serialization;
using System.ComponentModel;

namespace Raldero.bamf.inge.TeilnehmerAuskunftService12 {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Transaktionssteuerung/1.0")]
    public partial class Transaktionssteuerung : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string benutzerField;
        
        private string mandantField;
        
        private string fortzusetzendeTransaktionField;
        
        private bool nurSynchronField;
        
        private bool nurSynchronFieldSpecified;
        
        private bool nurValidierenField;
        
        private bool nurValidierenFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer {
            get {
                return this.benutzerField;
            }
            set {
                this.benutzerField = value;
                this.RaisePropertyChanged("benutzer");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string mandant {
            get {
                return this.mandantField;
            }
            set {
                this.mandantField = value;
                this.RaisePropertyChanged("mandant");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string fortzusetzendeTransaktion {
            get {
                return this.fortzusetzendeTransaktionField;
            }
            set {
                this.fortzusetzendeTransaktionField = value;
                this.RaisePropertyChanged("fortzusetzendeTransaktion");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool nurSynchron {
            get {
                return this.nurSynchronField;
            }
            set {
                this.nurSynchronField = value;
                this.RaisePropertyChanged("nurSynchron");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurSynchronSpecified {
            get {
                return this.nurSynchronFieldSpecified;
            }
            set {
                this.nurSynchronFieldSpecified = value;
                this.RaisePropertyChanged("nurSynchronSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool nurValidieren {
            get {
                return this.nurValidierenField;
            }
            set {
                this.nurValidierenField = value;
                this.RaisePropertyChanged("nurValidieren");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurValidierenSpecified {
            get {
                return this.nurValidierenFieldSpecified;
            }
            set {
                this.nurValidierenFieldSpecified = value;
                this.RaisePropertyChanged("nurValidierenSpecified");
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
