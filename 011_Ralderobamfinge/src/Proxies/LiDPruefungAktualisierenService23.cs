// Proxy for the InGe web service LiDPruefungAktualisierenService23, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.LiDPruefungAktualisierenService23
{
    /// <summary>
    /// Each identification class holds only kennung. They are still distinct C# types, so a
    /// StandortIdentifikation cannot be assigned to pruefungsort or rechnungStandort.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisierenSchema/2.3")]
    public class KursortIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// The kurstraeger identification carries a single kennung element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisierenSchema/2.3")]
    public class KurstraegerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// LiDPruefung holds the values sent as pruefungDaten. XmlSerializer writes its eight elements
    /// in the Order shown, from datum through uhrzeit.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisierenSchema/2.3")]
    public class LiDPruefung
    {
        /// <summary>
        /// datum is a DateTime value type with no Specified companion, so it is always written. If
        /// it is left unset, the default DateTime value goes out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime datum { get; set; }
        /// <summary>
        /// An XmlElement attribute without a name on an array flattens it into repeated email
        /// elements. For example, two addresses give two email siblings between datum and
        /// kurstraeger, and a null array gives none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string[] email { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KurstraegerIdentifikation kurstraeger { get; set; }
        /// <summary>
        /// lieferungStandort and rechnungStandort use different identification types,
        /// StandortIdentifikation and RechnungStandortIdentifikation, even though both wrap one
        /// kennung.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public StandortIdentifikation lieferungStandort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KursortIdentifikation pruefungsort { get; set; }
        /// <summary>
        /// raumnummer is sent as given text and is not checked on the client.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string raumnummer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public RechnungStandortIdentifikation rechnungStandort { get; set; }
        /// <summary>
        /// uhrzeit is a string kept apart from datum. Its text is passed through unparsed and is
        /// left out when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string uhrzeit { get; set; }
    }

    /// <summary>
    /// pruefung names the record to update, and pruefungDaten holds the new values. They are
    /// written in that order after transaktionssteuerung.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisierenSchema/2.3")]
    public class LiDPruefungAktualisierenInputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public LiDPruefungIdentifikation pruefung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public LiDPruefung pruefungDaten { get; set; }
    }

    /// <summary>
    /// The reply carries only transaktionsdaten. Its kennung and its meldung entries report the
    /// outcome of the update.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisierenSchema/2.3")]
    public class LiDPruefungAktualisierenOutputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    /// <summary>
    /// LiDPruefungIdentifikation is the identification of the record being updated, a single
    /// kennung element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisierenSchema/2.3")]
    public class LiDPruefungIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// Meldung is one entry in Transaktionsdaten.meldung. sequenz is a long and reads as 0 when the
    /// reply omits it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisierenSchema/2.3")]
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
    /// WCF wraps nachricht in an element with this name and namespace, and IsWrapped=true makes
    /// that wrapper the single body element.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="LiDPruefungAktualisieren_pruefungAktualisierenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisierenSchema/2.3", IsWrapped=true)]
    public class pruefungAktualisierenRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisierenSchema/2.3", Order=0)]
        public LiDPruefungAktualisierenInputMessage nachricht;
        public pruefungAktualisierenRequest() { }
        /// <summary>
        /// The client's convenience method uses the parameterless constructor and then assigns
        /// nachricht. This overload does the same in one step.
        /// </summary>
        public pruefungAktualisierenRequest(LiDPruefungAktualisierenInputMessage nachricht) { this.nachricht = nachricht; }
    }

    /// <summary>
    /// WCF deserializes the child of this reply wrapper into result.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="LiDPruefungAktualisieren_pruefungAktualisierenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisierenSchema/2.3", IsWrapped=true)]
    public class pruefungAktualisierenResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisierenSchema/2.3", Order=0)]
        public LiDPruefungAktualisierenOutputMessage result;
        public pruefungAktualisierenResponse() { }
        public pruefungAktualisierenResponse(LiDPruefungAktualisierenOutputMessage result) { this.result = result; }
    }

    /// <summary>
    /// RechnungStandortIdentifikation is used only for rechnungStandort and wraps one kennung.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisierenSchema/2.3")]
    public class RechnungStandortIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// StandortIdentifikation is used only for lieferungStandort and wraps one kennung.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisierenSchema/2.3")]
    public class StandortIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// The meldung array is flattened into sibling elements after kennung. Guard against null
    /// before iterating.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisierenSchema/2.3")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    /// <summary>
    /// These are the control fields at the head of the request. The two bools are optional on the
    /// wire, and the three trailing strings are optional by being null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisierenSchema/2.3")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        /// <summary>
        /// nurSynchron is written only when nurSynchronSpecified is true, so the default false pair
        /// sends neither value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool nurSynchron { get; set; }
        /// <summary>
        /// XmlIgnore keeps this flag out of the XML. When reading, it records whether nurSynchron
        /// was present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurSynchronSpecified { get; set; }
        /// <summary>
        /// nurValidieren follows the same pattern and is sent only when nurValidierenSpecified is
        /// true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool nurValidieren { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurValidierenSpecified { get; set; }
        /// <summary>
        /// hersteller, produkt and version follow at Order 5 to 7. A null value leaves its element
        /// out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string hersteller { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string produkt { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string version { get; set; }
    }

    /// <summary>
    /// ConfigurationName is what an endpoint's contract setting in configuration would match. The
    /// client constructor below bypasses configuration.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAktualisieren/2.3", ConfigurationName="LiDPruefungAktualisierenService23.LiDPruefungAktualisieren")]
    public interface LiDPruefungAktualisieren
    {
        /// <summary>
        /// pruefungAktualisieren goes out as the SOAP action, and any reply action is accepted.
        /// XmlSerializerFormat with SupportFaults=true makes XmlSerializer read both the messages
        /// and the fault details.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="pruefungAktualisieren", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        pruefungAktualisierenResponse pruefungAktualisieren(pruefungAktualisierenRequest request);

        /// <summary>
        /// Through the X and XAsync pairing, WCF maps this method to the same operation as the
        /// synchronous one.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="pruefungAktualisieren", ReplyAction="*")]
        System.Threading.Tasks.Task<pruefungAktualisierenResponse> pruefungAktualisierenAsync(pruefungAktualisierenRequest request);
    }

    /// <summary>
    /// ClientBase creates the channel that both explicit interface methods forward to. The public
    /// pruefungAktualisieren is the only unwrapped entry point.
    /// </summary>
    public class LiDPruefungAktualisierenClient : System.ServiceModel.ClientBase<LiDPruefungAktualisieren>, LiDPruefungAktualisieren
    {
        /// <summary>
        /// The binding and the endpoint address are supplied in code, and nothing is read from
        /// configuration for them.
        /// </summary>
        public LiDPruefungAktualisierenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// This method is reachable only through the LiDPruefungAktualisieren interface.
        /// </summary>
        pruefungAktualisierenResponse LiDPruefungAktualisieren.pruefungAktualisieren(pruefungAktualisierenRequest request)
        {
            return base.Channel.pruefungAktualisieren(request);
        }

        /// <summary>
        /// The method wraps nachricht into pruefungAktualisierenRequest, calls the channel
        /// synchronously and returns result. Exceptions from the channel, including FaultException
        /// for SOAP faults, pass straight through.
        /// </summary>
        public LiDPruefungAktualisierenOutputMessage pruefungAktualisieren(LiDPruefungAktualisierenInputMessage nachricht)
        {
            pruefungAktualisierenRequest inValue = new pruefungAktualisierenRequest();
            inValue.nachricht = nachricht;
            // The interface cast is what reaches the explicit implementation, since the class has
            // no public method that takes the request wrapper.
            pruefungAktualisierenResponse retVal = ((LiDPruefungAktualisieren)(this)).pruefungAktualisieren(inValue);
            return retVal.result;
        }

        /// <summary>
        /// No unwrapped async helper exists. Await this through the interface and read result from
        /// the returned response.
        /// </summary>
        System.Threading.Tasks.Task<pruefungAktualisierenResponse> LiDPruefungAktualisieren.pruefungAktualisierenAsync(pruefungAktualisierenRequest request)
        {
            return base.Channel.pruefungAktualisierenAsync(request);
        }
    }
}
