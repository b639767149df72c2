// Proxy for the InGe web service LiDPruefungErfassenService23, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.LiDPruefungErfassenService23
{
    /// <summary>
    /// XmlSerializer writes and reads every type in this namespace as elements qualified with the
    /// schema namespace. The other service namespaces declare types with the same names under their
    /// own schema namespaces, so those types are not interchangeable with these, even where their
    /// members match.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassenSchema/2.3")]
    public class KursortIdentifikation
    {
        /// <summary>
        /// When one member of a class carries an Order, XmlSerializer requires an Order on every
        /// serialized member of that class. A property added without one makes building the
        /// serializer fail, and the numbers fix the element sequence the service receives.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassenSchema/2.3")]
    public class KurstraegerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassenSchema/2.3")]
    public class LiDPruefung
    {
        /// <summary>
        /// datum is a value type with no Specified partner, so it is always written; if it is never
        /// set, default(DateTime), which is DateTime.MinValue, goes out. The time of day travels
        /// separately as the uhrzeit string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime datum { get; set; }
        /// <summary>
        /// XmlElement on an array gives a flat run of repeated email elements with no wrapper
        /// element. Two addresses become two sibling email elements between datum and kurstraeger,
        /// and a null or empty array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string[] email { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KurstraegerIdentifikation kurstraeger { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public StandortIdentifikation lieferungStandort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KursortIdentifikation pruefungsort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string raumnummer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public RechnungStandortIdentifikation rechnungStandort { get; set; }
        /// <summary>
        /// uhrzeit and raumnummer are passed through as plain strings, and nothing here checks
        /// their format before sending.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string uhrzeit { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassenSchema/2.3")]
    public class LiDPruefungErfassenInputMessage
    {
        /// <summary>
        /// Order puts transaktionssteuerung ahead of pruefungDaten in every request, and both are
        /// reached only through pruefungErfassenRequest.nachricht.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public LiDPruefung pruefungDaten { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassenSchema/2.3")]
    public class LiDPruefungErfassenOutputMessage
    {
        /// <summary>
        /// When the reply lacks an element, the deserializer leaves the matching property null, so
        /// callers check pruefung and transaktionsdaten before reading their kennung.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Pruefung pruefung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassenSchema/2.3")]
    public class Meldung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beschreibung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string meldung { get; set; }
        /// <summary>
        /// sequenz is a long with no Specified partner, so it reads as 0 when a reply omits it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long sequenz { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassenSchema/2.3")]
    public class Pruefung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// Because the contract is wrapped, the SOAP body becomes a single wrapper element with this
    /// name and namespace, and nachricht is its only child. Changing WrapperName or
    /// WrapperNamespace changes what the service is sent.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="LiDPruefungErfassen_pruefungErfassenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassenSchema/2.3", IsWrapped=true)]
    public class pruefungErfassenRequest
    {
        /// <summary>
        /// No Name is given, so WCF uses the field name and the wire element is called nachricht;
        /// renaming the field renames the element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassenSchema/2.3", Order=0)]
        public LiDPruefungErfassenInputMessage nachricht;
        public pruefungErfassenRequest() { }
        public pruefungErfassenRequest(LiDPruefungErfassenInputMessage nachricht) { this.nachricht = nachricht; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="LiDPruefungErfassen_pruefungErfassenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassenSchema/2.3", IsWrapped=true)]
    public class pruefungErfassenResponse
    {
        /// <summary>
        /// The reply element is matched by the field name result. If no such element arrives,
        /// result stays null.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassenSchema/2.3", Order=0)]
        public LiDPruefungErfassenOutputMessage result;
        public pruefungErfassenResponse() { }
        public pruefungErfassenResponse(LiDPruefungErfassenOutputMessage result) { this.result = result; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassenSchema/2.3")]
    public class RechnungStandortIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassenSchema/2.3")]
    public class StandortIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassenSchema/2.3")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        /// <summary>
        /// Messages are read as a flat list of repeated meldung elements, and the array stays null
        /// when the reply holds none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassenSchema/2.3")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        /// <summary>
        /// nurSynchron is written only when nurSynchronSpecified is true, because XmlSerializer
        /// pairs a bool with its XmlIgnore'd Specified property. Setting nurSynchron = true and
        /// leaving Specified false sends no element at all. On reading, Specified is set to true
        /// when the element is present.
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
    /// The contract namespace differs from the schema namespace of the messages. ConfigurationName
    /// matters only when the client is built from configuration, and the one client constructor
    /// here takes the binding and address directly.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungErfassen/2.3", ConfigurationName="LiDPruefungErfassenService23.LiDPruefungErfassen")]
    public interface LiDPruefungErfassen
    {
        /// <summary>
        /// Action is the SOAP action sent with the call, and ReplyAction "*" accepts a reply with
        /// any action. XmlSerializerFormat makes WCF serialize the messages, and with SupportFaults
        /// the faults, through XmlSerializer so that the Xml attributes above apply.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="pruefungErfassen", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        pruefungErfassenResponse pruefungErfassen(pruefungErfassenRequest request);

        /// <summary>
        /// The Task form uses the same Action and the same request and response types as the
        /// synchronous operation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="pruefungErfassen", ReplyAction="*")]
        System.Threading.Tasks.Task<pruefungErfassenResponse> pruefungErfassenAsync(pruefungErfassenRequest request);
    }

    /// <summary>
    /// The client keeps no state of its own. ClientBase holds the channel built from the binding
    /// and address given to the constructor, and every call passes through it.
    /// </summary>
    public class LiDPruefungErfassenClient : System.ServiceModel.ClientBase<LiDPruefungErfassen>, LiDPruefungErfassen
    {
        public LiDPruefungErfassenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// The explicit implementation forwards to the channel that ClientBase creates from the
        /// binding and address. Faults and transport errors surface as exceptions here.
        /// </summary>
        pruefungErfassenResponse LiDPruefungErfassen.pruefungErfassen(pruefungErfassenRequest request)
        {
            return base.Channel.pruefungErfassen(request);
        }

        /// <summary>
        /// Wraps the input message in a request, sends it through the explicit interface method and
        /// returns only the unwrapped result. Callers need not touch the wrapper types.
        /// </summary>
        public LiDPruefungErfassenOutputMessage pruefungErfassen(LiDPruefungErfassenInputMessage nachricht)
        {
            pruefungErfassenRequest inValue = new pruefungErfassenRequest();
            inValue.nachricht = nachricht;
            // The cast is required because the explicit implementation cannot be reached through
            // the class. Without it, the call would bind to this public overload, which takes an
            // input message, not a request.
            pruefungErfassenResponse retVal = ((LiDPruefungErfassen)(this)).pruefungErfassen(inValue);
            // The result goes back as the deserializer left it, null included when the reply
            // carried no result element.
            return retVal.result;
        }

        /// <summary>
        /// The asynchronous path has no unwrapping overload, so callers build a
        /// pruefungErfassenRequest and read .result from the finished task themselves.
        /// </summary>
        System.Threading.Tasks.Task<pruefungErfassenResponse> LiDPruefungErfassen.pruefungErfassenAsync(pruefungErfassenRequest request)
        {
            return base.Channel.pruefungErfassenAsync(request);
        }
    }
}
