using System.Xml.Serialization;
using System.ComponentModel;

namespace Raldero.bamf.inge.TeilnehmerAuskunftService12 {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbesuchAuskunft/1.1")]
    public partial class KursbesuchAuskunft : object, System.ComponentModel.INotifyPropertyChanged {
        
        private KurstraegerAuskunft traegerField;
        
        private string kursartField;
        
        private System.DateTime kursbeginnField;
        
        private string kurskennungField;
        
        private KursabschnittBesuchAuskunft[] kursabschnittBesuchField;
        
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
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string kursart {
            get {
                return this.kursartField;
            }
            set {
                this.kursartField = value;
                this.RaisePropertyChanged("kursart");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=2)]
        public System.DateTime kursbeginn {
            get {
                return this.kursbeginnField;
            }
            set {
                this.kursbeginnField = value;
                this.RaisePropertyChanged("kursbeginn");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string kurskennung {
            get {
                return this.kurskennungField;
            }
            set {
                this.kurskennungField = value;
                this.RaisePropertyChanged("kurskennung");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("kursabschnittBesuch", Order=4)]
        public KursabschnittBesuchAuskunft[] kursabschnittBesuch {
            get {
                return this.kursabschnittBesuchField;
            }
            set {
                this.kursabschnittBesuchField = value;
                this.RaisePropertyChanged("kursabschnittBesuch");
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
