// Proxy for the InGe web service LiDPruefungStornierenService23, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.LiDPruefungStornierenService23
{
    /// <summary>
    /// LiDPruefungIdentifikation names an existing Pruefung by its kennung alone. In this service
    /// it is the only data that goes with the control block.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungStornierenSchema/2.3")]
    public class LiDPruefungIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungStornierenSchema/2.3")]
    public class LiDPruefungStornierenInputMessage
    {
        /// <summary>
        /// transaktionssteuerung comes before pruefung on the wire. A null pruefung leaves its
        /// element out, and the service then receives no kennung to act on.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public LiDPruefungIdentifikation pruefung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungStornierenSchema/2.3")]
    public class LiDPruefungStornierenOutputMessage
    {
        /// <summary>
        /// The reply carries only transaktionsdaten, so the outcome has to be read from its kennung
        /// and meldung entries. It is null when the reply omits it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    /// <summary>
    /// This Meldung mirrors the Erfassen one in shape, but it is serialized in this schema
    /// namespace. The two types cannot be mixed or assigned to each other.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungStornierenSchema/2.3")]
    public class Meldung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beschreibung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string meldung { get; set; }
        /// <summary>
        /// sequenz has no Specified partner, so a missing element reads as 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long sequenz { get; set; }
    }

    /// <summary>
    /// The wrapped body is a single wrapper element with this name and namespace, with nachricht as
    /// its only child. The name has to match what the service expects.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="LiDPruefungStornieren_pruefungStornierenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/LiDPruefungStornierenSchema/2.3", IsWrapped=true)]
    public class pruefungStornierenRequest
    {
        /// <summary>
        /// With no Name given, the element takes the field name nachricht.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungStornierenSchema/2.3", Order=0)]
        public LiDPruefungStornierenInputMessage nachricht;
        public pruefungStornierenRequest() { }
        public pruefungStornierenRequest(LiDPruefungStornierenInputMessage nachricht) { this.nachricht = nachricht; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="LiDPruefungStornieren_pruefungStornierenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/LiDPruefungStornierenSchema/2.3", IsWrapped=true)]
    public class pruefungStornierenResponse
    {
        /// <summary>
        /// The reply element is matched by the field name result, which stays null when it is
        /// absent.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungStornierenSchema/2.3", Order=0)]
        public LiDPruefungStornierenOutputMessage result;
        public pruefungStornierenResponse() { }
        public pruefungStornierenResponse(LiDPruefungStornierenOutputMessage result) { this.result = result; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungStornierenSchema/2.3")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        /// <summary>
        /// The repeated meldung elements arrive without a wrapper and collect into this array; it
        /// is null when there are none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungStornierenSchema/2.3")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        /// <summary>
        /// Example: nurValidieren = true with nurValidierenSpecified = false writes no
        /// nurValidieren element. Both flags need their Specified partner set to true before they
        /// reach the service.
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
    /// ConfigurationName applies only to clients built from configuration, and the constructor
    /// below takes the binding and address directly. The contract namespace is separate from the
    /// schema namespace.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungStornieren/2.3", ConfigurationName="LiDPruefungStornierenService23.LiDPruefungStornieren")]
    public interface LiDPruefungStornieren
    {
        /// <summary>
        /// The SOAP action is pruefungStornieren, and ReplyAction "*" accepts any reply action.
        /// XmlSerializerFormat with SupportFaults routes messages and faults through XmlSerializer
        /// so that the Xml attributes apply.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="pruefungStornieren", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        pruefungStornierenResponse pruefungStornieren(pruefungStornierenRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="pruefungStornieren", ReplyAction="*")]
        System.Threading.Tasks.Task<pruefungStornierenResponse> pruefungStornierenAsync(pruefungStornierenRequest request);
    }

    public class LiDPruefungStornierenClient : System.ServiceModel.ClientBase<LiDPruefungStornieren>, LiDPruefungStornieren
    {
        public LiDPruefungStornierenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Forwards to the ClientBase channel, so faults and communication errors come back as
        /// exceptions.
        /// </summary>
        pruefungStornierenResponse LiDPruefungStornieren.pruefungStornieren(pruefungStornierenRequest request)
        {
            return base.Channel.pruefungStornieren(request);
        }

        /// <summary>
        /// Wraps the input message, sends it and returns the unwrapped result, which is null when
        /// the reply had no result element.
        /// </summary>
        public LiDPruefungStornierenOutputMessage pruefungStornieren(LiDPruefungStornierenInputMessage nachricht)
        {
            pruefungStornierenRequest inValue = new pruefungStornierenRequest();
            inValue.nachricht = nachricht;
            // The cast reaches the explicit interface implementation; without it, overload
            // resolution would pick this method, whose parameter type differs.
            pruefungStornierenResponse retVal = ((LiDPruefungStornieren)(this)).pruefungStornieren(inValue);
            return retVal.result;
        }

        /// <summary>
        /// For the Task form, callers build the request wrapper themselves and read .result when
        /// the task completes.
        /// </summary>
        System.Threading.Tasks.Task<pruefungStornierenResponse> LiDPruefungStornieren.pruefungStornierenAsync(pruefungStornierenRequest request)
        {
            return base.Channel.pruefungStornierenAsync(request);
        }
    }
}
