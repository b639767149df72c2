// Proxy for the InGe web service KursplanungStornierenService20, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.KursplanungStornierenService20
{
    /// <summary>
    /// The course is identified by a nested element with a kennung child, so the request carries
    /// kurs/kennung rather than a bare string.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungStornierenSchema/2.0")]
    public class KursIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// XmlSerializer writes the input in the Order shown: transaktionssteuerung, then kurs, then
    /// grundStornierung. Null members are left out.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungStornierenSchema/2.0")]
    public class KursplanungStornierenInputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursIdentifikation kurs { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string grundStornierung { get; set; }
    }

    /// <summary>
    /// The reply carries only transaktionsdaten. The result of the cancellation is read from its
    /// kennung and its meldung entries.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungStornierenSchema/2.0")]
    public class KursplanungStornierenOutputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    /// <summary>
    /// Only the schema namespace, ending in 2.0, tells this wrapper apart from the same-named types
    /// in the Raldero.bamf.inge.KursplanungStornierenService10 namespace. Those are separate C#
    /// types and cannot be passed here.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="KursplanungStornieren_kursplanungStornierenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursplanungStornierenSchema/2.0", IsWrapped=true)]
    public class kursplanungStornierenRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungStornierenSchema/2.0", Order=0)]
        public KursplanungStornierenInputMessage nachricht;
        public kursplanungStornierenRequest() { }
        public kursplanungStornierenRequest(KursplanungStornierenInputMessage nachricht) { this.nachricht = nachricht; }
    }

    /// <summary>
    /// WCF reads the reply wrapper named here and deserializes its child into result.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="KursplanungStornieren_kursplanungStornierenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursplanungStornierenSchema/2.0", IsWrapped=true)]
    public class kursplanungStornierenResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungStornierenSchema/2.0", Order=0)]
        public KursplanungStornierenOutputMessage result;
        public kursplanungStornierenResponse() { }
        public kursplanungStornierenResponse(KursplanungStornierenOutputMessage result) { this.result = result; }
    }

    /// <summary>
    /// Meldung is one entry in Transaktionsdaten.meldung. Its four elements follow a fixed order,
    /// and sequenz, as a long, is written even when it is 0.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungStornierenSchema/2.0")]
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

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungStornierenSchema/2.0")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        /// <summary>
        /// The array is flattened into repeated meldung siblings under Transaktionsdaten. Check it
        /// for null before iterating, because it is a plain reference property.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    /// <summary>
    /// Three strings, hersteller, produkt and version, follow the two optional flags at Order 5 to
    /// 7.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungStornierenSchema/2.0")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        /// <summary>
        /// nurSynchron is sent only when nurSynchronSpecified is true. On reading, the flag becomes
        /// true when the element is present.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool nurSynchron { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurSynchronSpecified { get; set; }
        /// <summary>
        /// nurValidieren works the same way through nurValidierenSpecified. With the flag false,
        /// the value of nurValidieren is ignored on writing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool nurValidieren { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurValidierenSpecified { get; set; }
        /// <summary>
        /// These three strings come after nurValidieren in the XML even when neither flag is
        /// written. A null value leaves its element out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string hersteller { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string produkt { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string version { get; set; }
    }

    /// <summary>
    /// ConfigurationName is the name configuration would match on. The client still takes its
    /// binding and address in code.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungStornieren/2.0", ConfigurationName="KursplanungStornierenService20.KursplanungStornieren")]
    public interface KursplanungStornieren
    {
        /// <summary>
        /// The SOAP action string is sent with every call, and any reply action is accepted.
        /// XmlSerializerFormat makes the Xml attributes on the message types govern the wire
        /// format, including fault details.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="kursplanungStornieren", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        kursplanungStornierenResponse kursplanungStornieren(kursplanungStornierenRequest request);

        /// <summary>
        /// Because of the shared Action and the naming pair X and XAsync, WCF treats this method as
        /// the same operation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="kursplanungStornieren", ReplyAction="*")]
        System.Threading.Tasks.Task<kursplanungStornierenResponse> kursplanungStornierenAsync(kursplanungStornierenRequest request);
    }

    /// <summary>
    /// This is a thin client: the explicit interface methods hand requests to ClientBase.Channel,
    /// and the public method adds wrapping and unwrapping.
    /// </summary>
    public class KursplanungStornierenClient : System.ServiceModel.ClientBase<KursplanungStornieren>, KursplanungStornieren
    {
        public KursplanungStornierenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// This method is reachable only through a reference of the interface type.
        /// </summary>
        kursplanungStornierenResponse KursplanungStornieren.kursplanungStornieren(kursplanungStornierenRequest request)
        {
            return base.Channel.kursplanungStornieren(request);
        }

        /// <summary>
        /// The method builds a kursplanungStornierenRequest around nachricht, sends it
        /// synchronously and returns result. It throws whatever the channel throws, for example a
        /// FaultException for a SOAP fault.
        /// </summary>
        public KursplanungStornierenOutputMessage kursplanungStornieren(KursplanungStornierenInputMessage nachricht)
        {
            kursplanungStornierenRequest inValue = new kursplanungStornierenRequest();
            inValue.nachricht = nachricht;
            // The cast selects the explicit interface method. A call through this would not bind
            // to it.
            kursplanungStornierenResponse retVal = ((KursplanungStornieren)(this)).kursplanungStornieren(inValue);
            return retVal.result;
        }

        /// <summary>
        /// The async call returns the raw response wrapper, so the caller reads result from it
        /// after awaiting. It is reachable only through the interface.
        /// </summary>
        System.Threading.Tasks.Task<kursplanungStornierenResponse> KursplanungStornieren.kursplanungStornierenAsync(kursplanungStornierenRequest request)
        {
            return base.Channel.kursplanungStornierenAsync(request);
        }
    }
}
