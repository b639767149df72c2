// Proxy for the InGe web service AnmeldungBeimTraegerErstverfahrenService23, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23
{
    /// <summary>
    /// Staat in the 2.3 namespace carries a single code string, serialized as its only child
    /// element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.3")]
    public class Staat
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code { get; set; }
    }

    /// <summary>
    /// The wrapper element and its child both live in the 2.3 namespace. The child is named
    /// teilnehmerErstverfahren after the field, so the field name is part of the message format.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="AnmeldungBeimTraegerErstverfahren_teilnehmerAnmeldenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.3", IsWrapped=true)]
    public class teilnehmerAnmeldenRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.3", Order=0)]
        public AnmeldungBeimTraegerErstverfahrenInputMessage teilnehmerErstverfahren;
        public teilnehmerAnmeldenRequest() { }
        /// <summary>
        /// The constructor stores the message reference as given. The parameterless one leaves the
        /// field null for later assignment.
        /// </summary>
        public teilnehmerAnmeldenRequest(AnmeldungBeimTraegerErstverfahrenInputMessage teilnehmerErstverfahren) { this.teilnehmerErstverfahren = teilnehmerErstverfahren; }
    }

    /// <summary>
    /// On reply, WCF matches the child element named result inside the ...ResponseElement wrapper
    /// and fills this field from it.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="AnmeldungBeimTraegerErstverfahren_teilnehmerAnmeldenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.3", IsWrapped=true)]
    public class teilnehmerAnmeldenResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.3", Order=0)]
        public AnmeldungBeimTraegerErstverfahrenOutputMessage result;
        public teilnehmerAnmeldenResponse() { }
        public teilnehmerAnmeldenResponse(AnmeldungBeimTraegerErstverfahrenOutputMessage result) { this.result = result; }
    }

}
