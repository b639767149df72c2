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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KontingentAuskunft/1.0")]
    public class KontingentAuskunft : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int sprachstundenVerfuegbarErstverfahrenField;

        private bool sprachstundenVerfuegbarErstverfahrenFieldSpecified;

        private int sprachstundenVerbrauchtErstverfahrenField;

        private bool sprachstundenVerbrauchtErstverfahrenFieldSpecified;

        private int sprachstundenVerfuegbarWhVerfahrenField;

        private bool sprachstundenVerfuegbarWhVerfahrenFieldSpecified;

        private int sprachstundenVerbrauchtWhVerfahrenField;

        private bool sprachstundenVerbrauchtWhVerfahrenFieldSpecified;

        private bool oKursStundenVerbrauchtField;

        private bool oKursStundenVerbrauchtFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int sprachstundenVerfuegbarErstverfahren {
            get {
                return this.sprachstundenVerfuegbarErstverfahrenField;
            }
            set {
                this.sprachstundenVerfuegbarErstverfahrenField = value;
                this.RaisePropertyChanged("sprachstundenVerfuegbarErstverfahren");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sprachstundenVerfuegbarErstverfahrenSpecified {
            get {
                return this.sprachstundenVerfuegbarErstverfahrenFieldSpecified;
            }
            set {
                this.sprachstundenVerfuegbarErstverfahrenFieldSpecified = value;
                this.RaisePropertyChanged("sprachstundenVerfuegbarErstverfahrenSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int sprachstundenVerbrauchtErstverfahren {
            get {
                return this.sprachstundenVerbrauchtErstverfahrenField;
            }
            set {
                this.sprachstundenVerbrauchtErstverfahrenField = value;
                this.RaisePropertyChanged("sprachstundenVerbrauchtErstverfahren");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sprachstundenVerbrauchtErstverfahrenSpecified {
            get {
                return this.sprachstundenVerbrauchtErstverfahrenFieldSpecified;
            }
            set {
                this.sprachstundenVerbrauchtErstverfahrenFieldSpecified = value;
                this.RaisePropertyChanged("sprachstundenVerbrauchtErstverfahrenSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int sprachstundenVerfuegbarWhVerfahren {
            get {
                return this.sprachstundenVerfuegbarWhVerfahrenField;
            }
            set {
                this.sprachstundenVerfuegbarWhVerfahrenField = value;
                this.RaisePropertyChanged("sprachstundenVerfuegbarWhVerfahren");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sprachstundenVerfuegbarWhVerfahrenSpecified {
            get {
                return this.sprachstundenVerfuegbarWhVerfahrenFieldSpecified;
            }
            set {
                this.sprachstundenVerfuegbarWhVerfahrenFieldSpecified = value;
                this.RaisePropertyChanged("sprachstundenVerfuegbarWhVerfahrenSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int sprachstundenVerbrauchtWhVerfahren {
            get {
                return this.sprachstundenVerbrauchtWhVerfahrenField;
            }
            set {
                this.sprachstundenVerbrauchtWhVerfahrenField = value;
                this.RaisePropertyChanged("sprachstundenVerbrauchtWhVerfahren");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sprachstundenVerbrauchtWhVerfahrenSpecified {
            get {
                return this.sprachstundenVerbrauchtWhVerfahrenFieldSpecified;
            }
            set {
                this.sprachstundenVerbrauchtWhVerfahrenFieldSpecified = value;
                this.RaisePropertyChanged("sprachstundenVerbrauchtWhVerfahrenSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool oKursStundenVerbraucht {
            get {
                return this.oKursStundenVerbrauchtField;
            }
            set {
                this.oKursStundenVerbrauchtField = value;
                this.RaisePropertyChanged("oKursStundenVerbraucht");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool oKursStundenVerbrauchtSpecified {
            get {
                return this.oKursStundenVerbrauchtFieldSpecified;
            }
            set {
                this.oKursStundenVerbrauchtFieldSpecified = value;
                this.RaisePropertyChanged("oKursStundenVerbrauchtSpecified");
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
