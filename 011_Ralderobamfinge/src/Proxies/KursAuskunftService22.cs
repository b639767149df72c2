// Proxy for the InGe web service KursAuskunftService22, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.KursAuskunftService22
{
    /// <summary>
    /// Every type in this namespace is bound to the 2.2 schema namespace. XmlSerializer therefore
    /// writes its elements qualified with that namespace and reads only elements that carry it. The
    /// Order values fix the element sequence inside each type. Once one member has an Order,
    /// XmlSerializer demands one on every serialized member of that type, so a property added later
    /// needs an Order too, or the serializer cannot be built.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class AbschnittPlanung
    {
        /// <summary>
        /// DateTime is not nullable, so beginn and ende are always written. If they are never set,
        /// they go out as DateTime.MinValue instead of being left out. If the element is missing on
        /// reading, they keep that same default.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime beginn { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime ende { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string kursabschnitt { get; set; }
    }

    /// <summary>
    /// This type has the same three members as AbschnittPlanung, but it is a separate type. Values
    /// from one cannot be assigned to the other without copying them member by member.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class AktuellerKursabschnitt
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime beginn { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime ende { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string kursabschnitt { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class Allgemein
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kursart { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Traeger traeger { get; set; }
        /// <summary>
        /// A string array with an unnamed XmlElement is written as one zusatzangabe element per
        /// entry, side by side, with no wrapping list element. A null array and an empty array both
        /// write nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string[] zusatzangabe { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class Kursabschnittsbeginn
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AktuellerKursabschnitt aktuellerKursabschnitt { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int gesamteAnzahlTN { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string vorzeitigesKursende { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Kursdurchfuehrung kursdurchfuehrung { get; set; }
        /// <summary>
        /// Naming the element on an array makes each Kursleiter a repeated kursleiter element
        /// placed directly inside this type's element, with no wrapper. For example, three entries
        /// give three sibling kursleiter elements at position 4 of the sequence.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("kursleiter", Order=4)]
        public Kursleiter[] kursleiter { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("kursortAenderungen", Order=5)]
        public KursortAenderungen[] kursortAenderungen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("lehrmittel", Order=6)]
        public Lehrmittel[] lehrmittel { get; set; }
    }

    /// <summary>
    /// The message contract puts the whole SOAP body inside one wrapper element, named by
    /// WrapperName and qualified by the 2.2 namespace. The service sees that wrapper, not the class
    /// name, so WrapperName and WrapperNamespace must match what the service expects.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="KursAuskunft_kursAuskunftAnfordernElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2", IsWrapped=true)]
    public class kursAuskunftAnfordernRequest
    {
        /// <summary>
        /// This field is written as the only child of the wrapper element, named after the field
        /// and qualified by the 2.2 namespace.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2", Order=0)]
        public KursAuskunftInputMessage nachricht;
        /// <summary>
        /// The client method below uses the parameterless constructor and then sets nachricht. The
        /// second constructor only saves that assignment.
        /// </summary>
        public kursAuskunftAnfordernRequest() { }
        public kursAuskunftAnfordernRequest(KursAuskunftInputMessage nachricht) { this.nachricht = nachricht; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="KursAuskunft_kursAuskunftAnfordernResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2", IsWrapped=true)]
    public class kursAuskunftAnfordernResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2", Order=0)]
        public KursAuskunftOutputMessage result;
        public kursAuskunftAnfordernResponse() { }
        public kursAuskunftAnfordernResponse(KursAuskunftOutputMessage result) { this.result = result; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class KursAuskunftInputMessage
    {
        /// <summary>
        /// A request has two parts in fixed order: transaktionssteuerung first, then kurs. A part
        /// left null is not written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursIdentifikation kurs { get; set; }
    }

    /// <summary>
    /// The reply is split into four optional parts, read in this order. Any part the service did
    /// not send stays null. Callers must therefore check each part before reading into it, for
    /// example before reading kursplanung.verlauf.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class KursAuskunftOutputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Kursabschnittsbeginn kursabschnittsbeginn { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursDaten kursDaten { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Kursplanung kursplanung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class KursDaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime beginn { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string kursart { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("kursortAenderungen", Order=2)]
        public KursortAenderungen[] kursortAenderungen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string[] zusatzangabe { get; set; }
    }

    /// <summary>
    /// This type has the same member list as Verlauf but is a separate type. When the schema
    /// changes, both must be changed together.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class Kursdurchfuehrung
    {
        [System.Xml.Serialization.XmlElementAttribute("abschnittPlanung", Order=0)]
        public AbschnittPlanung[] abschnittPlanung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Kursort kursort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int maximaleAnzahlTN { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool angabeKiBe { get; set; }
        /// <summary>
        /// For XmlSerializer, this flag decides whether angabeKiBe is written. If angabeKiBe is
        /// true but angabeKiBeSpecified is still false, no element is sent at all. On reading, the
        /// serializer sets the flag to true only when the element was present. This is the only way
        /// to tell a sent false from a missing value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool angabeKiBeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string[] angabeBarrierefreiheit { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=5)]
        public Teilnehmer[] teilnehmer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("unterbrechungen", Order=6)]
        public Unterbrechungen[] unterbrechungen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool unterbrechungInSchulferien { get; set; }
        /// <summary>
        /// The rule is the same as for angabeKiBeSpecified: unterbrechungInSchulferien is written
        /// only while this flag is true. After reading, a false flag means the element was missing.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unterbrechungInSchulferienSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("unterrichtszeiten", Order=8)]
        public Unterrichtszeiten[] unterrichtszeiten { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class KursIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class Kursleiter
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class Kursort
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class KursortAenderungen
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime gueltigAb { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Kursort kursort { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class Kursplanung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Allgemein allgemein { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Verlauf verlauf { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class Lehrmittel
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class Meldung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beschreibung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string meldung { get; set; }
        /// <summary>
        /// sequenz is a 64-bit long and is always written. After reading a Meldung that has no
        /// sequenz element, it is 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long sequenz { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class Teilnehmer
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string aktenzeichen { get; set; }
        /// <summary>
        /// geburtsdatum is a string, not a DateTime. It is sent and returned exactly as it is, and
        /// the client does not parse it or check its format.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string geburtsdatum { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class Traeger
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        /// <summary>
        /// Messages arrive as repeated meldung elements placed directly inside the
        /// transaktionsdaten element, with no wrapper list.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool nurSynchron { get; set; }
        /// <summary>
        /// nurSynchron is sent only while nurSynchronSpecified is true. Setting nurSynchron = true
        /// on its own leaves the element out of the request, so both must be set together.
        /// nurValidierenSpecified works the same way for nurValidieren.
        /// </summary>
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

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class Unterbrechungen
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime von { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime bis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string grund { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class Unterrichtszeiten
    {
        /// <summary>
        /// von, bis, pauseVon and pauseBis are strings. Times pass through unchanged, and nothing
        /// here checks an ordering such as von coming before bis.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string von { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string pauseVon { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string pauseBis { get; set; }
        /// <summary>
        /// stundenzahl is an int, so it is always written, as 0 if it was never set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int stundenzahl { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string wochentag { get; set; }
    }

    /// <summary>
    /// Verlauf mirrors Kursdurchfuehrung member for member, including the two Specified flags,
    /// which follow the same rule here.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunftSchema/2.2")]
    public class Verlauf
    {
        [System.Xml.Serialization.XmlElementAttribute("abschnittPlanung", Order=0)]
        public AbschnittPlanung[] abschnittPlanung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Kursort kursort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int maximaleAnzahlTN { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool angabeKiBe { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool angabeKiBeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string[] angabeBarrierefreiheit { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=5)]
        public Teilnehmer[] teilnehmer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("unterbrechungen", Order=6)]
        public Unterbrechungen[] unterbrechungen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool unterbrechungInSchulferien { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unterbrechungInSchulferienSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("unterrichtszeiten", Order=8)]
        public Unterrichtszeiten[] unterrichtszeiten { get; set; }
    }

    /// <summary>
    /// The client builds its channel from the binding and address passed in, not from a
    /// configuration file. As a ClientBase it should be closed after use. If the channel has
    /// faulted, Abort is the usual way to end it, because Close can throw on a faulted channel.
    /// </summary>
    public class KursAuskunftClient : System.ServiceModel.ClientBase<KursAuskunft>, KursAuskunft
    {
        public KursAuskunftClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// This explicit implementation forwards the wrapped request to the channel that ClientBase
        /// creates. Faults and communication errors from the call reach the caller unchanged.
        /// </summary>
        kursAuskunftAnfordernResponse KursAuskunft.kursAuskunftAnfordern(kursAuskunftAnfordernRequest request)
        {
            return base.Channel.kursAuskunftAnfordern(request);
        }

        /// <summary>
        /// This method hides the wrapper types: it packs nachricht into a request, sends it, and
        /// returns only result. A null nachricht is not rejected here.
        /// </summary>
        public KursAuskunftOutputMessage kursAuskunftAnfordern(KursAuskunftInputMessage nachricht)
        {
            kursAuskunftAnfordernRequest inValue = new kursAuskunftAnfordernRequest();
            inValue.nachricht = nachricht;
            // The cast is needed because the interface method is implemented explicitly and cannot
            // be called on the class directly. The call blocks until the reply arrives or the
            // binding's send timeout ends it.
            kursAuskunftAnfordernResponse retVal = ((KursAuskunft)(this)).kursAuskunftAnfordern(inValue);
            return retVal.result;
        }

        /// <summary>
        /// Only the wrapped form exists for async calls. A caller must cast the client to
        /// KursAuskunft, build the request, and read result from the awaited response.
        /// </summary>
        System.Threading.Tasks.Task<kursAuskunftAnfordernResponse> KursAuskunft.kursAuskunftAnfordernAsync(kursAuskunftAnfordernRequest request)
        {
            return base.Channel.kursAuskunftAnfordernAsync(request);
        }
    }
}
