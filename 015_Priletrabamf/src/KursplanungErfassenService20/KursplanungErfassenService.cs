using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Raldero.bamf.inge.KursplanungErfassenService20
{
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Transaktionsdaten/2.0")]
    public class Transaktionsdaten : INotifyPropertyChanged
    {

        private string kennungField;

        private Meldung[] meldungField;

        [XmlElement(Order = 0)]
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

        [XmlElement("meldung", Order = 1)]
        public Meldung[] meldung
        {
            get
            {
                return this.meldungField;
            }
            set
            {
                this.meldungField = value;
                this.RaisePropertyChanged("meldung");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    ///  Ausgabenachricht der Transaktion KursplanungErfassen V2.0
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.0")]
    public class KursplanungErfassenOutputMessage : INotifyPropertyChanged
    {

        private Transaktionsdaten transaktionsdatenField;

        private KursIdentifikation kursField;

        [XmlElement(Order = 0)]
        public Transaktionsdaten transaktionsdaten
        {
            get
            {
                return this.transaktionsdatenField;
            }
            set
            {
                this.transaktionsdatenField = value;
                this.RaisePropertyChanged("transaktionsdaten");
            }
        }

        [XmlElement(Order = 1)]
        public KursIdentifikation kurs
        {
            get
            {
                return this.kursField;
            }
            set
            {
                this.kursField = value;
                this.RaisePropertyChanged("kurs");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    ///  Kennung eines Teilnehmers
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://bamf.bund.de/InGeOnline/TeilnehmerIdentifikation/2.0")]
    public class TeilnehmerIdentifikation : INotifyPropertyChanged
    {

        private string aktenzeichenField;

        private string geburtsdatumField;

        [XmlElement(Order = 0)]
        public string aktenzeichen
        {
            get
            {
                return this.aktenzeichenField;
            }
            set
            {
                this.aktenzeichenField = value;
                this.RaisePropertyChanged("aktenzeichen");
            }
        }

        [XmlElement(Order = 1)]
        public string geburtsdatum
        {
            get
            {
                return this.geburtsdatumField;
            }
            set
            {
                this.geburtsdatumField = value;
                this.RaisePropertyChanged("geburtsdatum");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    ///  Unterbrechungen des Kurses
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Kursunterbrechung/2.0")]
    public class Kursunterbrechung : INotifyPropertyChanged
    {

        private System.DateTime vonField;

        private System.DateTime bisField;

        private string grundField;

        [XmlElement(DataType = "date", Order = 0)]
        public System.DateTime von
        {
            get
            {
                return this.vonField;
            }
            set
            {
                this.vonField = value;
                this.RaisePropertyChanged("von");
            }
        }

        [XmlElement(DataType = "date", Order = 1)]
        public System.DateTime bis
        {
            get
            {
                return this.bisField;
            }
            set
            {
                this.bisField = value;
                this.RaisePropertyChanged("bis");
            }
        }

        [XmlElement(Order = 2)]
        public string grund
        {
            get
            {
                return this.grundField;
            }
            set
            {
                this.grundField = value;
                this.RaisePropertyChanged("grund");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    ///  Unterrichtszeiten des Kurses
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Unterrichtszeit/2.0")]
    public class Unterrichtszeit : INotifyPropertyChanged
    {

        private string wochentagField;

        private string vonField;

        private string bisField;

        private string pauseVonField;

        private string pauseBisField;

        private int stundenzahlField;

        [XmlElement(Order = 0)]
        public string wochentag
        {
            get
            {
                return this.wochentagField;
            }
            set
            {
                this.wochentagField = value;
                this.RaisePropertyChanged("wochentag");
            }
        }

        [XmlElement(Order = 1)]
        public string von
        {
            get
            {
                return this.vonField;
            }
            set
            {
                this.vonField = value;
                this.RaisePropertyChanged("von");
            }
        }

        [XmlElement(Order = 2)]
        public string bis
        {
            get
            {
                return this.bisField;
            }
            set
            {
                this.bisField = value;
                this.RaisePropertyChanged("bis");
            }
        }

        [XmlElement(Order = 3)]
        public string pauseVon
        {
            get
            {
                return this.pauseVonField;
            }
            set
            {
                this.pauseVonField = value;
                this.RaisePropertyChanged("pauseVon");
            }
        }

        [XmlElement(Order = 4)]
        public string pauseBis
        {
            get
            {
                return this.pauseBisField;
            }
            set
            {
                this.pauseBisField = value;
                this.RaisePropertyChanged("pauseBis");
            }
        }

        [XmlElement(Order = 5)]
        public int stundenzahl
        {
            get
            {
                return this.stundenzahlField;
            }
            set
            {
                this.stundenzahlField = value;
                this.RaisePropertyChanged("stundenzahl");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    ///  Abschnitt der Kursplanung
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Abschnitt/2.0")]
    public class Abschnitt : INotifyPropertyChanged
    {

        private string kursabschnittField;

        private System.DateTime beginnField;

        private System.DateTime endeField;

        [XmlElement(Order = 0)]
        public string kursabschnitt
        {
            get
            {
                return this.kursabschnittField;
            }
            set
            {
                this.kursabschnittField = value;
                this.RaisePropertyChanged("kursabschnitt");
            }
        }

        [XmlElement(DataType = "date", Order = 1)]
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

        [XmlElement(DataType = "date", Order = 2)]
        public System.DateTime ende
        {
            get
            {
                return this.endeField;
            }
            set
            {
                this.endeField = value;
                this.RaisePropertyChanged("ende");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    ///  Kennung des Kursortes
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://bamf.bund.de/InGeOnline/KursortIdentifikation/2.0")]
    public class KursortIdentifikation : INotifyPropertyChanged
    {

        private string kennungField;

        [XmlElement(Order = 0)]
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

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    ///  Kursverlauf
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://bamf.bund.de/InGeOnline/KursVerlauf/2.0")]
    public class KursVerlauf : INotifyPropertyChanged
    {

        private KursortIdentifikation kursortField;

        private Abschnitt[] abschnittPlanungField;

        private Unterrichtszeit[] unterrichtszeitenField;

        private Kursunterbrechung[] unterbrechungenField;

        private bool unterbrechungInSchulferienField;

        private bool unterbrechungInSchulferienFieldSpecified;

        private TeilnehmerIdentifikation[] teilnehmerField;

        private int maximaleAnzahlTNField;

        [XmlElement(Order = 0)]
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

        [XmlElement("abschnittPlanung", Order = 1)]
        public Abschnitt[] abschnittPlanung
        {
            get
            {
                return this.abschnittPlanungField;
            }
            set
            {
                this.abschnittPlanungField = value;
                this.RaisePropertyChanged("abschnittPlanung");
            }
        }

        [XmlElement("unterrichtszeiten", Order = 2)]
        public Unterrichtszeit[] unterrichtszeiten
        {
            get
            {
                return this.unterrichtszeitenField;
            }
            set
            {
                this.unterrichtszeitenField = value;
                this.RaisePropertyChanged("unterrichtszeiten");
            }
        }

        [XmlElement("unterbrechungen", Order = 3)]
        public Kursunterbrechung[] unterbrechungen
        {
            get
            {
                return this.unterbrechungenField;
            }
            set
            {
                this.unterbrechungenField = value;
                this.RaisePropertyChanged("unterbrechungen");
            }
        }

        [XmlElement(Order = 4)]
        public bool unterbrechungInSchulferien
        {
            get
            {
                return this.unterbrechungInSchulferienField;
            }
            set
            {
                this.unterbrechungInSchulferienField = value;
                this.RaisePropertyChanged("unterbrechungInSchulferien");
            }
        }

        [XmlIgnore()]
        public bool unterbrechungInSchulferienSpecified
        {
            get
            {
                return this.unterbrechungInSchulferienFieldSpecified;
            }
            set
            {
                this.unterbrechungInSchulferienFieldSpecified = value;
                this.RaisePropertyChanged("unterbrechungInSchulferienSpecified");
            }
        }

        [XmlElement("teilnehmer", Order = 5)]
        public TeilnehmerIdentifikation[] teilnehmer
        {
            get
            {
                return this.teilnehmerField;
            }
            set
            {
                this.teilnehmerField = value;
                this.RaisePropertyChanged("teilnehmer");
            }
        }

        [XmlElement(Order = 6)]
        public int maximaleAnzahlTN
        {
            get
            {
                return this.maximaleAnzahlTNField;
            }
            set
            {
                this.maximaleAnzahlTNField = value;
                this.RaisePropertyChanged("maximaleAnzahlTN");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    ///  Kennung des Kursträgers
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://bamf.bund.de/InGeOnline/KurstraegerIdentifikation/2.0")]
    public class KurstraegerIdentifikation : INotifyPropertyChanged
    {

        private string kennungField;

        [XmlElement(Order = 0)]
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

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    ///  Allgemeine, kursbezogene Angaben
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://bamf.bund.de/InGeOnline/KursGesamt/2.0")]
    public class KursGesamt : INotifyPropertyChanged
    {

        private KurstraegerIdentifikation traegerField;

        private string kursartField;

        private string[] zusatzangabeField;

        [XmlElement(Order = 0)]
        public KurstraegerIdentifikation traeger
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

        [XmlElement(Order = 1)]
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

        [XmlElement("zusatzangabe", Order = 2)]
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

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    ///  Struktur der Eingangsnachricht zur Transaktion KursplanungErfassen
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Kursplanung/2.0")]
    public class Kursplanung : INotifyPropertyChanged
    {

        private KursGesamt allgemeinField;

        private KursVerlauf verlaufField;

        [XmlElement(Order = 0)]
        public KursGesamt allgemein
        {
            get
            {
                return this.allgemeinField;
            }
            set
            {
                this.allgemeinField = value;
                this.RaisePropertyChanged("allgemein");
            }
        }

        [XmlElement(Order = 1)]
        public KursVerlauf verlauf
        {
            get
            {
                return this.verlaufField;
            }
            set
            {
                this.verlaufField = value;
                this.RaisePropertyChanged("verlauf");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [MessageContractAttribute(WrapperName = "KursplanungErfassen_kursplanungErfassenElement", WrapperNamespace = "http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.0", IsWrapped = true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class kursplanungErfassenRequest
    {

        [MessageBodyMemberAttribute(Namespace = "http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.0", Order = 0)]
        public KursplanungErfassenInputMessage kursplanung;

        public kursplanungErfassenRequest()
        {
        }

        public kursplanungErfassenRequest(KursplanungErfassenInputMessage kursplanung)
        {
            this.kursplanung = kursplanung;
        }
    }

    [MessageContractAttribute(WrapperName = "KursplanungErfassen_kursplanungErfassenResponseElement", WrapperNamespace = "http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.0", IsWrapped = true)]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class kursplanungErfassenResponse
    {

        [MessageBodyMemberAttribute(Namespace = "http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.0", Order = 0)]
        public KursplanungErfassenOutputMessage result;

        public kursplanungErfassenResponse()
        {
        }

        public kursplanungErfassenResponse(KursplanungErfassenOutputMessage result)
        {
            this.result = result;
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class KursplanungErfassenClient : System.ServiceModel.ClientBase<Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassen>, Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassen
    {

        public KursplanungErfassenClient()
        {
        }

        public KursplanungErfassenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Raldero.bamf.inge.KursplanungErfassenService20.kursplanungErfassenResponse Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassen.kursplanungErfassen(Raldero.bamf.inge.KursplanungErfassenService20.kursplanungErfassenRequest request)
        {
            return base.Channel.kursplanungErfassen(request);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public Raldero.bamf.inge.KursplanungErfassenService20.kursplanungErfassenResponse KursplanungErfassenService20_KursplanungErfassen_kursplanungErfassen(Raldero.bamf.inge.KursplanungErfassenService20.kursplanungErfassenRequest request)
        {
            return ((Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassen)(this)).kursplanungErfassen(request);
        }

        public Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassenOutputMessage kursplanungErfassen(Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassenInputMessage kursplanung)
        {
            Raldero.bamf.inge.KursplanungErfassenService20.kursplanungErfassenRequest inValue = new Raldero.bamf.inge.KursplanungErfassenService20.kursplanungErfassenRequest();
            inValue.kursplanung = kursplanung;
            Raldero.bamf.inge.KursplanungErfassenService20.kursplanungErfassenResponse retVal = ((Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassen)(this)).kursplanungErfassen(inValue);
            return retVal.result;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Raldero.bamf.inge.KursplanungErfassenService20.kursplanungErfassenResponse> Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassen.kursplanungErfassenAsync(Raldero.bamf.inge.KursplanungErfassenService20.kursplanungErfassenRequest request)
        {
            return base.Channel.kursplanungErfassenAsync(request);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.Threading.Tasks.Task<Raldero.bamf.inge.KursplanungErfassenService20.kursplanungErfassenResponse> KursplanungErfassenService20_KursplanungErfassen_kursplanungErfassenAsync(Raldero.bamf.inge.KursplanungErfassenService20.kursplanungErfassenRequest request)
        {
            return ((Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassen)(this)).kursplanungErfassenAsync(request);
        }

        public System.Threading.Tasks.Task<Raldero.bamf.inge.KursplanungErfassenService20.kursplanungErfassenResponse> kursplanungErfassenAsync(Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassenInputMessage kursplanung)
        {
            Raldero.bamf.inge.KursplanungErfassenService20.kursplanungErfassenRequest inValue = new Raldero.bamf.inge.KursplanungErfassenService20.kursplanungErfassenRequest();
            inValue.kursplanung = kursplanung;
            return ((Raldero.bamf.inge.KursplanungErfassenService20.KursplanungErfassen)(this)).kursplanungErfassenAsync(inValue);
        }
    }
}
