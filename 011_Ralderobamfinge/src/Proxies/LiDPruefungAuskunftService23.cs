// Proxy for the InGe web service LiDPruefungAuskunftService23, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.LiDPruefungAuskunftService23
{
    /// <summary>
    /// Every member of Adresse except staat is a plain string that XmlSerializer reads as text
    /// without parsing. An element missing from the reply leaves its property null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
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
        /// staat is a nested element, and the country value sits in its code child, not directly in
        /// the text of staat.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public Staat staat { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string strasse { get; set; }
    }

    /// <summary>
    /// Auskunft carries the same eight leading fields as the update payload, from datum to uhrzeit.
    /// It adds the two participant lists and unterlagenVerschickt, in Order 0 to 10.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
    public class Auskunft
    {
        /// <summary>
        /// datum is a DateTime value type. If the reply omits it, it keeps its default value rather
        /// than becoming null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime datum { get; set; }
        /// <summary>
        /// The email addresses arrive as repeated email siblings that are gathered into this array.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string[] email { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Kurstraeger kurstraeger { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public LieferungStandort lieferungStandort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Pruefungsort pruefungsort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string raumnummer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public RechnungStandort rechnungStandort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string uhrzeit { get; set; }
        /// <summary>
        /// Each gefoerdert entry is a separate element directly under auskunft, with no list
        /// element around them. Check the array for null before iterating.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("gefoerdert", Order=8)]
        public Gefoerdert[] gefoerdert { get; set; }
        /// <summary>
        /// selbstzahlend is flattened in the same way. Its entries carry full personal data, unlike
        /// gefoerdert entries.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("selbstzahlend", Order=9)]
        public Selbstzahlend[] selbstzahlend { get; set; }
        /// <summary>
        /// unterlagenVerschickt has no Specified companion, so false is what the property shows
        /// both when the reply says false and when the element is missing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public bool unterlagenVerschickt { get; set; }
    }

    /// <summary>
    /// Gefoerdert holds two strings. geburtsdatum stays as raw text and is not converted to
    /// DateTime, so its format is whatever the service sent.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
    public class Gefoerdert
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string aktenzeichen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string geburtsdatum { get; set; }
    }

    /// <summary>
    /// Kurstraeger wraps one kennung. In this schema namespace the type is named Kurstraeger rather
    /// than KurstraegerIdentifikation.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
    public class Kurstraeger
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// The request names only the examination through pruefung, after transaktionssteuerung. No
    /// data values are sent.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
    public class LiDPruefungAuskunftAnfordernInputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public LiDPruefungIdentifikation pruefung { get; set; }
    }

    /// <summary>
    /// auskunft comes before transaktionsdaten in the reply. Either can be null if its element is
    /// missing, so check both before reading the answer or the messages.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
    public class LiDPruefungAuskunftAnfordernOutputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Auskunft auskunft { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    /// <summary>
    /// LiDPruefungIdentifikation selects the record being queried through its single kennung
    /// element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
    public class LiDPruefungIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// LieferungStandort wraps one kennung and is received as lieferungStandort inside auskunft.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
    public class LieferungStandort
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// Meldung is one entry in Transaktionsdaten.meldung. The long sequenz reads as 0 when absent.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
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
    /// In PersonenDaten, the strings become null when absent, while the two bool flags become false
    /// when absent. The flags are read independently of whether the matching name element is
    /// present.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
    public class PersonenDaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Adresse adresse { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string familienname { get; set; }
        /// <summary>
        /// familiennameNichtVorhanden is its own element at Order 2. A null familienname does not
        /// set it, and a true flag does not clear familienname.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool familiennameNichtVorhanden { get; set; }
        /// <summary>
        /// geburtsdatum here is also a string, kept as raw text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string geburtsdatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string geburtsort { get; set; }
        /// <summary>
        /// staatsangehoerigkeit is nested like staat, with the value in a code child.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Staatsangehoerigkeit staatsangehoerigkeit { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string vorname { get; set; }
        /// <summary>
        /// vornameNichtVorhanden is a plain bool with no Specified companion, so it reads false
        /// when the element is missing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool vornameNichtVorhanden { get; set; }
    }

    /// <summary>
    /// WCF wraps nachricht in this element, the single body element, and the service reads the
    /// request from it.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="LiDPruefungAuskunftAnfordern_pruefungAuskunftAnfordernElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3", IsWrapped=true)]
    public class pruefungAuskunftAnfordernRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3", Order=0)]
        public LiDPruefungAuskunftAnfordernInputMessage nachricht;
        public pruefungAuskunftAnfordernRequest() { }
        /// <summary>
        /// The parameterless constructor followed by assigning nachricht is the route the client's
        /// convenience method takes.
        /// </summary>
        public pruefungAuskunftAnfordernRequest(LiDPruefungAuskunftAnfordernInputMessage nachricht) { this.nachricht = nachricht; }
    }

    /// <summary>
    /// WCF reads the child of this wrapper into result.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="LiDPruefungAuskunftAnfordern_pruefungAuskunftAnfordernResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3", IsWrapped=true)]
    public class pruefungAuskunftAnfordernResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3", Order=0)]
        public LiDPruefungAuskunftAnfordernOutputMessage result;
        public pruefungAuskunftAnfordernResponse() { }
        public pruefungAuskunftAnfordernResponse(LiDPruefungAuskunftAnfordernOutputMessage result) { this.result = result; }
    }

    /// <summary>
    /// Pruefungsort wraps one kennung for the examination location named in auskunft.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
    public class Pruefungsort
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// RechnungStandort wraps one kennung and is received as rechnungStandort.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
    public class RechnungStandort
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// A Selbstzahlend entry pairs a kennung with a nested personenDaten element. personenDaten can
    /// be null if the reply omits it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
    public class Selbstzahlend
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public PersonenDaten personenDaten { get; set; }
    }

    /// <summary>
    /// Staat and Staatsangehoerigkeit have the same shape, one code string. They are still separate
    /// types, so one cannot be assigned where the other is expected.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
    public class Staat
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
    public class Staatsangehoerigkeit
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code { get; set; }
    }

    /// <summary>
    /// The meldung entries are flattened siblings after kennung. Guard the array against null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    /// <summary>
    /// These are the control fields sent with the query. nurSynchron and nurValidieren are written
    /// only when their Specified flags are true, and a null string among the last three leaves its
    /// element out.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunftSchema/2.3")]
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
        /// XmlIgnore keeps this flag out of the XML. On reading, it becomes true when nurSynchron
        /// was present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurSynchronSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool nurValidieren { get; set; }
        /// <summary>
        /// nurValidierenSpecified does the same for nurValidieren.
        /// </summary>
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
    /// This contract uses the LiDPruefungAuskunft/2.3 namespace, while the message elements use the
    /// schema namespace. ConfigurationName matters only for endpoints set up in configuration.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/LiDPruefungAuskunft/2.3", ConfigurationName="LiDPruefungAuskunftService23.LiDPruefungAuskunftAnfordern")]
    public interface LiDPruefungAuskunftAnfordern
    {
        /// <summary>
        /// pruefungAuskunftAnfordern is sent as the SOAP action, and any reply action is accepted.
        /// XmlSerializer handles messages and fault details because of XmlSerializerFormat with
        /// SupportFaults=true.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="pruefungAuskunftAnfordern", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        pruefungAuskunftAnfordernResponse pruefungAuskunftAnfordern(pruefungAuskunftAnfordernRequest request);

        /// <summary>
        /// Through the shared Action and the X and XAsync naming, WCF pairs this method with the
        /// synchronous operation.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="pruefungAuskunftAnfordern", ReplyAction="*")]
        System.Threading.Tasks.Task<pruefungAuskunftAnfordernResponse> pruefungAuskunftAnfordernAsync(pruefungAuskunftAnfordernRequest request);
    }

    /// <summary>
    /// Both explicit interface methods forward to ClientBase.Channel, and the public method unwraps
    /// the request and response for synchronous callers.
    /// </summary>
    public class LiDPruefungAuskunftAnfordernClient : System.ServiceModel.ClientBase<LiDPruefungAuskunftAnfordern>, LiDPruefungAuskunftAnfordern
    {
        /// <summary>
        /// The endpoint is fully set by the binding and address passed here.
        /// </summary>
        public LiDPruefungAuskunftAnfordernClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// This method is reachable only through the LiDPruefungAuskunftAnfordern interface.
        /// </summary>
        pruefungAuskunftAnfordernResponse LiDPruefungAuskunftAnfordern.pruefungAuskunftAnfordern(pruefungAuskunftAnfordernRequest request)
        {
            return base.Channel.pruefungAuskunftAnfordern(request);
        }

        /// <summary>
        /// The method wraps nachricht, makes a synchronous call and returns result, which holds
        /// auskunft and transaktionsdaten. Nothing is caught, so faults and transport errors reach
        /// the caller as exceptions.
        /// </summary>
        public LiDPruefungAuskunftAnfordernOutputMessage pruefungAuskunftAnfordern(LiDPruefungAuskunftAnfordernInputMessage nachricht)
        {
            pruefungAuskunftAnfordernRequest inValue = new pruefungAuskunftAnfordernRequest();
            inValue.nachricht = nachricht;
            // The cast to the interface selects the explicit implementation. The class has no
            // public method that accepts the request wrapper.
            pruefungAuskunftAnfordernResponse retVal = ((LiDPruefungAuskunftAnfordern)(this)).pruefungAuskunftAnfordern(inValue);
            return retVal.result;
        }

        /// <summary>
        /// The async call hands back the raw response wrapper. Callers cast to the interface, build
        /// pruefungAuskunftAnfordernRequest and read result once the task completes.
        /// </summary>
        System.Threading.Tasks.Task<pruefungAuskunftAnfordernResponse> LiDPruefungAuskunftAnfordern.pruefungAuskunftAnfordernAsync(pruefungAuskunftAnfordernRequest request)
        {
            return base.Channel.pruefungAuskunftAnfordernAsync(request);
        }
    }
}
