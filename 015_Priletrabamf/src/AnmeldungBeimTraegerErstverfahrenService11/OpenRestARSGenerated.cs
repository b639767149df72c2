namespace Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11 {
    
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Staat/1.0")]
    public class Staat : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codeField;
        
        public string Name {
            get {
                if ((int.TryParse(code, out var c) && States.ContainsKey(c))) {
                    return States[c];
                }
                return code;
            }
        }
        
        public override string ToString() {
            return Name;
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
                this.RaisePropertyChanged("code");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        public static System.Collections.Generic.Dictionary<int, string> States = new System.Collections.Generic.Dictionary<int, string>();
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/1.1")]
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

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Transaktionssteuerung/1.0")]
    public class Transaktionssteuerung : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string benutzerField;
        
        private string mandantField;
        
        private string fortzusetzendeTransaktionField;
        
        private bool nurSynchronField;
        
        private bool nurSynchronFieldSpecified;
        
        private bool nurValidierenField;
        
        private bool nurValidierenFieldSpecified;
        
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

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Meldung/1.0")]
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

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Transaktionsdaten/1.0")]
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

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/1.1")]
    public class AnmeldungBeimTraegerErstverfahrenOutputMessage : object, System.ComponentModel.INotifyPropertyChanged {
        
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
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Einstufungstest/1.0")]
    public class Einstufungstest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private KurstraegerIdentifikation traegerField;
        
        private System.DateTime testdatumField;
        
        private string empfohleneKursartField;
        
        private string empfohlenerKursabschnittField;
        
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
        public System.DateTime testdatum {
            get {
                return this.testdatumField;
            }
            set {
                this.testdatumField = value;
                this.RaisePropertyChanged("testdatum");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string empfohleneKursart {
            get {
                return this.empfohleneKursartField;
            }
            set {
                this.empfohleneKursartField = value;
                this.RaisePropertyChanged("empfohleneKursart");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string empfohlenerKursabschnitt {
            get {
                return this.empfohlenerKursabschnittField;
            }
            set {
                this.empfohlenerKursabschnittField = value;
                this.RaisePropertyChanged("empfohlenerKursabschnitt");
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
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KurstraegerIdentifikation/1.0")]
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
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TraegeranmeldungErstverfahren/1.1")]
    public class TraegeranmeldungErstverfahren : object, System.ComponentModel.INotifyPropertyChanged {
        
        private KurstraegerIdentifikation traegerField;
        
        private System.DateTime anmeldedatumField;
        
        private string bildungsstandField;
        
        private int anzahlSchuljahreField;
        
        private bool anzahlSchuljahreFieldSpecified;
        
        private string schreibkundigkeitField;
        
        private bool einstufungstestVerzichtbarField;
        
        private Einstufungstest einstufungstestdatenField;
        
        private bool einstufungstestZentralisiertField;
        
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
        public string bildungsstand {
            get {
                return this.bildungsstandField;
            }
            set {
                this.bildungsstandField = value;
                this.RaisePropertyChanged("bildungsstand");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int anzahlSchuljahre {
            get {
                return this.anzahlSchuljahreField;
            }
            set {
                this.anzahlSchuljahreField = value;
                this.RaisePropertyChanged("anzahlSchuljahre");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlSchuljahreSpecified {
            get {
                return this.anzahlSchuljahreFieldSpecified;
            }
            set {
                this.anzahlSchuljahreFieldSpecified = value;
                this.RaisePropertyChanged("anzahlSchuljahreSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string schreibkundigkeit {
            get {
                return this.schreibkundigkeitField;
            }
            set {
                this.schreibkundigkeitField = value;
                this.RaisePropertyChanged("schreibkundigkeit");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool einstufungstestVerzichtbar {
            get {
                return this.einstufungstestVerzichtbarField;
            }
            set {
                this.einstufungstestVerzichtbarField = value;
                this.RaisePropertyChanged("einstufungstestVerzichtbar");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public Einstufungstest einstufungstestdaten {
            get {
                return this.einstufungstestdatenField;
            }
            set {
                this.einstufungstestdatenField = value;
                this.RaisePropertyChanged("einstufungstestdaten");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool einstufungstestZentralisiert {
            get {
                return this.einstufungstestZentralisiertField;
            }
            set {
                this.einstufungstestZentralisiertField = value;
                this.RaisePropertyChanged("einstufungstestZentralisiert");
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
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Adresse/1.0")]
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
}
