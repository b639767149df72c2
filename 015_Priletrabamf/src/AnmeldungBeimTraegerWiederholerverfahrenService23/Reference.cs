namespace Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Transaktionssteuerung/2.0")]
    public class Transaktionssteuerung : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string herstellerField;
        
        private string produktField;
        
        private string versionField;
        
        private string benutzerField;
        
        private string mandantField;
        
        private string fortzusetzendeTransaktionField;
        
        private bool nurSynchronField;
        
        private bool nurSynchronFieldSpecified;
        
        private bool nurValidierenField;
        
        private bool nurValidierenFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string hersteller {
            get {
                return this.herstellerField;
            }
            set {
                this.herstellerField = value;
                this.RaisePropertyChanged("hersteller");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string produkt {
            get {
                return this.produktField;
            }
            set {
                this.produktField = value;
                this.RaisePropertyChanged("produkt");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
                this.RaisePropertyChanged("version");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string benutzer {
            get {
                return this.benutzerField;
            }
            set {
                this.benutzerField = value;
                this.RaisePropertyChanged("benutzer");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string mandant {
            get {
                return this.mandantField;
            }
            set {
                this.mandantField = value;
                this.RaisePropertyChanged("mandant");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string fortzusetzendeTransaktion {
            get {
                return this.fortzusetzendeTransaktionField;
            }
            set {
                this.fortzusetzendeTransaktionField = value;
                this.RaisePropertyChanged("fortzusetzendeTransaktion");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool nurSynchron {
            get {
                return this.nurSynchronField;
            }
            set {
                this.nurSynchronField = value;
                this.RaisePropertyChanged("nurSynchron");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool nurValidieren {
            get {
                return this.nurValidierenField;
            }
            set {
                this.nurValidierenField = value;
                this.RaisePropertyChanged("nurValidieren");
            }
        }
        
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/2.3")]
    public class AnmeldungbeimTraegerWiederholerverfahrenOutputMessage : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Transaktionsdaten transaktionsdatenField;
        
        private string bamfAktenzeichenField;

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
        public string bamfAktenzeichen {
            get {
                return this.bamfAktenzeichenField;
            }
            set {
                this.bamfAktenzeichenField = value;
                this.RaisePropertyChanged("bamfAktenzeichen");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnahmeEinschraenkung/2.3")]
    public class TeilnahmeEinschraenkung : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string wochentagField;
        
        private string[] zeitlicheEinschraenkungField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string wochentag {
            get {
                return this.wochentagField;
            }
            set {
                this.wochentagField = value;
                this.RaisePropertyChanged("wochentag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("zeitlicheEinschraenkung", Order=1)]
        public string[] zeitlicheEinschraenkung {
            get {
                return this.zeitlicheEinschraenkungField;
            }
            set {
                this.zeitlicheEinschraenkungField = value;
                this.RaisePropertyChanged("zeitlicheEinschraenkung");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KurstraegerIdentifikation/2.0")]
    public class KurstraegerIdentifikation : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string kennungField;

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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TraegeranmeldungWiederholerverfahren/2.3")]
    public class TraegeranmeldungWiederholerverfahren : object, System.ComponentModel.INotifyPropertyChanged {
        
        private KurstraegerIdentifikation traegerField;
        
        private System.DateTime anmeldedatumField;
        
        private bool angabeKiBeField;
        
        private bool angabeKiBeFieldSpecified;
        
        private bool angabeEinschraenkungField;
        
        private bool angabeEinschraenkungFieldSpecified;
        
        private TeilnahmeEinschraenkung[] teilnahmeEinschraenkungField;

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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime anmeldedatum {
            get {
                return this.anmeldedatumField;
            }
            set {
                this.anmeldedatumField = value;
                this.RaisePropertyChanged("anmeldedatum");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool angabeKiBe {
            get {
                return this.angabeKiBeField;
            }
            set {
                this.angabeKiBeField = value;
                this.RaisePropertyChanged("angabeKiBe");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool angabeKiBeSpecified {
            get {
                return this.angabeKiBeFieldSpecified;
            }
            set {
                this.angabeKiBeFieldSpecified = value;
                this.RaisePropertyChanged("angabeKiBeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool angabeEinschraenkung {
            get {
                return this.angabeEinschraenkungField;
            }
            set {
                this.angabeEinschraenkungField = value;
                this.RaisePropertyChanged("angabeEinschraenkung");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool angabeEinschraenkungSpecified {
            get {
                return this.angabeEinschraenkungFieldSpecified;
            }
            set {
                this.angabeEinschraenkungFieldSpecified = value;
                this.RaisePropertyChanged("angabeEinschraenkungSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnahmeEinschraenkung", Order=4)]
        public TeilnahmeEinschraenkung[] teilnahmeEinschraenkung {
            get {
                return this.teilnahmeEinschraenkungField;
            }
            set {
                this.teilnahmeEinschraenkungField = value;
                this.RaisePropertyChanged("teilnahmeEinschraenkung");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Adresse/2.0")]
    public class Adresse : object, System.ComponentModel.INotifyPropertyChanged {
        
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
        public string strasse {
            get {
                return this.strasseField;
            }
            set {
                this.strasseField = value;
                this.RaisePropertyChanged("strasse");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string hausnummer {
            get {
                return this.hausnummerField;
            }
            set {
                this.hausnummerField = value;
                this.RaisePropertyChanged("hausnummer");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string postfach {
            get {
                return this.postfachField;
            }
            set {
                this.postfachField = value;
                this.RaisePropertyChanged("postfach");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string careOf {
            get {
                return this.careOfField;
            }
            set {
                this.careOfField = value;
                this.RaisePropertyChanged("careOf");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string plz {
            get {
                return this.plzField;
            }
            set {
                this.plzField = value;
                this.RaisePropertyChanged("plz");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ort {
            get {
                return this.ortField;
            }
            set {
                this.ortField = value;
                this.RaisePropertyChanged("ort");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string adresszusatz {
            get {
                return this.adresszusatzField;
            }
            set {
                this.adresszusatzField = value;
                this.RaisePropertyChanged("adresszusatz");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string bundesland {
            get {
                return this.bundeslandField;
            }
            set {
                this.bundeslandField = value;
                this.RaisePropertyChanged("bundesland");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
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
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Personendaten/2.0")]
    public class Personendaten : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string familiennameField;
        
        private string vornameField;
        
        private string geburtsdatumField;
        
        private string geschlechtField;
        
        private Adresse wohnadresseField;
        
        private Adresse postadresseField;
        
        private string geburtsortField;
        
        private Staat[] staatsangehoerigkeitField;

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
        public Adresse wohnadresse {
            get {
                return this.wohnadresseField;
            }
            set {
                this.wohnadresseField = value;
                this.RaisePropertyChanged("wohnadresse");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Adresse postadresse {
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AnmeldungBeimTraegerWiederholerverfahrenClient : System.ServiceModel.ClientBase<AnmeldungBeimTraegerWiederholerverfahren>, AnmeldungBeimTraegerWiederholerverfahren {
        
        public AnmeldungBeimTraegerWiederholerverfahrenClient() {
        }
        
        public AnmeldungBeimTraegerWiederholerverfahrenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Anmeldung beim Kursträger für eine Weiterbildungsmaßnahme beim Wiederholerverfahren (Belegung)
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.teilnehmerAnmeldenResponse Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungBeimTraegerWiederholerverfahren.teilnehmerAnmelden(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.teilnehmerAnmeldenRequest request) {
            return base.Channel.teilnehmerAnmelden(request);
        }
        
        public Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungbeimTraegerWiederholerverfahrenOutputMessage teilnehmerAnmelden(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungBeimTraegerWiederholerverfahrenInputMessage teilnehmerWiederholerverfahren) {
            Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.teilnehmerAnmeldenRequest inValue = new Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.teilnehmerAnmeldenRequest();
            inValue.teilnehmerWiederholerverfahren = teilnehmerWiederholerverfahren;
            Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.teilnehmerAnmeldenResponse retVal = ((Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungBeimTraegerWiederholerverfahren)(this)).teilnehmerAnmelden(inValue);
            return retVal.result;
        }
        
        /// <summary>
        /// Anmeldung beim Kursträger für eine Weiterbildungsmaßnahme beim Wiederholerverfahren (Belegung)
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.teilnehmerAnmeldenResponse> Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungBeimTraegerWiederholerverfahren.teilnehmerAnmeldenAsync(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.teilnehmerAnmeldenRequest request) {
            return base.Channel.teilnehmerAnmeldenAsync(request);
        }
        
        public System.Threading.Tasks.Task<Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.teilnehmerAnmeldenResponse> teilnehmerAnmeldenAsync(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungBeimTraegerWiederholerverfahrenInputMessage teilnehmerWiederholerverfahren) {
            Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.teilnehmerAnmeldenRequest inValue = new Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.teilnehmerAnmeldenRequest();
            inValue.teilnehmerWiederholerverfahren = teilnehmerWiederholerverfahren;
            return ((Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungBeimTraegerWiederholerverfahren)(this)).teilnehmerAnmeldenAsync(inValue);
        }
    }
}

namespace Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.3")]
    public class AnmeldungBeimTraegerErstverfahrenInputMessage : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Transaktionssteuerung transaktionssteuerungField;
        
        private TeilnehmerIdentifikation teilnehmerField;
        
        private Personendaten teilnehmerdatenField;
        
        private TraegeranmeldungErstverfahren anmeldedatenField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung {
            get {
                return this.transaktionssteuerungField;
            }
            set {
                this.transaktionssteuerungField = value;
                this.RaisePropertyChanged("transaktionssteuerung");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TeilnehmerIdentifikation teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
                this.RaisePropertyChanged("teilnehmer");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Personendaten teilnehmerdaten {
            get {
                return this.teilnehmerdatenField;
            }
            set {
                this.teilnehmerdatenField = value;
                this.RaisePropertyChanged("teilnehmerdaten");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public TraegeranmeldungErstverfahren anmeldedaten {
            get {
                return this.anmeldedatenField;
            }
            set {
                this.anmeldedatenField = value;
                this.RaisePropertyChanged("anmeldedaten");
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
