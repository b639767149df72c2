namespace Raldero.bamf.inge.TeilnehmerAuskunftService20 {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AbschlussAuskunft/2.0")]
    public class AbschlussAuskunft : object, System.ComponentModel.INotifyPropertyChanged {

        private SprachtestergebnisAuskunft[] sprachtestField;

        private NachweisB1Auskunft[] b1NachweisField;

        private OKurstestergebnisAuskunft[] oKurstestField;

        [System.Xml.Serialization.XmlElementAttribute("sprachtest", Order=0)]
        public SprachtestergebnisAuskunft[] sprachtest {
            get {
                return this.sprachtestField;
            }
            set {
                this.sprachtestField = value;
                this.RaisePropertyChanged("sprachtest");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("b1Nachweis", Order=1)]
        public NachweisB1Auskunft[] b1Nachweis {
            get {
                return this.b1NachweisField;
            }
            set {
                this.b1NachweisField = value;
                this.RaisePropertyChanged("b1Nachweis");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("oKurstest", Order=2)]
        public OKurstestergebnisAuskunft[] oKurstest {
            get {
                return this.oKurstestField;
            }
            set {
                this.oKurstestField = value;
                this.RaisePropertyChanged("oKurstest");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittBesuchAuskunft/2.0")]
    public class KursabschnittBesuchAuskunft : object, System.ComponentModel.INotifyPropertyChanged {

        private string kursabschnittField;

        private System.DateTime kursabschnittBeginnField;

        private System.DateTime kursabschnittEndeField;

        private bool kursabschnittEndeFieldSpecified;

        private AdresseAuskunft kursortField;

        private bool abgerechnetField;

        private int stundenAnwesendField;

        private bool stundenAnwesendFieldSpecified;

        private int fehlstundenEntschuldigtField;

        private bool fehlstundenEntschuldigtFieldSpecified;

        private int fehlstundenUnentschuldigtField;

        private bool fehlstundenUnentschuldigtFieldSpecified;

        private string fehlstundenWechselField;

        private bool abrechnungKostenbefreitField;

        private bool abrechnungKostenbefreitFieldSpecified;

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

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AdresseAuskunft kursort {
            get {
                return this.kursortField;
            }
            set {
                this.kursortField = value;
                this.RaisePropertyChanged("kursort");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool abgerechnet {
            get {
                return this.abgerechnetField;
            }
            set {
                this.abgerechnetField = value;
                this.RaisePropertyChanged("abgerechnet");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int stundenAnwesend {
            get {
                return this.stundenAnwesendField;
            }
            set {
                this.stundenAnwesendField = value;
                this.RaisePropertyChanged("stundenAnwesend");
            }
        }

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

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int fehlstundenEntschuldigt {
            get {
                return this.fehlstundenEntschuldigtField;
            }
            set {
                this.fehlstundenEntschuldigtField = value;
                this.RaisePropertyChanged("fehlstundenEntschuldigt");
            }
        }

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

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int fehlstundenUnentschuldigt {
            get {
                return this.fehlstundenUnentschuldigtField;
            }
            set {
                this.fehlstundenUnentschuldigtField = value;
                this.RaisePropertyChanged("fehlstundenUnentschuldigt");
            }
        }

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

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string fehlstundenWechsel {
            get {
                return this.fehlstundenWechselField;
            }
            set {
                this.fehlstundenWechselField = value;
                this.RaisePropertyChanged("fehlstundenWechsel");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool abrechnungKostenbefreit {
            get {
                return this.abrechnungKostenbefreitField;
            }
            set {
                this.abrechnungKostenbefreitField = value;
                this.RaisePropertyChanged("abrechnungKostenbefreit");
            }
        }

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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AdresseAuskunft/2.0")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbesuchAuskunft/2.0")]
    public class KursbesuchAuskunft : object, System.ComponentModel.INotifyPropertyChanged {

        private KurstraegerAuskunft traegerField;

        private string kursartField;

        private System.DateTime kursbeginnField;

        private string kurskennungField;

        private KursabschnittBesuchAuskunft[] kursabschnittBesuchField;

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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KontingentAuskunft/2.0")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnahmeAuskunft/2.0")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TraegeranmeldungWiederholerverfahrenAuskunft/2.0")]
    public class TraegeranmeldungWiederholerverfahrenAuskunft : object, System.ComponentModel.INotifyPropertyChanged {

        private KurstraegerAuskunft traegerField;

        private System.DateTime anmeldedatumField;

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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/EinstufungstestAuskunft/2.0")]
    public class EinstufungstestAuskunft : object, System.ComponentModel.INotifyPropertyChanged {

        private KurstraegerAuskunft traegerField;

        private System.DateTime testdatumField;

        private string empfohleneKursartField;

        private string empfohlenerKursabschnittField;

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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TraegeranmeldungErstverfahrenAuskunft/2.0")]
    public class TraegeranmeldungErstverfahrenAuskunft : object, System.ComponentModel.INotifyPropertyChanged {

        private KurstraegerAuskunft traegerField;

        private System.DateTime anmeldedatumField;

        private string bildungsstandField;

        private int anzahlSchuljahreField;

        private bool anzahlSchuljahreFieldSpecified;

        private string schreibkundigkeitField;

        private bool einstufungstestVerzichtbarField;

        private EinstufungstestAuskunft einstufungstestdatenField;

        private bool einstufungstestZentralisiertField;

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
        public EinstufungstestAuskunft einstufungstestdaten {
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KontaktAuskunft/2.0")]
    public class KontaktAuskunft : object, System.ComponentModel.INotifyPropertyChanged {

        private string artField;

        private string informationField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
                this.RaisePropertyChanged("art");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string information {
            get {
                return this.informationField;
            }
            set {
                this.informationField = value;
                this.RaisePropertyChanged("information");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/BehoerdeAuskunft/2.0")]
    public class BehoerdeAuskunft : object, System.ComponentModel.INotifyPropertyChanged {

        private string artField;

        private string kennungField;

        private string bezeichnungField;

        private AdresseAuskunft anschriftField;

        private KontaktAuskunft[] kontaktField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
                this.RaisePropertyChanged("art");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string kennung {
            get {
                return this.kennungField;
            }
            set {
                this.kennungField = value;
                this.RaisePropertyChanged("kennung");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
                this.RaisePropertyChanged("bezeichnung");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AdresseAuskunft anschrift {
            get {
                return this.anschriftField;
            }
            set {
                this.anschriftField = value;
                this.RaisePropertyChanged("anschrift");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("kontakt", Order=4)]
        public KontaktAuskunft[] kontakt {
            get {
                return this.kontaktField;
            }
            set {
                this.kontaktField = value;
                this.RaisePropertyChanged("kontakt");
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
