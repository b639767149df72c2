// Proxy for the InGe web service SprachtestMeldenService10, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.SprachtestMeldenService10
{
    /// <summary>
    /// XmlType puts this class and all its child elements in the schema namespace given here, so
    /// XmlSerializer writes every property as a namespace-qualified element. The Order numbers fix
    /// the element sequence. Once one member of a class carries an Order, XmlSerializer requires
    /// every serialized member of that class to carry one.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestMeldenSchema/1.0")]
    public class Adresse
    {
        /// <summary>
        /// Every member here is a string or a class reference, so a null value is left out of the
        /// XML entirely rather than written as an empty element.
        /// </summary>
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
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string strasse { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public Staat staat { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestMeldenSchema/1.0")]
    public class KurstraegerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestMeldenSchema/1.0")]
    public class Meldung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beschreibung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string meldung { get; set; }
        /// <summary>
        /// sequenz is a long with no Specified companion, so it is always part of the XML. When a
        /// reply omits it, the property keeps its default of 0, which cannot be told apart from a
        /// real 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long sequenz { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestMeldenSchema/1.0")]
    public class Personendaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string familienname { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string vorname { get; set; }
        /// <summary>
        /// geburtsdatum is a plain string, so the serializer passes the caller's text through
        /// unchanged and does no date formatting or checking.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string geburtsdatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string geburtsort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string geschlecht { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Adresse postadresse { get; set; }
        /// <summary>
        /// A named XmlElement on an array writes each item as its own staatsangehoerigkeit element
        /// directly under the parent, with no wrapper element. Three items give three sibling
        /// elements, and a null or empty array gives none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("staatsangehoerigkeit", Order=6)]
        public Staat[] staatsangehoerigkeit { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public Adresse wohnadresse { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestMeldenSchema/1.0")]
    public class SprachtestIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string auftragsnummer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bogennummer { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestMeldenSchema/1.0")]
    public class TeilnehmerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string aktenzeichen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string geburtsdatum { get; set; }
    }

    /// <summary>
    /// With IsWrapped true, WCF puts the body inside a single wrapper element with this name and
    /// namespace, and the field nachricht becomes its only child element.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SprachtestMelden_testereignisMeldenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/SprachtestMeldenSchema/1.0", IsWrapped=true)]
    public class testereignisMeldenRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestMeldenSchema/1.0", Order=0)]
        public TestereignisInputMessage nachricht;
        /// <summary>
        /// The parameterless constructor lets the serializer create the message itself; the second
        /// overload only assigns nachricht.
        /// </summary>
        public testereignisMeldenRequest() { }
        public testereignisMeldenRequest(TestereignisInputMessage nachricht) { this.nachricht = nachricht; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SprachtestMelden_testereignisMeldenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/SprachtestMeldenSchema/1.0", IsWrapped=true)]
    public class testereignisMeldenResponse
    {
        /// <summary>
        /// WCF reads the child element named after this field from the response wrapper; when the
        /// reply carries no such element, result stays null.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestMeldenSchema/1.0", Order=0)]
        public TestereignisOutputMessage result;
        public testereignisMeldenResponse() { }
        public testereignisMeldenResponse(TestereignisOutputMessage result) { this.result = result; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestMeldenSchema/1.0")]
    public class TestereignisOutputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestMeldenSchema/1.0")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestMeldenSchema/1.0")]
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
        /// This follows the XmlSerializer Specified convention. While the flag is false,
        /// nurSynchron is not written at all, so nurSynchron = true with nurSynchronSpecified =
        /// false sends nothing. On reading, the flag is set to true only when the element was
        /// present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurSynchronSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool nurValidieren { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurValidierenSpecified { get; set; }
    }

    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestMelden/1.0", ConfigurationName="SprachtestMeldenService10.SprachtestMelden")]
    public interface SprachtestMelden
    {
        /// <summary>
        /// XmlSerializerFormat makes WCF use XmlSerializer instead of the data contract serializer,
        /// which is what gives the XmlElement and Order attributes their effect. SupportFaults
        /// routes fault details through XmlSerializer as well, and ReplyAction "*" accepts a reply
        /// with any action.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="testereignisMelden", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        testereignisMeldenResponse testereignisMelden(testereignisMeldenRequest request);

        /// <summary>
        /// A Task-returning method named after the synchronous one plus Async, with the same
        /// Action, is treated by WCF as the asynchronous form of the same operation, so both send
        /// the same message.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="testereignisMelden", ReplyAction="*")]
        System.Threading.Tasks.Task<testereignisMeldenResponse> testereignisMeldenAsync(testereignisMeldenRequest request);
    }

    /// <summary>
    /// The explicit interface members forward the wrapped messages to the channel. The public
    /// testereignisMelden adds a form that hides the request and response wrappers from callers.
    /// </summary>
    public class SprachtestMeldenClient : System.ServiceModel.ClientBase<SprachtestMelden>, SprachtestMelden
    {
        public SprachtestMeldenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        testereignisMeldenResponse SprachtestMelden.testereignisMelden(testereignisMeldenRequest request)
        {
            // ClientBase creates the channel on first access to Channel. The call blocks until the
            // reply arrives, and a SOAP fault from the service surfaces here as an exception.
            return base.Channel.testereignisMelden(request);
        }

        public TestereignisOutputMessage testereignisMelden(TestereignisInputMessage nachricht)
        {
            testereignisMeldenRequest inValue = new testereignisMeldenRequest();
            inValue.nachricht = nachricht;
            // The cast is needed because the request-typed overload is an explicit interface
            // implementation and cannot be reached through the class itself.
            testereignisMeldenResponse retVal = ((SprachtestMelden)(this)).testereignisMelden(inValue);
            // Only the body object is handed back, and it is null when the reply had no result
            // element.
            return retVal.result;
        }

        System.Threading.Tasks.Task<testereignisMeldenResponse> SprachtestMelden.testereignisMeldenAsync(testereignisMeldenRequest request)
        {
            // The asynchronous form exists only on the interface. Callers cast the client to
            // SprachtestMelden, build the testereignisMeldenRequest themselves and read result
            // from the awaited response.
            return base.Channel.testereignisMeldenAsync(request);
        }
    }
}
