// Proxy for the InGe web service AnmeldungBeimTraegerErstverfahrenService11, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11
{
    /// <summary>
    /// XmlSerializer writes every child element of this type in the 1.1 schema namespace given
    /// here, so the string must match the service schema exactly or the receiver will not match the
    /// person fields.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/1.1")]
    public class Personendaten
    {
        /// <summary>
        /// The Order values fix the element sequence from familienname (0) to wohnadresse (7). Once
        /// one member carries Order, XmlSerializer requires it on every serialized member, so an
        /// added field needs its own number in the intended position.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string familienname { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string vorname { get; set; }
        /// <summary>
        /// The birth date is a plain string, so no date formatting is applied; whatever text is set
        /// goes out unchanged.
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
        /// An element name with no array attribute flattens the array: two Staat entries become two
        /// sibling staatsangehoerigkeit elements with no wrapper, and a null array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("staatsangehoerigkeit", Order=6)]
        public Staat[] staatsangehoerigkeit { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public Adresse wohnadresse { get; set; }
    }

    /// <summary>
    /// With IsWrapped the body goes inside one element named by WrapperName in this namespace, and
    /// the member below becomes its only child.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="AnmeldungBeimTraegerErstverfahren_teilnehmerAnmeldenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/1.1", IsWrapped=true)]
    public class teilnehmerAnmeldenRequest
    {
        /// <summary>
        /// The body element takes its name from this field, so renaming nachricht changes the XML
        /// that is sent.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/1.1", Order=0)]
        public AnmeldungBeimTraegerErstverfahrenInputMessage nachricht;
        public teilnehmerAnmeldenRequest() { }
        public teilnehmerAnmeldenRequest(AnmeldungBeimTraegerErstverfahrenInputMessage nachricht) { this.nachricht = nachricht; }
    }

    /// <summary>
    /// The reply is read from the ...ResponseElement wrapper, and its child is matched to the field
    /// name result.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="AnmeldungBeimTraegerErstverfahren_teilnehmerAnmeldenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/1.1", IsWrapped=true)]
    public class teilnehmerAnmeldenResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/1.1", Order=0)]
        public AnmeldungBeimTraegerErstverfahrenOutputMessage result;
        public teilnehmerAnmeldenResponse() { }
        public teilnehmerAnmeldenResponse(AnmeldungBeimTraegerErstverfahrenOutputMessage result) { this.result = result; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/1.1")]
    public class TeilnehmerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string aktenzeichen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string geburtsdatum { get; set; }
    }

    /// <summary>
    /// ClientBase builds its channel from the binding and address passed in, so no endpoint
    /// configuration is read. The explicit interface members forward to that channel.
    /// </summary>
    public class AnmeldungBeimTraegerErstverfahrenClient : System.ServiceModel.ClientBase<AnmeldungBeimTraegerErstverfahren>, AnmeldungBeimTraegerErstverfahren
    {
        public AnmeldungBeimTraegerErstverfahrenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// This member is reachable only through an interface-typed reference. It hands the wrapped
        /// request to the channel, which sends it and blocks until the reply arrives or a fault is
        /// thrown.
        /// </summary>
        teilnehmerAnmeldenResponse AnmeldungBeimTraegerErstverfahren.teilnehmerAnmelden(teilnehmerAnmeldenRequest request)
        {
            return base.Channel.teilnehmerAnmelden(request);
        }

        /// <summary>
        /// This overload wraps nachricht in a request and calls the explicit member through the
        /// interface cast, because that member is not visible on the class type. It returns only
        /// the unwrapped result. Faults and communication errors from the channel reach the caller
        /// unchanged.
        /// </summary>
        public AnmeldungBeimTraegerErstverfahrenOutputMessage teilnehmerAnmelden(AnmeldungBeimTraegerErstverfahrenInputMessage nachricht)
        {
            teilnehmerAnmeldenRequest inValue = new teilnehmerAnmeldenRequest();
            inValue.nachricht = nachricht;
            teilnehmerAnmeldenResponse retVal = ((AnmeldungBeimTraegerErstverfahren)(this)).teilnehmerAnmelden(inValue);
            return retVal.result;
        }

        /// <summary>
        /// The asynchronous form returns the channel's task carrying the whole response wrapper, so
        /// callers read result themselves.
        /// </summary>
        System.Threading.Tasks.Task<teilnehmerAnmeldenResponse> AnmeldungBeimTraegerErstverfahren.teilnehmerAnmeldenAsync(teilnehmerAnmeldenRequest request)
        {
            return base.Channel.teilnehmerAnmeldenAsync(request);
        }
    }
}
