// Proxy for the InGe web service KursplanungAuskunftService10, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.KursplanungAuskunftService10
{
    /// <summary>
    /// Request body for the lookup operation. XmlSerializer writes its members in this schema
    /// namespace. Every member carries an Order, so any member added later needs one as well, or
    /// serialization throws.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAuskunftSchema/1.0")]
    public class KursplanungAuskunftInputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string kursplanungKennung { get; set; }
    }

    /// <summary>
    /// Has no members, so an instance serializes as an element with no children. Any child content
    /// arriving under this type in a reply is skipped.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAuskunftSchema/1.0")]
    public class Kursunterbrechung
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAuskunftSchema/1.0")]
    public class TeilnehmerIdentifikation
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAuskunftSchema/1.0")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        /// <summary>
        /// nurSynchron is written only when nurSynchronSpecified is true; setting only the value
        /// leaves the element out of the message. nurValidieren with its Specified flag works the
        /// same way.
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

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAuskunftSchema/1.0")]
    public class Unterrichtszeit
    {
    }

    /// <summary>
    /// ConfigurationName is the key used when an endpoint for this contract is read from
    /// configuration.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAuskunft/1.0", ConfigurationName="KursplanungAuskunftService10.KursplanungAuskunft")]
    public interface KursplanungAuskunft
    {
        /// <summary>
        /// Action sets the SOAP action sent with the call, and ReplyAction "*" accepts a reply
        /// carrying any action. XmlSerializerFormat sends the message classes through
        /// XmlSerializer, and SupportFaults makes fault details go through it too.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="kursplanungAuskunftAnfordern", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        kursplanungAuskunftAnfordernResponse kursplanungAuskunftAnfordern(kursplanungAuskunftAnfordernRequest request);

        /// <summary>
        /// Task-based form of the same operation. It sends the same Action value, so both forms
        /// produce the same request.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="kursplanungAuskunftAnfordern", ReplyAction="*")]
        System.Threading.Tasks.Task<kursplanungAuskunftAnfordernResponse> kursplanungAuskunftAnfordernAsync(kursplanungAuskunftAnfordernRequest request);
    }

}
