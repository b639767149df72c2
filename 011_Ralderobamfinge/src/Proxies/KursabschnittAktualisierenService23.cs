// Proxy for the InGe web service KursabschnittAktualisierenService23, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.KursabschnittAktualisierenService23
{
    /// <summary>
    /// Abschnitt is written by XmlSerializer in the schema namespace named here, and the Order
    /// values fix the child sequence beginn, ende, kursabschnitt; renumbering an Order changes the
    /// message, while moving properties around in source does not.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.3")]
    public class Abschnitt
    {
        /// <summary>
        /// beginn and ende are plain DateTime values with no Specified companion, so both are
        /// written on every request; an unset one goes out as DateTime.MinValue, and the value's
        /// Kind decides whether an offset, a Z or nothing follows the time.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime beginn { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime ende { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string kursabschnitt { get; set; }
    }

    /// <summary>
    /// IsWrapped=true puts the whole body inside one element with the WrapperName and
    /// WrapperNamespace given here, and each MessageBodyMember becomes a child of it, so these two
    /// strings are part of what the endpoint receives.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="KursabschnittAktualisieren_kursabschnittAktualisierenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.3", IsWrapped=true)]
    public class kursabschnittAktualisierenRequest
    {
        /// <summary>
        /// nachricht is the single body part, serialized as the only child of the wrapper;
        /// kursabschnittAktualisieren fills it from its argument.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.3", Order=0)]
        public KursabschnittInputMessage nachricht;
        public kursabschnittAktualisierenRequest() { }
        public kursabschnittAktualisierenRequest(KursabschnittInputMessage nachricht) { this.nachricht = nachricht; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="KursabschnittAktualisieren_kursabschnittAktualisierenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.3", IsWrapped=true)]
    public class kursabschnittAktualisierenResponse
    {
        /// <summary>
        /// result is what the public kursabschnittAktualisieren hands back to its caller, with no
        /// further checks.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.3", Order=0)]
        public KursabschnittOutputMessage result;
        public kursabschnittAktualisierenResponse() { }
        public kursabschnittAktualisierenResponse(KursabschnittOutputMessage result) { this.result = result; }
    }

    /// <summary>
    /// Kursabschnittsbeginn mixes value members, which are always written, with reference members
    /// and arrays, which are left out when null; gesamteAnzahlTN therefore goes out as 0 if never
    /// set.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.3")]
    public class Kursabschnittsbeginn
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Abschnitt aktuellerKursabschnitt { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int gesamteAnzahlTN { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KursVerlauf kursdurchfuehrung { get; set; }
        /// <summary>
        /// A named XmlElement on an array flattens it: each entry becomes its own kursleiter
        /// element directly under the parent, with no wrapping list element, so two entries give
        /// two sibling kursleiter elements and a null or empty array gives none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("kursleiter", Order=3)]
        public LehrkraftIdentifikation[] kursleiter { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("kursortAenderungen", Order=4)]
        public KursortAenderung[] kursortAenderungen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("lehrmittel", Order=5)]
        public LehrmittelIdentifikation[] lehrmittel { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string vorzeitigesKursende { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("exkursion", Order=7)]
        public Exkursion[] exkursion { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.3")]
    public class KursIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.3")]
    public class KursVerlauf
    {
        [System.Xml.Serialization.XmlElementAttribute("abschnittPlanung", Order=0)]
        public Abschnitt[] abschnittPlanung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursortIdentifikation kursort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int maximaleAnzahlTN { get; set; }
        /// <summary>
        /// XmlSerializer writes angabeKiBe only when angabeKiBeSpecified is true, so setting
        /// angabeKiBe alone is not enough; when reading, the serializer sets the flag if the
        /// element was present.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool angabeKiBe { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool angabeKiBeSpecified { get; set; }
        /// <summary>
        /// With no explicit name the element takes the property name, so each string becomes its
        /// own angabeBarrierefreiheit element; two entries produce two sibling elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string[] angabeBarrierefreiheit { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=5)]
        public TeilnehmerIdentifikation[] teilnehmer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("unterbrechungen", Order=6)]
        public Kursunterbrechung[] unterbrechungen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool unterbrechungInSchulferien { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unterbrechungInSchulferienSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("unterrichtszeiten", Order=8)]
        public Unterrichtszeit[] unterrichtszeiten { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string angabeKursform { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.3")]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int stundenzahl { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string wochentag { get; set; }
    }

    /// <summary>
    /// ClientBase builds the channel from the binding and address passed in and owns it, so callers
    /// close or abort the client when done.
    /// </summary>
    public class KursabschnittAktualisierenClient : System.ServiceModel.ClientBase<KursabschnittAktualisieren>, KursabschnittAktualisieren
    {
        public KursabschnittAktualisierenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Explicit implementation of the contract method: it hands the wrapped request to the
        /// channel and blocks until the wrapped reply arrives.
        /// </summary>
        kursabschnittAktualisierenResponse KursabschnittAktualisieren.kursabschnittAktualisieren(kursabschnittAktualisierenRequest request)
        {
            return base.Channel.kursabschnittAktualisieren(request);
        }

        /// <summary>
        /// Wraps nachricht in a request, calls through the cast because the wrapper-level method is
        /// only reachable via the interface, and unwraps result; a message m goes out as the single
        /// child of the wrapper element, and the caller gets the reply's result field back.
        /// </summary>
        public KursabschnittOutputMessage kursabschnittAktualisieren(KursabschnittInputMessage nachricht)
        {
            kursabschnittAktualisierenRequest inValue = new kursabschnittAktualisierenRequest();
            inValue.nachricht = nachricht;
            kursabschnittAktualisierenResponse retVal = ((KursabschnittAktualisieren)(this)).kursabschnittAktualisieren(inValue);
            return retVal.result;
        }

        /// <summary>
        /// The asynchronous form exists only on the interface and returns the wrapper, so callers
        /// await it and read result themselves.
        /// </summary>
        System.Threading.Tasks.Task<kursabschnittAktualisierenResponse> KursabschnittAktualisieren.kursabschnittAktualisierenAsync(kursabschnittAktualisierenRequest request)
        {
            return base.Channel.kursabschnittAktualisierenAsync(request);
        }
    }
}
