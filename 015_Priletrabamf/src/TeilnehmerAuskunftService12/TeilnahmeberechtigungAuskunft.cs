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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnahmeberechtigungAuskunft/1.0")]
    public class TeilnahmeberechtigungAuskunft : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string bamfAktenzeichenField;

        private string artField;

        private System.DateTime bestaetigungVomField;

        private System.DateTime berechtigungBisField;

        private bool berechtigungBisFieldSpecified;

        private bool giltUnbefristetField;

        private System.DateTime stornierungsdatumField;

        private bool stornierungsdatumFieldSpecified;

        private bool berechtigungNurOKursField;

        private bool berechtigungNurOKursFieldSpecified;

        private bool verpflichtungNurSprachkursField;

        private bool verpflichtungNurSprachkursFieldSpecified;

        private bool automatischeKostenbefreiungField;

        private bool automatischeKostenbefreiungFieldSpecified;

        private string ausstellendeBehoerdeField;

        private string externesAktenzeichenField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bamfAktenzeichen {
            get {
                return this.bamfAktenzeichenField;
            }
            set {
                this.bamfAktenzeichenField = value;
                this.RaisePropertyChanged("bamfAktenzeichen");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
                this.RaisePropertyChanged("art");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=2)]
        public System.DateTime bestaetigungVom {
            get {
                return this.bestaetigungVomField;
            }
            set {
                this.bestaetigungVomField = value;
                this.RaisePropertyChanged("bestaetigungVom");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=3)]
        public System.DateTime berechtigungBis {
            get {
                return this.berechtigungBisField;
            }
            set {
                this.berechtigungBisField = value;
                this.RaisePropertyChanged("berechtigungBis");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool berechtigungBisSpecified {
            get {
                return this.berechtigungBisFieldSpecified;
            }
            set {
                this.berechtigungBisFieldSpecified = value;
                this.RaisePropertyChanged("berechtigungBisSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool giltUnbefristet {
            get {
                return this.giltUnbefristetField;
            }
            set {
                this.giltUnbefristetField = value;
                this.RaisePropertyChanged("giltUnbefristet");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=5)]
        public System.DateTime stornierungsdatum {
            get {
                return this.stornierungsdatumField;
            }
            set {
                this.stornierungsdatumField = value;
                this.RaisePropertyChanged("stornierungsdatum");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stornierungsdatumSpecified {
            get {
                return this.stornierungsdatumFieldSpecified;
            }
            set {
                this.stornierungsdatumFieldSpecified = value;
                this.RaisePropertyChanged("stornierungsdatumSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool berechtigungNurOKurs {
            get {
                return this.berechtigungNurOKursField;
            }
            set {
                this.berechtigungNurOKursField = value;
                this.RaisePropertyChanged("berechtigungNurOKurs");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool berechtigungNurOKursSpecified {
            get {
                return this.berechtigungNurOKursFieldSpecified;
            }
            set {
                this.berechtigungNurOKursFieldSpecified = value;
                this.RaisePropertyChanged("berechtigungNurOKursSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool verpflichtungNurSprachkurs {
            get {
                return this.verpflichtungNurSprachkursField;
            }
            set {
                this.verpflichtungNurSprachkursField = value;
                this.RaisePropertyChanged("verpflichtungNurSprachkurs");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool verpflichtungNurSprachkursSpecified {
            get {
                return this.verpflichtungNurSprachkursFieldSpecified;
            }
            set {
                this.verpflichtungNurSprachkursFieldSpecified = value;
                this.RaisePropertyChanged("verpflichtungNurSprachkursSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool automatischeKostenbefreiung {
            get {
                return this.automatischeKostenbefreiungField;
            }
            set {
                this.automatischeKostenbefreiungField = value;
                this.RaisePropertyChanged("automatischeKostenbefreiung");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool automatischeKostenbefreiungSpecified {
            get {
                return this.automatischeKostenbefreiungFieldSpecified;
            }
            set {
                this.automatischeKostenbefreiungFieldSpecified = value;
                this.RaisePropertyChanged("automatischeKostenbefreiungSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string ausstellendeBehoerde {
            get {
                return this.ausstellendeBehoerdeField;
            }
            set {
                this.ausstellendeBehoerdeField = value;
                this.RaisePropertyChanged("ausstellendeBehoerde");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string externesAktenzeichen {
            get {
                return this.externesAktenzeichenField;
            }
            set {
                this.externesAktenzeichenField = value;
                this.RaisePropertyChanged("externesAktenzeichen");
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
