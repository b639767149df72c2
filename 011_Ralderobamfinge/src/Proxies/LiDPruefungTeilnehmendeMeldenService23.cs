// Proxy for the InGe web service LiDPruefungTeilnehmendeMeldenService23, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.LiDPruefungTeilnehmendeMeldenService23
{
    /// <summary>
    /// Every Adresse member is a reference, so any one left null is simply omitted. The service
    /// therefore receives only the address parts that were filled in, always in the Order sequence.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3")]
    public class Adresse
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string adresszusatz { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bundesland { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string careOf { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string hausnummer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string plz { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string postfach { get; set; }
        /// <summary>
        /// staat is a Staat holding a single code string, and nothing here checks that string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public Staat staat { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string strasse { get; set; }
    }

    /// <summary>
    /// The Pruefung that the participants are reported for is named only by its kennung.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3")]
    public class LiDPruefungIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3")]
    public class LiDPruefungTeilnehmendeMeldenInputMessage
    {
        /// <summary>
        /// transaktionssteuerung and pruefung come first, then every gefoerdert entry, then every
        /// selbstzahlend entry, in that order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public LiDPruefungIdentifikation pruefung { get; set; }
        /// <summary>
        /// XmlElement on the array writes one gefoerdert element per entry with no wrapper, in
        /// array order. Three funded participants become three sibling gefoerdert elements, and a
        /// null or empty array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("gefoerdert", Order=2)]
        public TeilnehmerIdentifikation[] gefoerdert { get; set; }
        /// <summary>
        /// Self-paying participants are sent as full personal data, not as an aktenzeichen, again
        /// as flat repeated elements after the last gefoerdert entry.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("selbstzahlend", Order=3)]
        public PersonendatenSelbstzahlend[] selbstzahlend { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3")]
    public class LiDPruefungTeilnehmendeMeldenOutputMessage
    {
        /// <summary>
        /// The reply lists self-paying participants as repeated selbstzahlend elements, each
        /// pairing a kennung with its personal data. The array is null when the reply holds none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("selbstzahlend", Order=0)]
        public Selbstzahlend[] selbstzahlend { get; set; }
        /// <summary>
        /// transaktionsdaten follows the selbstzahlend list, and it is null when the reply omits
        /// it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3")]
    public class Meldung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beschreibung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string meldung { get; set; }
        /// <summary>
        /// A missing sequenz reads as 0, since the long has no Specified partner.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long sequenz { get; set; }
    }

    /// <summary>
    /// PersonenDaten appears only in the reply. Its element order differs from
    /// PersonendatenSelbstzahlend: vorname is at Order 3 here but at Order 6 there, and the
    /// nationality types differ too. The two classes cannot share a serializer mapping even though
    /// they hold the same data.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3")]
    public class PersonenDaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Adresse adresse { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string familienname { get; set; }
        /// <summary>
        /// The NichtVorhanden flags are plain bools without Specified partners, so they are always
        /// written, and false goes out whenever they are not set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool familiennameNichtVorhanden { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string vorname { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool vornameNichtVorhanden { get; set; }
        /// <summary>
        /// geburtsdatum is a string, not a DateTime, so it goes out exactly as given and its format
        /// is the caller's concern.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string geburtsdatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string geburtsort { get; set; }
        /// <summary>
        /// Nationality in the reply uses the Staatsangehoerigkeit type, which has the same single
        /// code member as Staat.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public Staatsangehoerigkeit staatsangehoerigkeit { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3")]
    public class PersonendatenSelbstzahlend
    {
        /// <summary>
        /// On input the element sequence is adresse, familienname, familiennameNichtVorhanden,
        /// geburtsdatum, geburtsort, staatsangehoerigkeit, vorname, vornameNichtVorhanden.
        /// Properties have to be set by name; copying them by position from PersonenDaten would not
        /// match this order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Adresse adresse { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string familienname { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool familiennameNichtVorhanden { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string geburtsdatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string geburtsort { get; set; }
        /// <summary>
        /// On input, nationality is typed as Staat, the same type used for Adresse.staat, whereas
        /// the reply uses Staatsangehoerigkeit.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Staat staatsangehoerigkeit { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string vorname { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool vornameNichtVorhanden { get; set; }
    }

    /// <summary>
    /// The wrapped body is one wrapper element with this name and namespace, with nachricht as its
    /// only child.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="LiDPruefungTeilnehmendeMelden_pruefungTeilnehmendeMeldenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3", IsWrapped=true)]
    public class pruefungTeilnehmendeMeldenRequest
    {
        /// <summary>
        /// The element is named nachricht after the field, because no Name is given.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3", Order=0)]
        public LiDPruefungTeilnehmendeMeldenInputMessage nachricht;
        public pruefungTeilnehmendeMeldenRequest() { }
        public pruefungTeilnehmendeMeldenRequest(LiDPruefungTeilnehmendeMeldenInputMessage nachricht) { this.nachricht = nachricht; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="LiDPruefungTeilnehmendeMelden_pruefungTeilnehmendeMeldenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3", IsWrapped=true)]
    public class pruefungTeilnehmendeMeldenResponse
    {
        /// <summary>
        /// The reply is matched by the field name result, which stays null when the element is
        /// absent.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3", Order=0)]
        public LiDPruefungTeilnehmendeMeldenOutputMessage result;
        public pruefungTeilnehmendeMeldenResponse() { }
        public pruefungTeilnehmendeMeldenResponse(LiDPruefungTeilnehmendeMeldenOutputMessage result) { this.result = result; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3")]
    public class Selbstzahlend
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        /// <summary>
        /// personenDaten comes after kennung and holds the reply-side PersonenDaten shape, not the
        /// input shape.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public PersonenDaten personenDaten { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3")]
    public class Staat
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3")]
    public class Staatsangehoerigkeit
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3")]
    public class TeilnehmerIdentifikation
    {
        /// <summary>
        /// A funded participant is identified only by aktenzeichen and a geburtsdatum string, and
        /// both are sent unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string aktenzeichen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string geburtsdatum { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        /// <summary>
        /// Messages arrive as flat repeated meldung elements, and the array stays null when the
        /// reply holds none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMeldenSchema/2.3")]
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
        /// nurSynchron is written only when nurSynchronSpecified is true; on reading, the
        /// serializer sets the Specified flag when the element is present. The same pairing holds
        /// for nurValidieren below.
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

    /// <summary>
    /// ConfigurationName applies only to clients built from configuration. The constructor below
    /// takes the binding and address directly, and the contract namespace is separate from the
    /// schema namespace.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungTeilnehmendeMelden/2.3", ConfigurationName="LiDPruefungTeilnehmendeMeldenService23.LiDPruefungTeilnehmendeMelden")]
    public interface LiDPruefungTeilnehmendeMelden
    {
        /// <summary>
        /// The SOAP action is pruefungTeilnehmendeMelden, and ReplyAction "*" accepts any reply
        /// action. XmlSerializerFormat with SupportFaults has XmlSerializer handle messages and
        /// faults, so the Order and array attributes above decide the wire shape.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="pruefungTeilnehmendeMelden", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        pruefungTeilnehmendeMeldenResponse pruefungTeilnehmendeMelden(pruefungTeilnehmendeMeldenRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="pruefungTeilnehmendeMelden", ReplyAction="*")]
        System.Threading.Tasks.Task<pruefungTeilnehmendeMeldenResponse> pruefungTeilnehmendeMeldenAsync(pruefungTeilnehmendeMeldenRequest request);
    }

    public class LiDPruefungTeilnehmendeMeldenClient : System.ServiceModel.ClientBase<LiDPruefungTeilnehmendeMelden>, LiDPruefungTeilnehmendeMelden
    {
        public LiDPruefungTeilnehmendeMeldenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Forwards to the channel that ClientBase built from the constructor's binding and
        /// address, so faults and transport errors come back as exceptions.
        /// </summary>
        pruefungTeilnehmendeMeldenResponse LiDPruefungTeilnehmendeMelden.pruefungTeilnehmendeMelden(pruefungTeilnehmendeMeldenRequest request)
        {
            return base.Channel.pruefungTeilnehmendeMelden(request);
        }

        /// <summary>
        /// Wraps the input message in a request, sends it and returns the unwrapped output message,
        /// whose selbstzahlend list and transaktionsdaten callers then read.
        /// </summary>
        public LiDPruefungTeilnehmendeMeldenOutputMessage pruefungTeilnehmendeMelden(LiDPruefungTeilnehmendeMeldenInputMessage nachricht)
        {
            pruefungTeilnehmendeMeldenRequest inValue = new pruefungTeilnehmendeMeldenRequest();
            inValue.nachricht = nachricht;
            // The cast is what reaches the explicit interface implementation; the public overload
            // takes an input message, so an uncast call would not bind to a request.
            pruefungTeilnehmendeMeldenResponse retVal = ((LiDPruefungTeilnehmendeMelden)(this)).pruefungTeilnehmendeMelden(inValue);
            // The result is returned as deserialized and is null when the reply had no result
            // element.
            return retVal.result;
        }

        /// <summary>
        /// The Task form has no unwrapping overload, so callers build the request wrapper and read
        /// .result once the task completes.
        /// </summary>
        System.Threading.Tasks.Task<pruefungTeilnehmendeMeldenResponse> LiDPruefungTeilnehmendeMelden.pruefungTeilnehmendeMeldenAsync(pruefungTeilnehmendeMeldenRequest request)
        {
            return base.Channel.pruefungTeilnehmendeMeldenAsync(request);
        }
    }
}
