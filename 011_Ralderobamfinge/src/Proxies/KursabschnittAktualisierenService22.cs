// Proxy for the InGe web service KursabschnittAktualisierenService22, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.KursabschnittAktualisierenService22
{
    /// <summary>
    /// Abschnitt is a course section with a begin date, an end date and a label. Every type here
    /// shares the same XML namespace; classes with the same names under the other namespaces in
    /// this document are separate CLR types that need field-by-field copying.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class Abschnitt
    {
        /// <summary>
        /// beginn and ende are value types and are therefore always serialized, as
        /// DateTime.MinValue when unset.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime beginn { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime ende { get; set; }
        /// <summary>
        /// A null kursabschnitt is omitted from the XML, while an empty string produces an empty
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string kursabschnitt { get; set; }
    }

    /// <summary>
    /// An excursion is identified only by its date, and datum is always written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class Exkursion
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime datum { get; set; }
    }

    /// <summary>
    /// The wrapped message contract puts the body under a single element named by WrapperName in
    /// WrapperNamespace. The service dispatches on it, so altering either string stops the call
    /// from matching the operation.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="KursabschnittAktualisieren_kursabschnittAktualisierenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2", IsWrapped=true)]
    public class kursabschnittAktualisierenRequest
    {
        /// <summary>
        /// The sole body member is a public field, written as a nachricht element within the
        /// wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2", Order=0)]
        public KursabschnittInputMessage nachricht;
        /// <summary>
        /// WCF requires the parameterless constructor to instantiate the message. The client method
        /// uses it and then sets nachricht.
        /// </summary>
        public kursabschnittAktualisierenRequest() { }
        public kursabschnittAktualisierenRequest(KursabschnittInputMessage nachricht) { this.nachricht = nachricht; }
    }

    /// <summary>
    /// The reply wrapper must match the service's response element for WCF to read the answer into
    /// result.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="KursabschnittAktualisieren_kursabschnittAktualisierenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2", IsWrapped=true)]
    public class kursabschnittAktualisierenResponse
    {
        /// <summary>
        /// result carries the reply body, the only value the public client method returns.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2", Order=0)]
        public KursabschnittOutputMessage result;
        public kursabschnittAktualisierenResponse() { }
        public kursabschnittAktualisierenResponse(KursabschnittOutputMessage result) { this.result = result; }
    }

    /// <summary>
    /// The input of one call: control data, course and section data, written in Order 0 to 2.
    /// XmlSerializer requires an Order on every serialized member once one has it, so additions
    /// need their own Order value.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class KursabschnittInputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursIdentifikation kurs { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Kursabschnittsbeginn kursabschnitt { get; set; }
    }

    /// <summary>
    /// The reply consists only of transaction data with its messages.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class KursabschnittOutputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    /// <summary>
    /// The section data of a call. exkursion is the final element, at Order 7, so the elements
    /// appear in the numbered sequence from aktuellerKursabschnitt to exkursion.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class Kursabschnittsbeginn
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Abschnitt aktuellerKursabschnitt { get; set; }
        /// <summary>
        /// Being an int, gesamteAnzahlTN is always sent, and as 0 if never assigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int gesamteAnzahlTN { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KursVerlauf kursdurchfuehrung { get; set; }
        /// <summary>
        /// A named XmlElement on an array writes one kursleiter element per entry without a list
        /// wrapper, and a null or empty array writes none. The same applies to kursortAenderungen,
        /// lehrmittel and exkursion.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("kursleiter", Order=3)]
        public LehrkraftIdentifikation[] kursleiter { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("kursortAenderungen", Order=4)]
        public KursortAenderung[] kursortAenderungen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("lehrmittel", Order=5)]
        public LehrmittelIdentifikation[] lehrmittel { get; set; }
        /// <summary>
        /// The string is sent verbatim, with no formatting applied by this code.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string vorzeitigesKursende { get; set; }
        /// <summary>
        /// Each excursion appears as its own exkursion element; null means no excursions are sent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("exkursion", Order=7)]
        public Exkursion[] exkursion { get; set; }
    }

    /// <summary>
    /// The course identifier is wrapped in kennung. The other one-field identification classes here
    /// are distinct XML types even though their shape matches.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class KursIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// A site change effective from gueltigAb. The date is always written, and kursort is omitted
    /// when null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class KursortAenderung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime gueltigAb { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursortIdentifikation kursort { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class KursortIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// An interruption spanning von to bis with a reason. Both dates are always serialized.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class Kursunterbrechung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime von { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime bis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string grund { get; set; }
    }

    /// <summary>
    /// KursVerlauf is the course-run description. angabeKiBe and angabeBarrierefreiheit take Order
    /// 3 and 4, which is why teilnehmer through unterrichtszeiten run from 5 to 8. Any new member
    /// must fit into this numbering without duplicates.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class KursVerlauf
    {
        [System.Xml.Serialization.XmlElementAttribute("abschnittPlanung", Order=0)]
        public Abschnitt[] abschnittPlanung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursortIdentifikation kursort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int maximaleAnzahlTN { get; set; }
        /// <summary>
        /// angabeKiBe is written only when angabeKiBeSpecified is true, and reading XML that
        /// contains it sets the flag. Assigning true or false alone leaves the element out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool angabeKiBe { get; set; }
        /// <summary>
        /// XmlIgnore keeps this flag out of the XML; it only decides whether angabeKiBe is emitted.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool angabeKiBeSpecified { get; set; }
        /// <summary>
        /// An XmlElement without a name on a string array still flattens it. Each string becomes
        /// its own angabeBarrierefreiheit element, named after the member, with no wrapper, and a
        /// null array emits nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string[] angabeBarrierefreiheit { get; set; }
        /// <summary>
        /// Participants are written as repeated teilnehmer elements with no list wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=5)]
        public TeilnehmerIdentifikation[] teilnehmer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("unterbrechungen", Order=6)]
        public Kursunterbrechung[] unterbrechungen { get; set; }
        /// <summary>
        /// unterbrechungInSchulferien follows the same Specified rule: it is sent only when
        /// unterbrechungInSchulferienSpecified is true, and otherwise it is absent rather than
        /// false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool unterbrechungInSchulferien { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unterbrechungInSchulferienSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("unterrichtszeiten", Order=8)]
        public Unterrichtszeit[] unterrichtszeiten { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class LehrkraftIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class LehrmittelIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// A service message inside Transaktionsdaten. sequenz is a long, and it reads as 0 when the
    /// element is missing.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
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
    /// Both identification fields are strings. geburtsdatum in particular is not parsed as a date
    /// anywhere here.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class TeilnehmerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string aktenzeichen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string geburtsdatum { get; set; }
    }

    /// <summary>
    /// The transaction identifier and service messages, the latter read from repeated unwrapped
    /// meldung elements.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    /// <summary>
    /// Control data for the call. Strings are omitted when null, and each bool depends on its
    /// Specified flag.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        /// <summary>
        /// nurSynchron is emitted only with nurSynchronSpecified set, and nurValidieren only with
        /// nurValidierenSpecified. Leaving a flag false omits the element instead of sending false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool nurSynchron { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurSynchronSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool nurValidieren { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurValidierenSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string hersteller { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string produkt { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string version { get; set; }
    }

    /// <summary>
    /// The teaching times, including breaks, are strings sent as given. stundenzahl is always
    /// serialized because it is an int.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.2")]
    public class Unterrichtszeit
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string von { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string pauseVon { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string pauseBis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int stundenzahl { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string wochentag { get; set; }
    }

    /// <summary>
    /// The client wraps a ClientBase channel built from an explicit binding and address. Because
    /// the contract interface is implemented explicitly, the message-contract operations are hidden
    /// from the class, and the public method below exposes the operation with the inner message
    /// types.
    /// </summary>
    public class KursabschnittAktualisierenClient : System.ServiceModel.ClientBase<KursabschnittAktualisieren>, KursabschnittAktualisieren
    {
        /// <summary>
        /// The binding and endpoint address are passed unchanged to ClientBase, so nothing else
        /// chooses the endpoint.
        /// </summary>
        public KursabschnittAktualisierenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// This delegates directly to the channel. Errors from the service or the transport reach
        /// the caller as WCF exceptions.
        /// </summary>
        kursabschnittAktualisierenResponse KursabschnittAktualisieren.kursabschnittAktualisieren(kursabschnittAktualisierenRequest request)
        {
            return base.Channel.kursabschnittAktualisieren(request);
        }

        /// <summary>
        /// This synchronous method builds a request around nachricht, waits for the reply and
        /// returns just its result.
        /// </summary>
        public KursabschnittOutputMessage kursabschnittAktualisieren(KursabschnittInputMessage nachricht)
        {
            kursabschnittAktualisierenRequest inValue = new kursabschnittAktualisierenRequest();
            inValue.nachricht = nachricht;
            // The explicit interface member can only be reached through a cast to
            // KursabschnittAktualisieren. Calling it on this class type does not compile, because
            // there is no public overload taking a request.
            kursabschnittAktualisierenResponse retVal = ((KursabschnittAktualisieren)(this)).kursabschnittAktualisieren(inValue);
            return retVal.result;
        }

        /// <summary>
        /// The asynchronous call is available only through the interface. Callers must cast, await
        /// the task and read result from the response themselves.
        /// </summary>
        System.Threading.Tasks.Task<kursabschnittAktualisierenResponse> KursabschnittAktualisieren.kursabschnittAktualisierenAsync(kursabschnittAktualisierenRequest request)
        {
            return base.Channel.kursabschnittAktualisierenAsync(request);
        }
    }
}
