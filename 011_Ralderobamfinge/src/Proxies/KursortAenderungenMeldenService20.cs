// Proxy for the InGe web service KursortAenderungenMeldenService20, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.KursortAenderungenMeldenService20
{
    /// <summary>
    /// Maps, as XmlSerializer classes and a WCF contract, the SOAP exchange that reports Kursort
    /// changes for a Kurs. A caller fills a KursortAenderungInputMessage with the
    /// Transaktionssteuerung, the KursIdentifikation and one or more dated KursortAenderung
    /// entries, then passes it to KursortAenderungenMeldenClient. The client wraps the message in
    /// kursortAenderungenMeldenRequest, whose message contract adds the outer wrapper element, and
    /// sends it through the channel that ClientBase holds. It then unwraps the
    /// KursortAenderungOutputMessage from the response wrapper. The reply carries a transaction
    /// kennung and the Meldung entries the service returns. The only state kept between calls is
    /// the channel inside the client instance.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursortAenderungenMeldenSchema/2.0")]
    public class KursIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursortAenderungenMeldenSchema/2.0")]
    public class KursortAenderung
    {
        /// <summary>
        /// gueltigAb is a non-nullable DateTime, so it is always written; an unset value goes out
        /// as DateTime.MinValue rather than being left out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime gueltigAb { get; set; }
        /// <summary>
        /// kursort uses the KursortIdentifikation type from the Data namespace, not a class of this
        /// namespace; Order=1 places it after gueltigAb in the element sequence.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::Raldero.bamf.inge.Data.KursortIdentifikation kursort { get; set; }
    }

    /// <summary>
    /// IsWrapped=true makes WCF enclose the body members in one element named by WrapperName in
    /// WrapperNamespace, so the input message appears as a child of that wrapper rather than as the
    /// body root.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="KursortAenderungenMelden_kursortAenderungenMeldenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursortAenderungenMeldenSchema/2.0", IsWrapped=true)]
    public class kursortAenderungenMeldenRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursortAenderungenMeldenSchema/2.0", Order=0)]
        public KursortAenderungInputMessage nachricht;
        /// <summary>
        /// The parameterless constructor lets WCF create the contract when it builds or reads a
        /// message; the other constructor only stores its argument.
        /// </summary>
        public kursortAenderungenMeldenRequest() { }
        public kursortAenderungenMeldenRequest(KursortAenderungInputMessage nachricht) { this.nachricht = nachricht; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="KursortAenderungenMelden_kursortAenderungenMeldenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursortAenderungenMeldenSchema/2.0", IsWrapped=true)]
    public class kursortAenderungenMeldenResponse
    {
        /// <summary>
        /// The public client method returns this field as is.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursortAenderungenMeldenSchema/2.0", Order=0)]
        public KursortAenderungOutputMessage result;
        public kursortAenderungenMeldenResponse() { }
        public kursortAenderungenMeldenResponse(KursortAenderungOutputMessage result) { this.result = result; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursortAenderungenMeldenSchema/2.0")]
    public class KursortAenderungInputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursIdentifikation kurs { get; set; }
        /// <summary>
        /// Because XmlElementAttribute is on an array, each entry is written as its own repeated
        /// kursortAenderungen element directly inside the message, with no enclosing list element;
        /// a null array writes no such element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("kursortAenderungen", Order=2)]
        public KursortAenderung[] kursortAenderungen { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursortAenderungenMeldenSchema/2.0")]
    public class KursortAenderungOutputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursortAenderungenMeldenSchema/2.0")]
    public class Meldung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beschreibung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string meldung { get; set; }
        /// <summary>
        /// sequenz is a non-nullable long, so a reply without it leaves 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long sequenz { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursortAenderungenMeldenSchema/2.0")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        /// <summary>
        /// Each repeated meldung element in the reply becomes one array entry, in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursortAenderungenMeldenSchema/2.0")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        /// <summary>
        /// XmlSerializer writes nurSynchron only when nurSynchronSpecified is true; setting
        /// nurSynchron = true alone leaves the element out, so both must be set for the flag to be
        /// sent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool nurSynchron { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurSynchronSpecified { get; set; }
        /// <summary>
        /// nurValidieren pairs with nurValidierenSpecified in the same way; while the Specified
        /// flag is false the element is omitted, whatever nurValidieren holds.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool nurValidieren { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurValidierenSpecified { get; set; }
        /// <summary>
        /// hersteller, produkt and version follow the two optional flags in element order; as
        /// strings with default settings, they are omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string hersteller { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string produkt { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string version { get; set; }
    }

    /// <summary>
    /// ConfigurationName is the key WCF uses to look up an endpoint in configuration; the client's
    /// only constructor passes binding and address directly, so that lookup is not used.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursortAenderungenMelden/2.0", ConfigurationName="KursortAenderungenMeldenService20.KursortAenderungenMelden")]
    public interface KursortAenderungenMelden
    {
        /// <summary>
        /// Action is the SOAP action sent with the request, and ReplyAction="*" accepts a reply
        /// with any action; SupportFaults=true has XmlSerializer handle faults as well.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="kursortAenderungenMelden", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        kursortAenderungenMeldenResponse kursortAenderungenMelden(kursortAenderungenMeldenRequest request);

        /// <summary>
        /// The Task-based variant uses the same Action and the same request and response wrappers
        /// as the synchronous operation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="kursortAenderungenMelden", ReplyAction="*")]
        System.Threading.Tasks.Task<kursortAenderungenMeldenResponse> kursortAenderungenMeldenAsync(kursortAenderungenMeldenRequest request);
    }

    /// <summary>
    /// Both interface members are implemented explicitly, so code holding the class sees only the
    /// unwrapping kursortAenderungenMelden; the Task form is reachable only through a
    /// KursortAenderungenMelden reference.
    /// </summary>
    public class KursortAenderungenMeldenClient : System.ServiceModel.ClientBase<KursortAenderungenMelden>, KursortAenderungenMelden
    {
        public KursortAenderungenMeldenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        kursortAenderungenMeldenResponse KursortAenderungenMelden.kursortAenderungenMelden(kursortAenderungenMeldenRequest request)
        {
            // Forwards unchanged to the channel that ClientBase holds, which performs the SOAP
            // call.
            return base.Channel.kursortAenderungenMelden(request);
        }

        public KursortAenderungOutputMessage kursortAenderungenMelden(KursortAenderungInputMessage nachricht)
        {
            // Wraps the caller's message in the request contract; a null nachricht is not checked
            // here.
            kursortAenderungenMeldenRequest inValue = new kursortAenderungenMeldenRequest();
            inValue.nachricht = nachricht;
            // The cast reaches the explicit interface member, which this overload of the same name
            // would otherwise hide; a SOAP fault or transport error arrives here as an exception,
            // so result is read only after a normal reply.
            kursortAenderungenMeldenResponse retVal = ((KursortAenderungenMelden)(this)).kursortAenderungenMelden(inValue);
            return retVal.result;
        }

        System.Threading.Tasks.Task<kursortAenderungenMeldenResponse> KursortAenderungenMelden.kursortAenderungenMeldenAsync(kursortAenderungenMeldenRequest request)
        {
            // Returns the wrapper response, so the awaiting caller reads result itself.
            return base.Channel.kursortAenderungenMeldenAsync(request);
        }
    }
}
