namespace Raldero.bamf.inge.Data
{
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/KursGesamt/2.0")]
    public class KursGesamt : object, System.ComponentModel.INotifyPropertyChanged
    {

        private KursträgerIdentifikation traegerField;

        private string kursartField;

        private string[] zusatzangabeField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public KursträgerIdentifikation traeger
        {
            get
            {
                return this.traegerField;
            }
            set
            {
                this.traegerField = value;
                this.RaisePropertyChanged("traeger");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string kursart
        {
            get
            {
                return this.kursartField;
            }
            set
            {
                this.kursartField = value;
                this.RaisePropertyChanged("kursart");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("zusatzangabe", Order = 2)]
        public string[] zusatzangabe
        {
            get
            {
                return this.zusatzangabeField;
            }
            set
            {
                this.zusatzangabeField = value;
                this.RaisePropertyChanged("zusatzangabe");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/KursIdentifikation/2.0")]
    public class KursIdentifikation : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string kennungField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string kennung
        {
            get
            {
                return this.kennungField;
            }
            set
            {
                this.kennungField = value;
                this.RaisePropertyChanged("kennung");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/KursortIdentifikation/1.0")]
    public class KursortIdentifikation : object
    {

        private string kennungField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string kennung
        {
            get
            {
                return this.kennungField;
            }
            set
            {
                this.kennungField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/KursortAenderung/2.0")]
    public class KursortÄnderung : object, System.ComponentModel.INotifyPropertyChanged
    {

        private System.DateTime gueltigAbField;

        private KursortIdentifikation kursortField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 0)]
        public System.DateTime gueltigAb
        {
            get
            {
                return this.gueltigAbField;
            }
            set
            {
                this.gueltigAbField = value;
                this.RaisePropertyChanged("gueltigAb");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public KursortIdentifikation kursort
        {
            get
            {
                return this.kursortField;
            }
            set
            {
                this.kursortField = value;
                this.RaisePropertyChanged("kursort");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }


    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/KursVerlauf/2.3")]
    public class KursVerlauf : object
    {

        private KursortIdentifikation kursortField;

        private string angabeKursformField;

        private string[] angabeBarrierefreiheitField;

        private bool angabeKiBeField;

        private bool angabeKiBeFieldSpecified;

        private Abschnitt[] abschnittPlanungField;

        private Unterrichtszeit[] unterrichtszeitenField;

        private Kursunterbrechung[] unterbrechungenField;

        private bool unterbrechungInSchulferienField;

        private bool unterbrechungInSchulferienFieldSpecified;

        private TeilnehmerIdentifikation[] teilnehmerField;

        private int maximaleAnzahlTNField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public KursortIdentifikation kursort
        {
            get
            {
                return this.kursortField;
            }
            set
            {
                this.kursortField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string angabeKursform
        {
            get
            {
                return this.angabeKursformField;
            }
            set
            {
                this.angabeKursformField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("angabeBarrierefreiheit", Order = 2)]
        public string[] angabeBarrierefreiheit
        {
            get
            {
                return this.angabeBarrierefreiheitField;
            }
            set
            {
                this.angabeBarrierefreiheitField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public bool angabeKiBe
        {
            get
            {
                return this.angabeKiBeField;
            }
            set
            {
                this.angabeKiBeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool angabeKiBeSpecified
        {
            get
            {
                return this.angabeKiBeFieldSpecified;
            }
            set
            {
                this.angabeKiBeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("abschnittPlanung", Order = 4)]
        public Abschnitt[] abschnittPlanung
        {
            get
            {
                return this.abschnittPlanungField;
            }
            set
            {
                this.abschnittPlanungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("unterrichtszeiten", Order = 5)]
        public Unterrichtszeit[] unterrichtszeiten
        {
            get
            {
                return this.unterrichtszeitenField;
            }
            set
            {
                this.unterrichtszeitenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("unterbrechungen", Order = 6)]
        public Kursunterbrechung[] unterbrechungen
        {
            get
            {
                return this.unterbrechungenField;
            }
            set
            {
                this.unterbrechungenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public bool unterbrechungInSchulferien
        {
            get
            {
                return this.unterbrechungInSchulferienField;
            }
            set
            {
                this.unterbrechungInSchulferienField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unterbrechungInSchulferienSpecified
        {
            get
            {
                return this.unterbrechungInSchulferienFieldSpecified;
            }
            set
            {
                this.unterbrechungInSchulferienFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order = 8)]
        public TeilnehmerIdentifikation[] teilnehmer
        {
            get
            {
                return this.teilnehmerField;
            }
            set
            {
                this.teilnehmerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public int maximaleAnzahlTN
        {
            get
            {
                return this.maximaleAnzahlTNField;
            }
            set
            {
                this.maximaleAnzahlTNField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/Kursdaten/1.0")]
    public class Kursdaten : object
    {

        private KursträgerIdentifikation traegerField;

        private string kursartField;

        private KursortIdentifikation kursortField;

        private ModulplanungDaten[] modulplanungField;

        private System.DateTime voraussichtlichesKursendeField;

        private bool voraussichtlichesKursendeFieldSpecified;

        private int maximaleAnzahlTNField;

        private string[] zusatzangabeField;

        private Kursunterbrechung[] unterbrechungenField;

        private bool unterbrechungInSchulferienField;

        private bool unterbrechungInSchulferienFieldSpecified;

        private Unterrichtszeit[] unterrichtszeitenField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public KursträgerIdentifikation traeger
        {
            get
            {
                return this.traegerField;
            }
            set
            {
                this.traegerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string kursart
        {
            get
            {
                return this.kursartField;
            }
            set
            {
                this.kursartField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public KursortIdentifikation kursort
        {
            get
            {
                return this.kursortField;
            }
            set
            {
                this.kursortField = value;
            }
        }

        [System.Obsolete("Ab 1.3 (01.11.2017) nicht mehr erforderlich.")]
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 4)]
        public System.DateTime voraussichtlichesKursende
        {
            get
            {
                return this.voraussichtlichesKursendeField;
            }
            set
            {
                this.voraussichtlichesKursendeField = value;
            }
        }

        [System.Obsolete("Ab 1.3 (01.11.2017) nicht mehr erforderlich.")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool voraussichtlichesKursendeSpecified
        {
            get
            {
                return this.voraussichtlichesKursendeFieldSpecified;
            }
            set
            {
                this.voraussichtlichesKursendeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public int maximaleAnzahlTN
        {
            get
            {
                return this.maximaleAnzahlTNField;
            }
            set
            {
                this.maximaleAnzahlTNField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("modulplanung", Order = 5)]
        public ModulplanungDaten[] modulplanung
        {
            get
            {
                return this.modulplanungField;
            }
            set
            {
                this.modulplanungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("zusatzangabe", Order = 6)]
        public string[] zusatzangabe
        {
            get
            {
                return this.zusatzangabeField;
            }
            set
            {
                this.zusatzangabeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("unterbrechungen", Order = 2)]
        public Kursunterbrechung[] unterbrechungen
        {
            get
            {
                return this.unterbrechungenField;
            }
            set
            {
                this.unterbrechungenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public bool unterbrechungInSchulferien
        {
            get
            {
                return this.unterbrechungInSchulferienField;
            }
            set
            {
                this.unterbrechungInSchulferienField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unterbrechungInSchulferienSpecified
        {
            get
            {
                return this.unterbrechungInSchulferienFieldSpecified;
            }
            set
            {
                this.unterbrechungInSchulferienFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("unterrichtszeiten", Order = 9)]
        public Unterrichtszeit[] unterrichtszeiten
        {
            get
            {
                return this.unterrichtszeitenField;
            }
            set
            {
                this.unterrichtszeitenField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/LiDPersonSelbstzahlend/2.3")]
    public class LiDPersonSelbstzahlend : object
    {

        private string kennungField;

        private PersonendatenSelbstzahlend personenDatenField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string kennung
        {
            get
            {
                return this.kennungField;
            }
            set
            {
                this.kennungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public PersonendatenSelbstzahlend personenDaten
        {
            get
            {
                return this.personenDatenField;
            }
            set
            {
                this.personenDatenField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/Kursteilnehmer/1.0")]
    public class Kursteilnehmer : TeilnehmerIdentifikation
    {

        private decimal fahrtkostenVorauszahlungBetragField;

        private bool fahrtkostenVorauszahlungBetragFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public decimal fahrtkostenVorauszahlungBetrag
        {
            get
            {
                return this.fahrtkostenVorauszahlungBetragField;
            }
            set
            {
                this.fahrtkostenVorauszahlungBetragField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fahrtkostenVorauszahlungBetragSpecified
        {
            get
            {
                return this.fahrtkostenVorauszahlungBetragFieldSpecified;
            }
            set
            {
                this.fahrtkostenVorauszahlungBetragFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/KursbesuchAuskunft/1.0")]
    public class KursbesuchAuskunft : object
    {

        private KursträgerAuskunft traegerField;

        private string kursartField;

        private System.DateTime kursbeginnField;

        private string kurskennungField;

        private KursabschnittBesuchAuskunft[] kursabschnittBesuchField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public KursträgerAuskunft traeger
        {
            get
            {
                return this.traegerField;
            }
            set
            {
                this.traegerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string kursart
        {
            get
            {
                return this.kursartField;
            }
            set
            {
                this.kursartField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 2)]
        public System.DateTime kursbeginn
        {
            get
            {
                return this.kursbeginnField;
            }
            set
            {
                this.kursbeginnField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string kurskennung
        {
            get
            {
                return this.kurskennungField;
            }
            set
            {
                this.kurskennungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("kursabschnittBesuch", Order = 4)]
        public KursabschnittBesuchAuskunft[] kursabschnittBesuch
        {
            get
            {
                return this.kursabschnittBesuchField;
            }
            set
            {
                this.kursabschnittBesuchField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/Kursbeginnmeldung/1.1")]
    public class Kursbeginnmeldung : object
    {

        private Kursdaten kursdatenField;

        private string beginnMitKursabschnittField;

        private LehrkraftIdentifikation[] kursleiterField;

        private LehrmittelIdentifikation[] lehrmittelField;

        private Unterrichtszeit[] unterrichtszeitenField;

        private Kursunterbrechung[] unterbrechungenField;

        private bool unterbrechungInSchulferienField;

        private bool unterbrechungInSchulferienFieldSpecified;

        private Kursteilnehmer[] teilnehmerField;

        private int gesamteAnzahlTNField;

        private int anzahlTNNiederschwelligField;

        private bool anzahlTNNiederschwelligFieldSpecified;

        private System.DateTime kursbeginnField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 2)]
        public System.DateTime kursbeginn
        {
            get
            {
                return this.kursbeginnField;
            }
            set
            {
                this.kursbeginnField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public Kursdaten kursdaten
        {
            get
            {
                return this.kursdatenField;
            }
            set
            {
                this.kursdatenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string beginnMitKursabschnitt
        {
            get
            {
                return this.beginnMitKursabschnittField;
            }
            set
            {
                this.beginnMitKursabschnittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("kursleiter", Order = 3)]
        public LehrkraftIdentifikation[] kursleiter
        {
            get
            {
                return this.kursleiterField;
            }
            set
            {
                this.kursleiterField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("lehrmittel", Order = 4)]
        public LehrmittelIdentifikation[] lehrmittel
        {
            get
            {
                return this.lehrmittelField;
            }
            set
            {
                this.lehrmittelField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order = 7)]
        public Kursteilnehmer[] teilnehmer
        {
            get
            {
                return this.teilnehmerField;
            }
            set
            {
                this.teilnehmerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public int gesamteAnzahlTN
        {
            get
            {
                return this.gesamteAnzahlTNField;
            }
            set
            {
                this.gesamteAnzahlTNField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public int anzahlTNNiederschwellig
        {
            get
            {
                return this.anzahlTNNiederschwelligField;
            }
            set
            {
                this.anzahlTNNiederschwelligField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlTNNiederschwelligSpecified
        {
            get
            {
                return this.anzahlTNNiederschwelligFieldSpecified;
            }
            set
            {
                this.anzahlTNNiederschwelligFieldSpecified = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Kursbeginn : Kursabschnittsbeginn
    {

        private KursGesamt kursField;

        private int anzahlTNNiederschwelligField;

        private bool anzahlTNNiederschwelligFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public KursGesamt kurs
        {
            get
            {
                return this.kursField;
            }
            set
            {
                this.kursField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public int anzahlTNNiederschwellig
        {
            get
            {
                return this.anzahlTNNiederschwelligField;
            }
            set
            {
                this.anzahlTNNiederschwelligField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlTNNiederschwelligSpecified
        {
            get
            {
                return this.anzahlTNNiederschwelligFieldSpecified;
            }
            set
            {
                this.anzahlTNNiederschwelligFieldSpecified = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/KursGesamtAuskunft/2.1")]
    public class KursGesamtAuskunft : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string kursartField;

        private string[] zusatzangabeField;

        private System.DateTime beginnField;

        private KursortÄnderung[] kursortAenderungenField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string kursart
        {
            get
            {
                return this.kursartField;
            }
            set
            {
                this.kursartField = value;
                this.RaisePropertyChanged("kursart");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("zusatzangabe", Order = 1)]
        public string[] zusatzangabe
        {
            get
            {
                return this.zusatzangabeField;
            }
            set
            {
                this.zusatzangabeField = value;
                this.RaisePropertyChanged("zusatzangabe");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 2)]
        public System.DateTime beginn
        {
            get
            {
                return this.beginnField;
            }
            set
            {
                this.beginnField = value;
                this.RaisePropertyChanged("beginn");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("kursortAenderungen", Order = 3)]
        public KursortÄnderung[] kursortAenderungen
        {
            get
            {
                return this.kursortAenderungenField;
            }
            set
            {
                this.kursortAenderungenField = value;
                this.RaisePropertyChanged("kursortAenderungen");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/LiDPruefungAuskunft/2.3")]
    public class LiDPrüfungAuskunft : LiDPrüfung
    {

        private bool unterlagenVerschicktField;

        private TeilnehmerIdentifikation[] gefoerdertField;

        private LiDPersonSelbstzahlend[] selbstzahlendField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public bool unterlagenVerschickt
        {
            get
            {
                return this.unterlagenVerschicktField;
            }
            set
            {
                this.unterlagenVerschicktField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("gefoerdert", Order = 1)]
        public TeilnehmerIdentifikation[] gefoerdert
        {
            get
            {
                return this.gefoerdertField;
            }
            set
            {
                this.gefoerdertField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("selbstzahlend", Order = 2)]
        public LiDPersonSelbstzahlend[] selbstzahlend
        {
            get
            {
                return this.selbstzahlendField;
            }
            set
            {
                this.selbstzahlendField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/KurstraegerAuskunft/1.0")]
    public class KursträgerAuskunft : object
    {

        private string kennungField;

        private string nameField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string kennung
        {
            get
            {
                return this.kennungField;
            }
            set
            {
                this.kennungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/Kursplanung/2.0")]
    public class Kursplanung : object
    {

        private KursGesamt allgemeinField;

        private KursVerlauf verlaufField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public KursGesamt allgemein
        {
            get
            {
                return this.allgemeinField;
            }
            set
            {
                this.allgemeinField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public KursVerlauf verlauf
        {
            get
            {
                return this.verlaufField;
            }
            set
            {
                this.verlaufField = value;
            }
        }
    }


    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/LiDPruefungIdentifikation/2.3")]
    public class LiDPrüfungIdentifikation : object
    {

        private string kennungField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string kennung
        {
            get
            {
                return this.kennungField;
            }
            set
            {
                this.kennungField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/Kursunterbrechung/1.0")]
    public class Kursunterbrechung : object
    {

        private System.DateTime vonField;

        private System.DateTime bisField;

        private string grundField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 0)]
        public System.DateTime von
        {
            get
            {
                return this.vonField;
            }
            set
            {
                this.vonField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 1)]
        public System.DateTime bis
        {
            get
            {
                return this.bisField;
            }
            set
            {
                this.bisField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string grund
        {
            get
            {
                return this.grundField;
            }
            set
            {
                this.grundField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/LehrkraftIdentifikation/1.0")]
    public class LehrkraftIdentifikation : object
    {

        private string kennungField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string kennung
        {
            get
            {
                return this.kennungField;
            }
            set
            {
                this.kennungField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/LehrmittelIdentifikation/1.0")]
    public class LehrmittelIdentifikation : object
    {

        private string kennungField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string kennung
        {
            get
            {
                return this.kennungField;
            }
            set
            {
                this.kennungField = value;
            }
        }
    }

    public class LiDPrüfung
    {
        private KursträgerIdentifikation kurstraegerField;
        private DateTime datumField;
        private string uhrzeitField;
        private KursortIdentifikation pruefungsortField;
        private string raumnummerField;
        private StandortIdentifikation lieferungStandortField;
        private RechnungStandortIdentifikation rechnungStandortField;
        private string[] emailField;

        [XmlElement(Order = 0)]
        public KursträgerIdentifikation kurstraeger
        {
            get { return kurstraegerField; }
            set { kurstraegerField = value; }
        }

        [XmlElement(DataType = "date", Order = 1)]
        public DateTime datum
        {
            get { return datumField; }
            set { datumField = value; }
        }

        [XmlElement(Order = 2)]
        public string uhrzeit
        {
            get { return uhrzeitField; }
            set { uhrzeitField = value; }
        }

        [XmlElement(Order = 3)]
        public KursortIdentifikation pruefungsort
        {
            get { return pruefungsortField; }
            set { pruefungsortField = value; }
        }

        [XmlElement(Order = 4)]
        public string raumnummer
        {
            get { return raumnummerField; }
            set { raumnummerField = value; }
        }

        [XmlElement(Order = 5)]
        public StandortIdentifikation lieferungStandort
        {
            get { return lieferungStandortField; }
            set { lieferungStandortField = value; }
        }

        [XmlElement(Order = 6)]
        public RechnungStandortIdentifikation rechnungStandort
        {
            get { return rechnungStandortField; }
            set { rechnungStandortField = value; }
        }

        [XmlElement("email", Order = 7)]
        public string[] email
        {
            get { return emailField; }
            set { emailField = value; }
        }
    }

    public class KursplanungDaten
    {
        private Kursdaten kursdatenField;
        private TeilnehmerIdentifikation[] teilnehmerField;

        [XmlElement(Order = 0)]
        public Kursdaten kursdaten
        {
            get { return this.kursdatenField; }
            set { this.kursdatenField = value; }
        }

        [XmlElement("teilnehmer", Order = 1)]
        public TeilnehmerIdentifikation[] teilnehmer
        {
            get { return this.teilnehmerField; }
            set { this.teilnehmerField = value; }
        }
    }

    public class KursträgerIdentifikation
    {
        private string kennungField;

        [XmlElement(Order = 0)]
        public string kennung
        {
            get { return this.kennungField; }
            set { this.kennungField = value; }
        }
    }
}
