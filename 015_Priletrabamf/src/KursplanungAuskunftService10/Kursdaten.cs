namespace Raldero.bamf.inge.KursplanungAuskunftService10 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Kursdaten/1.2")]
    public class Kursdaten : object, System.ComponentModel.INotifyPropertyChanged {
        private KurstraegerIdentifikation traegerField;

        private string kursartField;

        private KursortIdentifikation kursortField;

        private ModulplanungDaten[] modulplanungField;

        private Unterrichtszeit[] unterrichtszeitenField;

        private Kursunterbrechung[] unterbrechungenField;

        private bool unterbrechungInSchulferienField;

        private bool unterbrechungInSchulferienFieldSpecified;

        private int maximaleAnzahlTNField;

        private string[] zusatzangabeField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KurstraegerIdentifikation traeger {
            get {
                return this.traegerField;
            }
            set {
                this.traegerField = value;
                this.RaisePropertyChanged("traeger");
            }
        }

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

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KursortIdentifikation kursort {
            get {
                return this.kursortField;
            }
            set {
                this.kursortField = value;
                this.RaisePropertyChanged("kursort");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("modulplanung", Order=3)]
        public ModulplanungDaten[] modulplanung {
            get {
                return this.modulplanungField;
            }
            set {
                this.modulplanungField = value;
                this.RaisePropertyChanged("modulplanung");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("unterrichtszeiten", Order=4)]
        public Unterrichtszeit[] unterrichtszeiten {
            get {
                return this.unterrichtszeitenField;
            }
            set {
                this.unterrichtszeitenField = value;
                this.RaisePropertyChanged("unterrichtszeiten");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("unterbrechungen", Order=5)]
        public Kursunterbrechung[] unterbrechungen {
            get {
                return this.unterbrechungenField;
            }
            set {
                this.unterbrechungenField = value;
                this.RaisePropertyChanged("unterbrechungen");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool unterbrechungInSchulferien {
            get {
                return this.unterbrechungInSchulferienField;
            }
            set {
                this.unterbrechungInSchulferienField = value;
                this.RaisePropertyChanged("unterbrechungInSchulferien");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unterbrechungInSchulferienSpecified {
            get {
                return this.unterbrechungInSchulferienFieldSpecified;
            }
            set {
                this.unterbrechungInSchulferienFieldSpecified = value;
                this.RaisePropertyChanged("unterbrechungInSchulferienSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int maximaleAnzahlTN {
            get {
                return this.maximaleAnzahlTNField;
            }
            set {
                this.maximaleAnzahlTNField = value;
                this.RaisePropertyChanged("maximaleAnzahlTN");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("zusatzangabe", Order=8)]
        public string[] zusatzangabe {
            get {
                return this.zusatzangabeField;
            }
            set {
                this.zusatzangabeField = value;
                this.RaisePropertyChanged("zusatzangabe");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler? propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
