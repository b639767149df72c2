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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AdresseAuskunft/1.0")]
    public class AdresseAuskunft : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string bevollmaechtigterField;

        private string strasseField;

        private string hausnummerField;

        private string postfachField;

        private string careOfField;

        private string plzField;

        private string ortField;

        private string adresszusatzField;

        private string bundeslandField;

        private Staat staatField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bevollmaechtigter {
            get {
                return this.bevollmaechtigterField;
            }
            set {
                this.bevollmaechtigterField = value;
                this.RaisePropertyChanged("bevollmaechtigter");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string strasse {
            get {
                return this.strasseField;
            }
            set {
                this.strasseField = value;
                this.RaisePropertyChanged("strasse");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string hausnummer {
            get {
                return this.hausnummerField;
            }
            set {
                this.hausnummerField = value;
                this.RaisePropertyChanged("hausnummer");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string postfach {
            get {
                return this.postfachField;
            }
            set {
                this.postfachField = value;
                this.RaisePropertyChanged("postfach");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string careOf {
            get {
                return this.careOfField;
            }
            set {
                this.careOfField = value;
                this.RaisePropertyChanged("careOf");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string plz {
            get {
                return this.plzField;
            }
            set {
                this.plzField = value;
                this.RaisePropertyChanged("plz");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string ort {
            get {
                return this.ortField;
            }
            set {
                this.ortField = value;
                this.RaisePropertyChanged("ort");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string adresszusatz {
            get {
                return this.adresszusatzField;
            }
            set {
                this.adresszusatzField = value;
                this.RaisePropertyChanged("adresszusatz");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string bundesland {
            get {
                return this.bundeslandField;
            }
            set {
                this.bundeslandField = value;
                this.RaisePropertyChanged("bundesland");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public Staat staat {
            get {
                return this.staatField;
            }
            set {
                this.staatField = value;
                this.RaisePropertyChanged("staat");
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
