// Proxy for the InGe web service AnmeldungBeimTraegerWiederholerverfahrenService23, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23
{
    /// <summary>
    /// XmlSerializer writes these four parts in Order 0 to 3 under the schema 2.3 namespace. Once
    /// one member carries an Order, every serialized member must carry one too, or the serializer
    /// throws when it first builds this type. Any property added here needs its own Order value.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/2.3")]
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
    /// This type holds a single code element. A null code is left out of the written XML instead of
    /// being sent as an empty element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/2.3")]
    public class Staat
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code { get; set; }
    }

    /// <summary>
    /// WCF wraps the request body in an element with this wrapper name and namespace, and the
    /// service matches on both. The single body member, teilnehmerWiederholerverfahren, is the only
    /// child of that wrapper.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="AnmeldungBeimTraegerWiederholerverfahren_teilnehmerAnmeldenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/2.3", IsWrapped=true)]
    public class teilnehmerAnmeldenRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/2.3", Order=0)]
        public AnmeldungBeimTraegerWiederholerverfahrenInputMessage teilnehmerWiederholerverfahren;
        /// <summary>
        /// The parameterless constructor lets WCF create an empty request when it builds the
        /// message. The other constructor only fills the one body member.
        /// </summary>
        public teilnehmerAnmeldenRequest() { }
        public teilnehmerAnmeldenRequest(AnmeldungBeimTraegerWiederholerverfahrenInputMessage teilnehmerWiederholerverfahren) { this.teilnehmerWiederholerverfahren = teilnehmerWiederholerverfahren; }
    }

    /// <summary>
    /// The reply is unwrapped the same way: WCF looks for this wrapper element and reads its one
    /// child into result.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="AnmeldungBeimTraegerWiederholerverfahren_teilnehmerAnmeldenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/2.3", IsWrapped=true)]
    public class teilnehmerAnmeldenResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/2.3", Order=0)]
        public AnmeldungbeimTraegerWiederholerverfahrenOutputMessage result;
        public teilnehmerAnmeldenResponse() { }
        public teilnehmerAnmeldenResponse(AnmeldungbeimTraegerWiederholerverfahrenOutputMessage result) { this.result = result; }
    }

}
