// Proxy for the InGe web service KursplanungErfassenService20, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.KursplanungErfassenService20
{
    /// <summary>
    /// Holds a single kennung string. The XmlType namespace must match the schema exactly, or the
    /// element is not recognised when read.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.0")]
    public class KursIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// Request payload, written in this order: control data, then planning, then
    /// grundNachtraeglichErfasst. A null reference produces no element at all.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.0")]
    public class KursplanungErfassenInputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Kursplanung kursplanung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string grundNachtraeglichErfasst { get; set; }
    }

    /// <summary>
    /// Transaction control block. hersteller, produkt and version follow the two optional flags as
    /// Order 5 to 7.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/2.0")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        /// <summary>
        /// This flag is omitted unless nurSynchronSpecified is true. nurValidieren and its
        /// Specified flag follow the same rule.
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

    /// <summary>
    /// ConfigurationName is the name under which an endpoint for this contract can be looked up in
    /// configuration.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungErfassen/2.0", ConfigurationName="KursplanungErfassenService20.KursplanungErfassen")]
    public interface KursplanungErfassen
    {
        /// <summary>
        /// Synchronous operation whose messages and faults go through XmlSerializer. The SOAP
        /// action is kursplanungErfassen, and any reply action is accepted.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="kursplanungErfassen", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        kursplanungErfassenResponse kursplanungErfassen(kursplanungErfassenRequest request);

        /// <summary>
        /// Task-based counterpart that sends the same action.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="kursplanungErfassen", ReplyAction="*")]
        System.Threading.Tasks.Task<kursplanungErfassenResponse> kursplanungErfassenAsync(kursplanungErfassenRequest request);
    }

}
