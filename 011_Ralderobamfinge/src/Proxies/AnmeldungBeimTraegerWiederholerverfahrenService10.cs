// Proxy for the InGe web service AnmeldungBeimTraegerWiederholerverfahrenService10, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService10
{
    /// <summary>
    /// Address for the repeat procedure in the 1.0 namespace. Child elements are qualified with it
    /// and follow Order 0 to 8, and null members are left out.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/1.0")]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string strasse { get; set; }
        /// <summary>
        /// The country comes last as a nested Staat holding only code.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public Staat staat { get; set; }
    }

    /// <summary>
    /// The request body is serialized as transaktionssteuerung, anmeldedaten, teilnehmer,
    /// teilnehmerdaten. Any part left null is absent from the XML.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/1.0")]
    public class AnmeldungBeimTraegerWiederholerverfahrenInputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TraegeranmeldungWiederholerverfahren anmeldedaten { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public TeilnehmerIdentifikation teilnehmer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Personendaten teilnehmerdaten { get; set; }
    }

    /// <summary>
    /// The reply body gives the BAMF file number as a string plus transaction data with messages.
    /// Both are null when their elements are missing.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/1.0")]
    public class AnmeldungBeimTraegerWiederholerverfahrenOutputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bamfAktenzeichen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    /// <summary>
    /// The course provider is identified by a single kennung string, used as traeger in the
    /// registration data.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/1.0")]
    public class KurstraegerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// One message from the service. kennung, beschreibung and meldung are strings that stay null
    /// when absent.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/1.0")]
    public class Meldung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beschreibung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string meldung { get; set; }
        /// <summary>
        /// sequenz is a long with no Specified flag, so a message without the element reads as 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long sequenz { get; set; }
    }

    /// <summary>
    /// Person data, written in Order 0 to 7. geburtsdatum is a string, so it is sent exactly as
    /// set, with no date conversion.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/1.0")]
    public class Personendaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string familienname { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string vorname { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string geburtsdatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string geburtsort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string geschlecht { get; set; }
        /// <summary>
        /// postadresse and wohnadresse share the Adresse type but are separate elements at
        /// positions 5 and 7, with the nationalities between them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Adresse postadresse { get; set; }
        /// <summary>
        /// The nationality array is written as repeated staatsangehoerigkeit elements with no
        /// wrapper. An empty or null array produces no element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("staatsangehoerigkeit", Order=6)]
        public Staat[] staatsangehoerigkeit { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public Adresse wohnadresse { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/1.0")]
    public class Staat
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code { get; set; }
    }

    /// <summary>
    /// IsWrapped encloses the body in one element named ...teilnehmerAnmeldenElement in the 1.0
    /// namespace, holding the single member below.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="AnmeldungBeimTraegerWiederholerverfahren_teilnehmerAnmeldenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/1.0", IsWrapped=true)]
    public class teilnehmerAnmeldenRequest
    {
        /// <summary>
        /// The element name comes from the field name nachricht, so renaming the field changes the
        /// message the service receives.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/1.0", Order=0)]
        public AnmeldungBeimTraegerWiederholerverfahrenInputMessage nachricht;
        public teilnehmerAnmeldenRequest() { }
        public teilnehmerAnmeldenRequest(AnmeldungBeimTraegerWiederholerverfahrenInputMessage nachricht) { this.nachricht = nachricht; }
    }

    /// <summary>
    /// The response wrapper is matched by its element name, and result is filled from its child of
    /// the same name.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="AnmeldungBeimTraegerWiederholerverfahren_teilnehmerAnmeldenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/1.0", IsWrapped=true)]
    public class teilnehmerAnmeldenResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/1.0", Order=0)]
        public AnmeldungBeimTraegerWiederholerverfahrenOutputMessage result;
        public teilnehmerAnmeldenResponse() { }
        public teilnehmerAnmeldenResponse(AnmeldungBeimTraegerWiederholerverfahrenOutputMessage result) { this.result = result; }
    }

    /// <summary>
    /// The participant is identified by aktenzeichen and geburtsdatum, both strings sent unchanged.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/1.0")]
    public class TeilnehmerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string aktenzeichen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string geburtsdatum { get; set; }
    }

    /// <summary>
    /// Registration data for the repeat procedure: a date and a provider.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/1.0")]
    public class TraegeranmeldungWiederholerverfahren
    {
        /// <summary>
        /// anmeldedatum is a value type without a Specified flag, so it is always sent. Left unset,
        /// it goes out as DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime anmeldedatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KurstraegerIdentifikation traeger { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/1.0")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        /// <summary>
        /// The messages appear as sibling meldung elements, which XmlSerializer collects into this
        /// array in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    /// <summary>
    /// Transaction control for this schema holds three strings and two optional flags.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/1.0")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        /// <summary>
        /// nurSynchron and nurValidieren are sent only when their Specified flags are true. With
        /// the flags left false, the service receives neither element, whatever the bools hold.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool nurSynchron { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurSynchronSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool nurValidieren { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurValidierenSpecified { get; set; }
    }

    /// <summary>
    /// The channel is built from the binding and endpoint address given to the constructor. The
    /// explicit member forwards to it, and the public overload wraps and unwraps the message.
    /// </summary>
    public class AnmeldungBeimTraegerWiederholerverfahrenClient : System.ServiceModel.ClientBase<AnmeldungBeimTraegerWiederholerverfahren>, AnmeldungBeimTraegerWiederholerverfahren
    {
        public AnmeldungBeimTraegerWiederholerverfahrenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// This is reachable only via the interface type. It passes the request to the channel and
        /// blocks until a reply arrives or an exception is thrown.
        /// </summary>
        teilnehmerAnmeldenResponse AnmeldungBeimTraegerWiederholerverfahren.teilnehmerAnmelden(teilnehmerAnmeldenRequest request)
        {
            return base.Channel.teilnehmerAnmelden(request);
        }

        /// <summary>
        /// The overload wraps the message in a request and calls through the interface cast, since
        /// the explicit member is hidden on the class type. It returns only result. This client
        /// offers no asynchronous call, so every call blocks the calling thread.
        /// </summary>
        public AnmeldungBeimTraegerWiederholerverfahrenOutputMessage teilnehmerAnmelden(AnmeldungBeimTraegerWiederholerverfahrenInputMessage nachricht)
        {
            teilnehmerAnmeldenRequest inValue = new teilnehmerAnmeldenRequest();
            inValue.nachricht = nachricht;
            teilnehmerAnmeldenResponse retVal = ((AnmeldungBeimTraegerWiederholerverfahren)(this)).teilnehmerAnmelden(inValue);
            return retVal.result;
        }
    }
}
