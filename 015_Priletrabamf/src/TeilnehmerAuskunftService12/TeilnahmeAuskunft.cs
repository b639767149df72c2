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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnahmeAuskunft/1.1")]
    public class TeilnahmeAuskunft : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string kursbesuchHinweisField;

        private KontingentAuskunft kontingentInfoField;

        private KursbesuchAuskunft[] kursbesuchField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kursbesuchHinweis {
            get {
                return this.kursbesuchHinweisField;
            }
            set {
                this.kursbesuchHinweisField = value;
                this.RaisePropertyChanged("kursbesuchHinweis");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KontingentAuskunft kontingentInfo {
            get {
                return this.kontingentInfoField;
            }
            set {
                this.kontingentInfoField = value;
                this.RaisePropertyChanged("kontingentInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("kursbesuch", Order=2)]
        public KursbesuchAuskunft[] kursbesuch {
            get {
                return this.kursbesuchField;
            }
            set {
                this.kursbesuchField = value;
                this.RaisePropertyChanged("kursbesuch");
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
