// Proxy for the InGe web service KursplanungErfassenService22, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.KursplanungErfassenService22
{
    /// <summary>
    /// One planned section. beginn and ende are DateTime, so each is always written as xs:dateTime,
    /// with a Z, a local offset or no suffix depending on Kind. An unset value is sent as
    /// DateTime.MinValue.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2")]
    public class Abschnitt
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime beginn { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime ende { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string kursabschnitt { get; set; }
    }

    /// <summary>
    /// Reply element that identifies the course through kennung. It stays null if the reply has no
    /// kurs element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2")]
    public class Kurs
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// General course data. The strings in zusatzangabe are written as one flat zusatzangabe
    /// element each, with no wrapper, and a null array writes none.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2")]
    public class KursGesamt
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kursart { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KurstraegerIdentifikation traeger { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string[] zusatzangabe { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2")]
    public class KursortIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// Groups the general data (allgemein) and the course run (verlauf), serialized in that order.
    /// Either one left null is omitted from the message.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2")]
    public class Kursplanung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KursGesamt allgemein { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursVerlauf verlauf { get; set; }
    }

    /// <summary>
    /// Request payload, written in this order: transaktionssteuerung, kursplanung,
    /// grundNachtraeglichErfasst. All three are references, so a null one produces no element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2")]
    public class KursplanungErfassenInputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Kursplanung kursplanung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string grundNachtraeglichErfasst { get; set; }
    }

    /// <summary>
    /// Reply payload. If the names or namespace in the reply differ from these, XmlSerializer
    /// ignores the elements and kurs or transaktionsdaten stay null, so check both before using
    /// them.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2")]
    public class KursplanungErfassenOutputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Kurs kurs { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    /// <summary>
    /// Wrapped request contract. The SOAP body is one element named by WrapperName in
    /// WrapperNamespace, and nachricht is written inside it.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="KursplanungErfassen_kursplanungErfassenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2", IsWrapped=true)]
    public class kursplanungErfassenRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2", Order=0)]
        public KursplanungErfassenInputMessage nachricht;
        public kursplanungErfassenRequest() { }
        public kursplanungErfassenRequest(KursplanungErfassenInputMessage nachricht) { this.nachricht = nachricht; }
    }

    /// <summary>
    /// Reply wrapper. The element named here is expected to hold result as its only child.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="KursplanungErfassen_kursplanungErfassenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2", IsWrapped=true)]
    public class kursplanungErfassenResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2", Order=0)]
        public KursplanungErfassenOutputMessage result;
        public kursplanungErfassenResponse() { }
        public kursplanungErfassenResponse(KursplanungErfassenOutputMessage result) { this.result = result; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2")]
    public class KurstraegerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// bis has Order 0 and so is written before von. Both are DateTime values sent as xs:dateTime;
    /// grund follows as free text.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2")]
    public class Kursunterbrechung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime bis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime von { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string grund { get; set; }
    }

    /// <summary>
    /// Course run data. The bool and int members are always written, except angabeKiBe and
    /// unterbrechungInSchulferien, which depend on their Specified flags. The arrays become flat
    /// repeated elements.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2")]
    public class KursVerlauf
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KursortIdentifikation kursort { get; set; }
        /// <summary>
        /// Each entry becomes its own angabeBarrierefreiheit element. A null array emits none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string[] angabeBarrierefreiheit { get; set; }
        /// <summary>
        /// angabeKiBe is written only if angabeKiBeSpecified is true. Setting only the value, for
        /// example angabeKiBe = true, leaves the element out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool angabeKiBe { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool angabeKiBeSpecified { get; set; }
        /// <summary>
        /// This int is non-nullable, so it is always sent, as 0 when not set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int maximaleAnzahlTN { get; set; }
        /// <summary>
        /// Two Abschnitt entries give two sibling abschnittPlanung elements inside verlauf, with no
        /// list element around them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("abschnittPlanung", Order=4)]
        public Abschnitt[] abschnittPlanung { get; set; }
        /// <summary>
        /// Participants are written as repeated teilnehmer elements, in array order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=5)]
        public TeilnehmerIdentifikation[] teilnehmer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("unterbrechungen", Order=6)]
        public Kursunterbrechung[] unterbrechungen { get; set; }
        /// <summary>
        /// unterbrechungInSchulferien is included only when unterbrechungInSchulferienSpecified is
        /// true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool unterbrechungInSchulferien { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unterbrechungInSchulferienSpecified { get; set; }
        /// <summary>
        /// One unterrichtszeiten element is written per entry. This is the last member in the Order
        /// sequence.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("unterrichtszeiten", Order=8)]
        public Unterrichtszeit[] unterrichtszeiten { get; set; }
    }

    /// <summary>
    /// A single message returned by the service. sequenz is a long and reads as 0 when the element
    /// is absent; the other members are strings and read as null in that case.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2")]
    public class Meldung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beschreibung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string meldung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long sequenz { get; set; }
    }

    /// <summary>
    /// aktenzeichen and geburtsdatum are plain strings. No date formatting happens here, so the
    /// caller supplies geburtsdatum already in the service's form.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2")]
    public class TeilnehmerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string aktenzeichen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string geburtsdatum { get; set; }
    }

    /// <summary>
    /// Transaction result. kennung is followed by zero or more meldung elements, which are
    /// collected into the array.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        /// <summary>
        /// Flat repeated elements map to this array. If the reply carries no meldung element, the
        /// array stays null rather than empty.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    /// <summary>
    /// Control data for the transaction. The plain strings are written whenever they are non-null;
    /// the two flags are written only with their Specified companions.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        /// <summary>
        /// nurSynchron is sent only if nurSynchronSpecified is true. The same holds for
        /// nurValidieren with nurValidierenSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool nurSynchron { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurSynchronSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool nurValidieren { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurValidierenSpecified { get; set; }
        /// <summary>
        /// hersteller, produkt and version come after the flags, as Order 5 to 7.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string hersteller { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string produkt { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string version { get; set; }
    }

    /// <summary>
    /// Teaching-time entry. von, bis, pauseVon and pauseBis are strings sent verbatim, in Order
    /// sequence rather than in declaration order: bis and pauseBis come before von and pauseVon.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.2")]
    public class Unterrichtszeit
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string pauseBis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string von { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string pauseVon { get; set; }
        /// <summary>
        /// stundenzahl is a non-nullable int, so it is always written, as 0 if unset.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int stundenzahl { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string wochentag { get; set; }
    }

    /// <summary>
    /// This service namespace is separate from the schema namespace used by the message types.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassen/2.2", ConfigurationName="KursplanungErfassenService22.KursplanungErfassen")]
    public interface KursplanungErfassen
    {
        /// <summary>
        /// Synchronous operation with SOAP action kursplanungErfassen. Any reply action is
        /// accepted, and XmlSerializer handles bodies and faults.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="kursplanungErfassen", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        kursplanungErfassenResponse kursplanungErfassen(kursplanungErfassenRequest request);

        /// <summary>
        /// Task-based form that sends the same action.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="kursplanungErfassen", ReplyAction="*")]
        System.Threading.Tasks.Task<kursplanungErfassenResponse> kursplanungErfassenAsync(kursplanungErfassenRequest request);
    }

    /// <summary>
    /// WCF client built only from an explicit binding and address. Calls go through
    /// ClientBase.Channel, which is created on first use.
    /// </summary>
    public class KursplanungErfassenClient : System.ServiceModel.ClientBase<KursplanungErfassen>, KursplanungErfassen
    {
        public KursplanungErfassenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Explicit implementation that forwards the wrapped request to the channel unchanged.
        /// </summary>
        kursplanungErfassenResponse KursplanungErfassen.kursplanungErfassen(kursplanungErfassenRequest request)
        {
            return base.Channel.kursplanungErfassen(request);
        }

        /// <summary>
        /// Public entry point. It wraps nachricht, calls through the interface and returns only
        /// result, and channel exceptions are not caught.
        /// </summary>
        public KursplanungErfassenOutputMessage kursplanungErfassen(KursplanungErfassenInputMessage nachricht)
        {
            kursplanungErfassenRequest inValue = new kursplanungErfassenRequest();
            inValue.nachricht = nachricht;
            // An explicit interface member is only reachable through the interface type, hence the
            // cast.
            kursplanungErfassenResponse retVal = ((KursplanungErfassen)(this)).kursplanungErfassen(inValue);
            return retVal.result;
        }

        /// <summary>
        /// The async call is available only through the interface type, and no public wrapper
        /// unwraps its response.
        /// </summary>
        System.Threading.Tasks.Task<kursplanungErfassenResponse> KursplanungErfassen.kursplanungErfassenAsync(kursplanungErfassenRequest request)
        {
            return base.Channel.kursplanungErfassenAsync(request);
        }
    }
}
