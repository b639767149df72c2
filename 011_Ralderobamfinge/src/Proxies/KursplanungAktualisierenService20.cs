// Proxy for the InGe web service KursplanungAktualisierenService20, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.KursplanungAktualisierenService20
{
    /// <summary>
    /// Every data class here carries this same XmlType namespace, so XmlSerializer writes and reads
    /// the whole message tree in it. Elements that arrive in any other namespace are skipped on
    /// reading instead of being bound to these properties.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0")]
    public class Abschnitt
    {
        /// <summary>
        /// Because members carry Order, XmlSerializer requires an Order on every serialized member
        /// of the type and writes the elements in ascending Order. beginn and ende are DateTime
        /// value types with no Specified flag, so they are always written, as DateTime.MinValue if
        /// never assigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime beginn { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime ende { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string kursabschnitt { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0")]
    public class KursGesamt
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kursart { get; set; }
        /// <summary>
        /// An XmlElement on an array writes each entry as its own zusatzangabe element, with no
        /// enclosing list element. A null or empty array therefore emits nothing, and entries keep
        /// their array order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string[] zusatzangabe { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KurstraegerIdentifikation traeger { get; set; }
    }

    /// <summary>
    /// KursIdentifikation, KursortIdentifikation and KurstraegerIdentifikation each hold a single
    /// kennung string. Because they are separate types, one cannot stand in for another when the
    /// message tree is built.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0")]
    public class KursIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0")]
    public class KursortIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0")]
    public class Kursplanung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KursGesamt allgemein { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursVerlauf verlauf { get; set; }
    }

    /// <summary>
    /// This is the root of the request. The client method places it in the request wrapper
    /// unchanged, and its parts go out as transaktionssteuerung, kurs, kursplanung in that order. A
    /// part left null is simply omitted, and nothing in this code checks that any part is present.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0")]
    public class KursplanungAktualisierenInputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursIdentifikation kurs { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Kursplanung kursplanung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0")]
    public class KursplanungAktualisierenOutputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    /// <summary>
    /// With IsWrapped=true, WCF puts the body inside a single element named by WrapperName in
    /// WrapperNamespace, and nachricht becomes its only child. Changing either name, or the field
    /// name, changes the XML on the wire.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="KursplanungAktualisieren_kursplanungAktualisierenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0", IsWrapped=true)]
    public class kursplanungAktualisierenRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0", Order=0)]
        public KursplanungAktualisierenInputMessage nachricht;
        public kursplanungAktualisierenRequest() { }
        public kursplanungAktualisierenRequest(KursplanungAktualisierenInputMessage nachricht) { this.nachricht = nachricht; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="KursplanungAktualisieren_kursplanungAktualisierenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0", IsWrapped=true)]
    public class kursplanungAktualisierenResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0", Order=0)]
        public KursplanungAktualisierenOutputMessage result;
        public kursplanungAktualisierenResponse() { }
        public kursplanungAktualisierenResponse(KursplanungAktualisierenOutputMessage result) { this.result = result; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0")]
    public class KurstraegerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0")]
    public class Kursunterbrechung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime bis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime von { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string grund { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0")]
    public class KursVerlauf
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KursortIdentifikation kursort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int maximaleAnzahlTN { get; set; }
        /// <summary>
        /// Each Abschnitt becomes a repeated abschnittPlanung sibling element rather than a child
        /// of a list element. teilnehmer and unterbrechungen below follow the same rule, and a null
        /// array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("abschnittPlanung", Order=2)]
        public Abschnitt[] abschnittPlanung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=3)]
        public TeilnehmerIdentifikation[] teilnehmer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("unterbrechungen", Order=4)]
        public Kursunterbrechung[] unterbrechungen { get; set; }
        /// <summary>
        /// XmlSerializer pairs this property with unterbrechungInSchulferienSpecified. While that
        /// flag is false, which is its default, the element is omitted. Setting
        /// unterbrechungInSchulferien = true alone therefore sends nothing, so both must be set.
        /// When reading, the flag becomes true only if the element was present.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool unterbrechungInSchulferien { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unterbrechungInSchulferienSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("unterrichtszeiten", Order=6)]
        public Unterrichtszeit[] unterrichtszeiten { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0")]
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

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0")]
    public class TeilnehmerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string aktenzeichen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string geburtsdatum { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        /// <summary>
        /// nurSynchron and nurValidieren follow the same Specified pattern. Each is sent only when
        /// its XmlIgnore'd Specified flag is true, so a Transaktionssteuerung built with default
        /// values sends neither element.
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

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.0")]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int stundenzahl { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string wochentag { get; set; }
    }

    /// <summary>
    /// This contract namespace differs from the schema namespace on the data classes. It names the
    /// service and its operation, while the schema namespace governs the XML inside the message.
    /// ConfigurationName is the contract name that an endpoint entry in configuration would refer
    /// to.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisieren/2.0", ConfigurationName="KursplanungAktualisierenService20.KursplanungAktualisieren")]
    public interface KursplanungAktualisieren
    {
        /// <summary>
        /// Action is the SOAP action sent with each call, and ReplyAction "*" accepts a reply
        /// carrying any action. XmlSerializerFormat switches the operation from the data contract
        /// serializer to XmlSerializer, which is what makes the Xml attributes on the data classes
        /// take effect. SupportFaults=true sends fault details through XmlSerializer as well.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="kursplanungAktualisieren", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        kursplanungAktualisierenResponse kursplanungAktualisieren(kursplanungAktualisierenRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="kursplanungAktualisieren", ReplyAction="*")]
        System.Threading.Tasks.Task<kursplanungAktualisierenResponse> kursplanungAktualisierenAsync(kursplanungAktualisierenRequest request);
    }

    /// <summary>
    /// ClientBase creates and owns the channel, so once used an instance holds communication
    /// resources. The caller must Close or Abort it, and nothing here does so.
    /// </summary>
    public class KursplanungAktualisierenClient : System.ServiceModel.ClientBase<KursplanungAktualisieren>, KursplanungAktualisieren
    {
        public KursplanungAktualisierenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// This explicit implementation forwards to base.Channel, which ClientBase creates on first
        /// access. Being explicit, it stays off the class's public surface, so callers see only the
        /// unwrapped overload.
        /// </summary>
        kursplanungAktualisierenResponse KursplanungAktualisieren.kursplanungAktualisieren(kursplanungAktualisierenRequest request)
        {
            return base.Channel.kursplanungAktualisieren(request);
        }

        /// <summary>
        /// The method wraps nachricht in a request, sends it, and unwraps result. The cast to the
        /// interface is what reaches the explicit member; without it the call would not compile,
        /// because no public overload takes a request. Faults and communication errors from WCF are
        /// not caught and reach the caller.
        /// </summary>
        public KursplanungAktualisierenOutputMessage kursplanungAktualisieren(KursplanungAktualisierenInputMessage nachricht)
        {
            kursplanungAktualisierenRequest inValue = new kursplanungAktualisierenRequest();
            inValue.nachricht = nachricht;
            kursplanungAktualisierenResponse retVal = ((KursplanungAktualisieren)(this)).kursplanungAktualisieren(inValue);
            return retVal.result;
        }

        /// <summary>
        /// There is no public unwrapping counterpart for the asynchronous call. Asynchronous
        /// callers must cast the client to KursplanungAktualisieren and read result from the
        /// completed response themselves.
        /// </summary>
        System.Threading.Tasks.Task<kursplanungAktualisierenResponse> KursplanungAktualisieren.kursplanungAktualisierenAsync(kursplanungAktualisierenRequest request)
        {
            return base.Channel.kursplanungAktualisierenAsync(request);
        }
    }
}
