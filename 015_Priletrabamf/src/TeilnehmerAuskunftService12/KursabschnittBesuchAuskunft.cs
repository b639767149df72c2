using System.Xml.Serialization;
using System.ComponentModel;

namespace Raldero.bamf.inge.TeilnehmerAuskunftService12 {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittBesuchAuskunft/1.1")]
    public partial class KursabschnittBesuchAuskunft : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string kursabschnittField;
        
        private System.DateTime kursabschnittBeginnField;
        
        private System.DateTime kursabschnittEndeField;
        
        private bool kursabschnittEndeFieldSpecified;
        
        private bool abgerechnetField;
        
        private int stundenAnwesendField;
        
        private bool stundenAnwesendFieldSpecified;
        
        private int fehlstundenEntschuldigtField;
        
        private bool fehlstundenEntschuldigtFieldSpecified;
        
        private int fehlstundenUnentschuldigtField;
        
        private bool fehlstundenUnentschuldigtFieldSpecified;
        
        private int fehlstundenWechselField;
        
        private bool fehlstundenWechselFieldSpecified;
        
        private bool abrechnungKostenbefreitField;
        
        private bool abrechnungKostenbefreitFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kursabschnitt {
            get {
                return this.kursabschnittField;
            }
            set {
                this.kursabschnittField = value;
                this.RaisePropertyChanged("kursabschnitt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime kursabschnittBeginn {
            get {
                return this.kursabschnittBeginnField;
            }
            set {
                this.kursabschnittBeginnField = value;
                this.RaisePropertyChanged("kursabschnittBeginn");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=2)]
        public System.DateTime kursabschnittEnde {
            get {
                return this.kursabschnittEndeField;
            }
            set {
                this.kursabschnittEndeField = value;
                this.RaisePropertyChanged("kursabschnittEnde");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool kursabschnittEndeSpecified {
            get {
                return this.kursabschnittEndeFieldSpecified;
            }
            set {
                this.kursabschnittEndeFieldSpecified = value;
                this.RaisePropertyChanged("kursabschnittEndeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool abgerechnet {
            get {
                return this.abgerechnetField;
            }
            set {
                this.abgerechnetField = value;
                this.RaisePropertyChanged("abgerechnet");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int stundenAnwesend {
            get {
                return this.stundenAnwesendField;
            }
            set {
                this.stundenAnwesendField = value;
                this.RaisePropertyChanged("stundenAnwesend");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stundenAnwesendSpecified {
            get {
                return this.stundenAnwesendFieldSpecified;
            }
            set {
                this.stundenAnwesendFieldSpecified = value;
                this.RaisePropertyChanged("stundenAnwesendSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int fehlstundenEntschuldigt {
            get {
                return this.fehlstundenEntschuldigtField;
            }
            set {
                this.fehlstundenEntschuldigtField = value;
                this.RaisePropertyChanged("fehlstundenEntschuldigt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fehlstundenEntschuldigtSpecified {
            get {
                return this.fehlstundenEntschuldigtFieldSpecified;
            }
            set {
                this.fehlstundenEntschuldigtFieldSpecified = value;
                this.RaisePropertyChanged("fehlstundenEntschuldigtSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int fehlstundenUnentschuldigt {
            get {
                return this.fehlstundenUnentschuldigtField;
            }
            set {
                this.fehlstundenUnentschuldigtField = value;
                this.RaisePropertyChanged("fehlstundenUnentschuldigt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fehlstundenUnentschuldigtSpecified {
            get {
                return this.fehlstundenUnentschuldigtFieldSpecified;
            }
            set {
                this.fehlstundenUnentschuldigtFieldSpecified = value;
                this.RaisePropertyChanged("fehlstundenUnentschuldigtSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int fehlstundenWechsel {
            get {
                return this.fehlstundenWechselField;
            }
            set {
                this.fehlstundenWechselField = value;
                this.RaisePropertyChanged("fehlstundenWechsel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fehlstundenWechselSpecified {
            get {
                return this.fehlstundenWechselFieldSpecified;
            }
            set {
                this.fehlstundenWechselFieldSpecified = value;
                this.RaisePropertyChanged("fehlstundenWechselSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool abrechnungKostenbefreit {
            get {
                return this.abrechnungKostenbefreitField;
            }
            set {
                this.abrechnungKostenbefreitField = value;
                this.RaisePropertyChanged("abrechnungKostenbefreit");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool abrechnungKostenbefreitSpecified {
            get {
                return this.abrechnungKostenbefreitFieldSpecified;
            }
            set {
                this.abrechnungKostenbefreitFieldSpecified = value;
                this.RaisePropertyChanged("abrechnungKostenbefreitSpecified");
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
