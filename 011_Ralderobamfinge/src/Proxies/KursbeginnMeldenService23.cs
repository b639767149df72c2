// Proxy for the InGe web service KursbeginnMeldenService23, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.KursbeginnMeldenService23
{
    /// <summary>
    /// XmlSerializer places this type in the schema namespace from the attribute. beginn and ende
    /// lack Specified flags, so both are always sent, as DateTime.MinValue when never set. The
    /// xs:dateTime text ends in Z for Utc, the local offset for Local, and no zone for Unspecified.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class Abschnitt
    {
        /// <summary>
        /// Order sets the element's place in the sequence. XmlSerializer refuses types that mix
        /// members with and without Order, so any added member needs one. A changed number moves
        /// the element in the XML sent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime beginn { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime ende { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string kursabschnitt { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class Exkursion
    {
        /// <summary>
        /// datum is always written, while ziel is a free string that is omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime datum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ziel { get; set; }
    }

    /// <summary>
    /// Serialized as KursbeginnMeldenInputMessage.kursbeginn. Null references (objects, arrays,
    /// strings) vanish from the output; int members are always included.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class Kursbeginn
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Abschnitt aktuellerKursabschnitt { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int anzahlTNNiederschwellig { get; set; }
        /// <summary>
        /// XmlSerializer matches this flag to anzahlTNNiederschwellig by name and never writes the
        /// flag itself. The count appears only while the flag is true, so a count of 4 with the
        /// flag false sends no element. On reading, the flag is set when the element was present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlTNNiederschwelligSpecified { get; set; }
        /// <summary>
        /// Always written because it has no Specified partner; 0 when never assigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int gesamteAnzahlTN { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KursGesamt kurs { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KursVerlauf kursdurchfuehrung { get; set; }
        /// <summary>
        /// Array items are written as repeated kursleiter elements directly inside Kursbeginn,
        /// without a wrapper: two items give two siblings, and a null array gives none.
        /// kursortAenderungen, lehrmittel and exkursion use the same layout.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("kursleiter", Order=5)]
        public LehrkraftIdentifikation[] kursleiter { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("kursortAenderungen", Order=6)]
        public KursortAenderung[] kursortAenderungen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("lehrmittel", Order=7)]
        public LehrmittelIdentifikation[] lehrmittel { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string vorzeitigesKursende { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("exkursion", Order=9)]
        public Exkursion[] exkursion { get; set; }
    }

    /// <summary>
    /// Body referenced by kursbeginnMeldenRequest.nachricht; its children appear as
    /// transaktionssteuerung, kurs, kursbeginn.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class KursbeginnMeldenInputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursIdentifikation kurs { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Kursbeginn kursbeginn { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class KursbeginnMeldenOutputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    /// <summary>
    /// IsWrapped makes WCF enclose the body in one element with the WrapperName and namespace
    /// given, with nachricht as its only child.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="KursbeginnMelden_kursbeginnMeldenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3", IsWrapped=true)]
    public class kursbeginnMeldenRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3", Order=0)]
        public KursbeginnMeldenInputMessage nachricht;
        /// <summary>
        /// Used by KursbeginnMeldenClient.kursbeginnMelden, which fills nachricht after
        /// construction; the second constructor sets it directly.
        /// </summary>
        public kursbeginnMeldenRequest() { }
        public kursbeginnMeldenRequest(KursbeginnMeldenInputMessage nachricht) { this.nachricht = nachricht; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="KursbeginnMelden_kursbeginnMeldenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3", IsWrapped=true)]
    public class kursbeginnMeldenResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3", Order=0)]
        public KursbeginnMeldenOutputMessage result;
        public kursbeginnMeldenResponse() { }
        public kursbeginnMeldenResponse(KursbeginnMeldenOutputMessage result) { this.result = result; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class KursGesamt
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kursart { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KurstraegerIdentifikation traeger { get; set; }
        /// <summary>
        /// Having no explicit element name, the property name is used. Each string is emitted as a
        /// separate zusatzangabe element, with no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string[] zusatzangabe { get; set; }
    }

    /// <summary>
    /// Only a kennung string. The Lehrkraft, Lehrmittel, Kursort and Kurstraeger identification
    /// types look the same but are different types, so none can replace another.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class KursIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class KursortAenderung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime gueltigAb { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursortIdentifikation kursort { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class KursortIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class KurstraegerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// von and bis are always written, with no check here that von is earlier than bis.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class Kursunterbrechung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime von { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime bis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string grund { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class KursVerlauf
    {
        [System.Xml.Serialization.XmlElementAttribute("abschnittPlanung", Order=0)]
        public Abschnitt[] abschnittPlanung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursortIdentifikation kursort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int maximaleAnzahlTN { get; set; }
        /// <summary>
        /// Appears in the XML only when angabeKiBeSpecified is true; the bool alone has no effect
        /// on the output.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool angabeKiBe { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool angabeKiBeSpecified { get; set; }
        /// <summary>
        /// Unwrapped string array: one angabeBarrierefreiheit element per value, and nothing for a
        /// null array.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string[] angabeBarrierefreiheit { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=5)]
        public TeilnehmerIdentifikation[] teilnehmer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("unterbrechungen", Order=6)]
        public Kursunterbrechung[] unterbrechungen { get; set; }
        /// <summary>
        /// Ignored during serialization unless unterbrechungInSchulferienSpecified is true,
        /// whatever its value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool unterbrechungInSchulferien { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unterbrechungInSchulferienSpecified { get; set; }
        /// <summary>
        /// Every Unterrichtszeit gets its own unterrichtszeiten element, so the plural name labels
        /// single entries.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("unterrichtszeiten", Order=8)]
        public Unterrichtszeit[] unterrichtszeiten { get; set; }
        /// <summary>
        /// Last element in the sequence. A string with no format check, dropped when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string angabeKursform { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class LehrkraftIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class LehrmittelIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class Meldung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beschreibung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string meldung { get; set; }
        /// <summary>
        /// Parsed as a 64-bit integer; a non-numeric reply value causes deserialization to throw.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long sequenz { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class TeilnehmerIdentifikation
    {
        /// <summary>
        /// geburtsdatum is a string, not a DateTime, so no date formatting is applied and the value
        /// is sent as supplied. The caller must supply any required pattern.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string aktenzeichen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string geburtsdatum { get; set; }
    }

    /// <summary>
    /// Reply data: a kennung and zero or more meldung elements listed directly inside, with no
    /// enclosing list.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        /// <summary>
        /// Written only when nurSynchronSpecified is true; setting nurSynchron alone sends nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool nurSynchron { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurSynchronSpecified { get; set; }
        /// <summary>
        /// The same rule applies: nurValidieren is omitted unless nurValidierenSpecified is true.
        /// </summary>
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
    /// Time values are strings, so the caller's text goes out unchanged, with no parsing or
    /// formatting in between.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/2.3")]
    public class Unterrichtszeit
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string von { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string pauseVon { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string pauseBis { get; set; }
        /// <summary>
        /// No Specified flag, so stundenzahl is always sent, as 0 when not set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int stundenzahl { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string wochentag { get; set; }
    }

    /// <summary>
    /// ConfigurationName identifies the contract to configuration-based endpoints. The client below
    /// takes the binding and address as parameters instead.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMelden/2.3", ConfigurationName="KursbeginnMeldenService23.KursbeginnMelden")]
    public interface KursbeginnMelden
    {
        /// <summary>
        /// Action sets the SOAP action on each request, and ReplyAction "*" accepts any reply
        /// action. XmlSerializerFormat selects XmlSerializer for the body, which is why the Xml
        /// attributes on the types above define the message. SupportFaults extends that serializer
        /// to fault details.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="kursbeginnMelden", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        kursbeginnMeldenResponse kursbeginnMelden(kursbeginnMeldenRequest request);

        /// <summary>
        /// Its name equals the synchronous one plus Async and it returns a Task, so WCF binds both
        /// to one operation sharing the same messages.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="kursbeginnMelden", ReplyAction="*")]
        System.Threading.Tasks.Task<kursbeginnMeldenResponse> kursbeginnMeldenAsync(kursbeginnMeldenRequest request);
    }

    public class KursbeginnMeldenClient : System.ServiceModel.ClientBase<KursbeginnMelden>, KursbeginnMelden
    {
        /// <summary>
        /// The binding and address come straight from the caller, so no configuration entry is
        /// consulted and both are required.
        /// </summary>
        public KursbeginnMeldenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Sends the wrapped request through the channel held by ClientBase. Faults and transport
        /// errors arrive as exceptions thrown from here.
        /// </summary>
        kursbeginnMeldenResponse KursbeginnMelden.kursbeginnMelden(kursbeginnMeldenRequest request)
        {
            return base.Channel.kursbeginnMelden(request);
        }

        /// <summary>
        /// Wraps and unwraps for the caller: takes the input message and returns the output
        /// message.
        /// </summary>
        public KursbeginnMeldenOutputMessage kursbeginnMelden(KursbeginnMeldenInputMessage nachricht)
        {
            kursbeginnMeldenRequest inValue = new kursbeginnMeldenRequest();
            inValue.nachricht = nachricht;
            // The cast is required because the wrapped overload is reachable only through the
            // explicit interface implementation.
            kursbeginnMeldenResponse retVal = ((KursbeginnMelden)(this)).kursbeginnMelden(inValue);
            // Handed back unchecked, so a null result reaches the caller.
            return retVal.result;
        }

        /// <summary>
        /// Exposed only through the KursbeginnMelden interface. Async callers construct
        /// kursbeginnMeldenRequest and take result from the finished task themselves.
        /// </summary>
        System.Threading.Tasks.Task<kursbeginnMeldenResponse> KursbeginnMelden.kursbeginnMeldenAsync(kursbeginnMeldenRequest request)
        {
            return base.Channel.kursbeginnMeldenAsync(request);
        }
    }
}
