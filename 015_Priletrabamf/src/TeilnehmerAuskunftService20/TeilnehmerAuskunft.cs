namespace Raldero.bamf.inge.TeilnehmerAuskunftService20 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnahmeberechtigungAuskunft/2.0")]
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

        private BehoerdeAuskunft ausstellendeBehoerdeField;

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
        public BehoerdeAuskunft ausstellendeBehoerde {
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
    
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/FruehererName/2.0")]
    public class FruehererName : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("name");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/PersonendatenAuskunft/2.0")]
    public class PersonendatenAuskunft : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string familiennameField;
        
        private string vornameField;
        
        private string geburtsdatumField;
        
        private string geschlechtField;
        
        private AdresseAuskunft wohnadresseField;
        
        private AdresseAuskunft postadresseField;
        
        private string geburtsortField;
        
        private Staat[] staatsangehoerigkeitField;
        
        private FruehererName[] fruehererNameField;
        
        private string zustaendigeRSTField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string familienname {
            get {
                return this.familiennameField;
            }
            set {
                this.familiennameField = value;
                this.RaisePropertyChanged("familienname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
                this.RaisePropertyChanged("vorname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
                this.RaisePropertyChanged("geburtsdatum");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string geschlecht {
            get {
                return this.geschlechtField;
            }
            set {
                this.geschlechtField = value;
                this.RaisePropertyChanged("geschlecht");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public AdresseAuskunft wohnadresse {
            get {
                return this.wohnadresseField;
            }
            set {
                this.wohnadresseField = value;
                this.RaisePropertyChanged("wohnadresse");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public AdresseAuskunft postadresse {
            get {
                return this.postadresseField;
            }
            set {
                this.postadresseField = value;
                this.RaisePropertyChanged("postadresse");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string geburtsort {
            get {
                return this.geburtsortField;
            }
            set {
                this.geburtsortField = value;
                this.RaisePropertyChanged("geburtsort");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("staatsangehoerigkeit", Order=7)]
        public Staat[] staatsangehoerigkeit {
            get {
                return this.staatsangehoerigkeitField;
            }
            set {
                this.staatsangehoerigkeitField = value;
                this.RaisePropertyChanged("staatsangehoerigkeit");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("fruehererName", Order=8)]
        public FruehererName[] fruehererName {
            get {
                return this.fruehererNameField;
            }
            set {
                this.fruehererNameField = value;
                this.RaisePropertyChanged("fruehererName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string zustaendigeRST {
            get {
                return this.zustaendigeRSTField;
            }
            set {
                this.zustaendigeRSTField = value;
                this.RaisePropertyChanged("zustaendigeRST");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftDaten/2.0")]
    public class TeilnehmerAuskunftDaten : object, System.ComponentModel.INotifyPropertyChanged {
        
        private PersonendatenAuskunft teilnehmerdatenField;
        
        private TeilnahmeberechtigungAuskunft[] teilnahmeberechtigungField;
        
        private TraegeranmeldungErstverfahrenAuskunft traegeranmeldungErstverfahrenField;
        
        private TraegeranmeldungWiederholerverfahrenAuskunft traegeranmeldungWiederholerVerfahrenField;
        
        private TeilnahmeAuskunft teilnahmeField;
        
        private AbschlussAuskunft abschlussField;
        
        private BehoerdeAuskunft verpflichtungAustellendeStelleField;
        
        private BehoerdeAuskunft[] weitereVerpflichtendeStelleField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PersonendatenAuskunft teilnehmerdaten {
            get {
                return this.teilnehmerdatenField;
            }
            set {
                this.teilnehmerdatenField = value;
                this.RaisePropertyChanged("teilnehmerdaten");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnahmeberechtigung", Order=1)]
        public TeilnahmeberechtigungAuskunft[] teilnahmeberechtigung {
            get {
                return this.teilnahmeberechtigungField;
            }
            set {
                this.teilnahmeberechtigungField = value;
                this.RaisePropertyChanged("teilnahmeberechtigung");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public TraegeranmeldungErstverfahrenAuskunft traegeranmeldungErstverfahren {
            get {
                return this.traegeranmeldungErstverfahrenField;
            }
            set {
                this.traegeranmeldungErstverfahrenField = value;
                this.RaisePropertyChanged("traegeranmeldungErstverfahren");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public TraegeranmeldungWiederholerverfahrenAuskunft traegeranmeldungWiederholerVerfahren {
            get {
                return this.traegeranmeldungWiederholerVerfahrenField;
            }
            set {
                this.traegeranmeldungWiederholerVerfahrenField = value;
                this.RaisePropertyChanged("traegeranmeldungWiederholerVerfahren");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public TeilnahmeAuskunft teilnahme {
            get {
                return this.teilnahmeField;
            }
            set {
                this.teilnahmeField = value;
                this.RaisePropertyChanged("teilnahme");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public AbschlussAuskunft abschluss {
            get {
                return this.abschlussField;
            }
            set {
                this.abschlussField = value;
                this.RaisePropertyChanged("abschluss");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public BehoerdeAuskunft verpflichtungAustellendeStelle {
            get {
                return this.verpflichtungAustellendeStelleField;
            }
            set {
                this.verpflichtungAustellendeStelleField = value;
                this.RaisePropertyChanged("verpflichtungAustellendeStelle");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("weitereVerpflichtendeStelle", Order=7)]
        public BehoerdeAuskunft[] weitereVerpflichtendeStelle {
            get {
                return this.weitereVerpflichtendeStelleField;
            }
            set {
                this.weitereVerpflichtendeStelleField = value;
                this.RaisePropertyChanged("weitereVerpflichtendeStelle");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Meldung/2.0")]
    public class Meldung : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string kennungField;
        
        private string meldungField;
        
        private string beschreibungField;
        
        private long sequenzField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung {
            get {
                return this.kennungField;
            }
            set {
                this.kennungField = value;
                this.RaisePropertyChanged("kennung");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string meldung {
            get {
                return this.meldungField;
            }
            set {
                this.meldungField = value;
                this.RaisePropertyChanged("meldung");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
                this.RaisePropertyChanged("beschreibung");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long sequenz {
            get {
                return this.sequenzField;
            }
            set {
                this.sequenzField = value;
                this.RaisePropertyChanged("sequenz");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Transaktionsdaten/2.0")]
    public class Transaktionsdaten : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string kennungField;
        
        private Meldung[] meldungField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung {
            get {
                return this.kennungField;
            }
            set {
                this.kennungField = value;
                this.RaisePropertyChanged("kennung");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung {
            get {
                return this.meldungField;
            }
            set {
                this.meldungField = value;
                this.RaisePropertyChanged("meldung");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/2.0")]
    public class TeilnehmerAuskunftOutputMessage : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Transaktionsdaten transaktionsdatenField;
        
        private TeilnehmerAuskunftDaten teilnehmerAuskunftDatenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionsdaten transaktionsdaten {
            get {
                return this.transaktionsdatenField;
            }
            set {
                this.transaktionsdatenField = value;
                this.RaisePropertyChanged("transaktionsdaten");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TeilnehmerAuskunftDaten teilnehmerAuskunftDaten {
            get {
                return this.teilnehmerAuskunftDatenField;
            }
            set {
                this.teilnehmerAuskunftDatenField = value;
                this.RaisePropertyChanged("teilnehmerAuskunftDaten");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerIdentifikation/2.0")]
    public class TeilnehmerIdentifikation : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string aktenzeichenField;
        
        private string geburtsdatumField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string aktenzeichen {
            get {
                return this.aktenzeichenField;
            }
            set {
                this.aktenzeichenField = value;
                this.RaisePropertyChanged("aktenzeichen");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
                this.RaisePropertyChanged("geburtsdatum");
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
