// Proxy for the InGe web service KursplanungAktualisierenService23, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.KursplanungAktualisierenService23
{
    /// <summary>
    /// Only this schema namespace's types bind here. beginn and ende are DateTime values that are
    /// always written, because there is no Specified flag to suppress them.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.3")]
    public class Abschnitt
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime beginn { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime ende { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string kursabschnitt { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.3")]
    public class KursGesamt
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kursart { get; set; }
        /// <summary>
        /// The zusatzangabe entries go out as flat repeated elements, so an empty array and a null
        /// array look the same on the wire.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string[] zusatzangabe { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KurstraegerIdentifikation traeger { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.3")]
    public class KursIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.3")]
    public class KursortIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.3")]
    public class Kursplanung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KursGesamt allgemein { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursVerlauf verlauf { get; set; }
    }

    /// <summary>
    /// The request wrapper carries nachricht as its only child element, named by the field and
    /// placed in the schema namespace given here.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="KursplanungAktualisieren_kursplanungAktualisierenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.3", IsWrapped=true)]
    public class kursplanungAktualisierenRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.3", Order=0)]
        public KursplanungAktualisierenInputMessage nachricht;
        public kursplanungAktualisierenRequest() { }
        public kursplanungAktualisierenRequest(KursplanungAktualisierenInputMessage nachricht) { this.nachricht = nachricht; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="KursplanungAktualisieren_kursplanungAktualisierenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.3", IsWrapped=true)]
    public class kursplanungAktualisierenResponse
    {
        /// <summary>
        /// result is the output message the public client method returns; the wrapper itself is
        /// seen only through the interface.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.3", Order=0)]
        public KursplanungAktualisierenOutputMessage result;
        public kursplanungAktualisierenResponse() { }
        public kursplanungAktualisierenResponse(KursplanungAktualisierenOutputMessage result) { this.result = result; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.3")]
    public class KurstraegerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.3")]
    public class KursVerlauf
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KursortIdentifikation kursort { get; set; }
        /// <summary>
        /// Each angabeBarrierefreiheit entry becomes a sibling element at Order 1, right after
        /// kursort.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string[] angabeBarrierefreiheit { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool angabeKiBe { get; set; }
        /// <summary>
        /// The element angabeKiBe is emitted only while this flag is true; reading the XML sets it
        /// to true when the element appeared.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool angabeKiBeSpecified { get; set; }
        /// <summary>
        /// maximaleAnzahlTN is always written because an int has no absent state here; an unset
        /// value is sent as 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int maximaleAnzahlTN { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("abschnittPlanung", Order=4)]
        public Abschnitt[] abschnittPlanung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=5)]
        public TeilnehmerIdentifikation[] teilnehmer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("unterbrechungen", Order=6)]
        public Kursunterbrechung[] unterbrechungen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool unterbrechungInSchulferien { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unterbrechungInSchulferienSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("unterrichtszeiten", Order=8)]
        public Unterrichtszeit[] unterrichtszeiten { get; set; }
        /// <summary>
        /// angabeKursform comes last at Order 9, after all unterrichtszeiten elements. A null value
        /// is omitted, and any text is sent as given.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string angabeKursform { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.3")]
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
        /// stundenzahl is always present in the XML. The time strings before it are written
        /// unformatted in bis, pauseBis, von, pauseVon order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int stundenzahl { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string wochentag { get; set; }
    }

    /// <summary>
    /// The ConfigurationName and contract namespace are specific to this service namespace. The
    /// client classes in the other service namespaces are separate types, and their messages cannot
    /// be passed to this one.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisieren/2.3", ConfigurationName="KursplanungAktualisierenService23.KursplanungAktualisieren")]
    public interface KursplanungAktualisieren
    {
        /// <summary>
        /// Each call carries this SOAP action, and any reply action is accepted. XmlSerializer,
        /// including for faults, is what honours the Xml attributes and the Order values on the
        /// data classes.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="kursplanungAktualisieren", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        kursplanungAktualisierenResponse kursplanungAktualisieren(kursplanungAktualisierenRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="kursplanungAktualisieren", ReplyAction="*")]
        System.Threading.Tasks.Task<kursplanungAktualisierenResponse> kursplanungAktualisierenAsync(kursplanungAktualisierenRequest request);
    }

    /// <summary>
    /// The client is built from an explicit binding and address. The channel behind it is created
    /// on first use and stays owned by the instance until it is closed or aborted.
    /// </summary>
    public class KursplanungAktualisierenClient : System.ServiceModel.ClientBase<KursplanungAktualisieren>, KursplanungAktualisieren
    {
        public KursplanungAktualisierenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        kursplanungAktualisierenResponse KursplanungAktualisieren.kursplanungAktualisieren(kursplanungAktualisierenRequest request)
        {
            return base.Channel.kursplanungAktualisieren(request);
        }

        /// <summary>
        /// The input is wrapped in a new request, sent through the interface cast to the explicit
        /// member, and the response's result is returned. Exceptions from the channel are not
        /// caught here.
        /// </summary>
        public KursplanungAktualisierenOutputMessage kursplanungAktualisieren(KursplanungAktualisierenInputMessage nachricht)
        {
            kursplanungAktualisierenRequest inValue = new kursplanungAktualisierenRequest();
            inValue.nachricht = nachricht;
            kursplanungAktualisierenResponse retVal = ((KursplanungAktualisieren)(this)).kursplanungAktualisieren(inValue);
            return retVal.result;
        }

        /// <summary>
        /// The asynchronous form is reachable only through the interface, and callers get the
        /// response wrapper, not the output message.
        /// </summary>
        System.Threading.Tasks.Task<kursplanungAktualisierenResponse> KursplanungAktualisieren.kursplanungAktualisierenAsync(kursplanungAktualisierenRequest request)
        {
            return base.Channel.kursplanungAktualisierenAsync(request);
        }
    }
}
