// Proxy for the InGe web service TeilnehmerAuskunftService20, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.TeilnehmerAuskunftService20
{
    /// <summary>
    /// Six ordered elements, three string results and three decimal skill values, that
    /// SprachtestergebnisAuskunft carries as its optional detailsDTZ part.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/2.0")]
    public class DetailsDTZ
    {
        /// <summary>
        /// XmlSerializer requires Order on every element of a class once one has it, and it writes
        /// and expects the elements in this sequence, so reordering the numbers changes the wire
        /// format.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ergebnisHoeren { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ergebnisSchreiben { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ergebnisSprechen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal fertigkeitHoeren { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal fertigkeitSchreiben { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal fertigkeitSprechen { get; set; }
    }

    /// <summary>
    /// Same two fields as Traeger but a separate XML type, so the two are not interchangeable in
    /// the serialized message.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/2.0")]
    public class KurstraegerAuskunft
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string name { get; set; }
    }

    /// <summary>
    /// The DateTime element is written and read as an xs:dateTime value, and traeger reuses the
    /// shared Traeger type.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/2.0")]
    public class NachweisB1Auskunft
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ausweisnummer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime erfassungsdatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Traeger traeger { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/2.0")]
    public class OKurstestergebnisAuskunft
    {
        /// <summary>
        /// bestanden is always emitted; when the reply omits it, it stays false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool bestanden { get; set; }
        /// <summary>
        /// The score arrives as text, so no numeric range is enforced when reading it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string erreichtePunktzahl { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public global::System.DateTime testdatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Traeger traeger { get; set; }
    }

    /// <summary>
    /// detailsDTZ is emitted only when it is non-null; otherwise the element is left out.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/2.0")]
    public class SprachtestergebnisAuskunft
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ausweisnummer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string art { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string gesamtergebnis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public global::System.DateTime testdatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Traeger traeger { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public DetailsDTZ detailsDTZ { get; set; }
    }

    /// <summary>
    /// Single-element wrapper for a state code, kept as a class so the code sits in its own
    /// element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/2.0")]
    public class Staat
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code { get; set; }
    }

    /// <summary>
    /// Request body: control data first, then the participant identification, in that order.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/2.0")]
    public class TeilnehmerAuskunftInputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TeilnehmerIdentifikation teilnehmer { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/2.0")]
    public class Traeger
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string name { get; set; }
    }

    /// <summary>
    /// Control block sent with each request; the two bool elements have matching Specified flags.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/2.0")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        /// <summary>
        /// XmlSerializer writes nurSynchron only when nurSynchronSpecified is true, and sets that
        /// flag when reading a reply that contains the element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool nurSynchron { get; set; }
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML; a caller who sets nurSynchron without
        /// setting this flag sends no element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurSynchronSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool nurValidieren { get; set; }
        /// <summary>
        /// Same pattern for nurValidieren: the element is omitted unless this flag is true.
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
    /// ConfigurationName is the contract name a client endpoint in the application config must
    /// reference.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunft/2.0", ConfigurationName="TeilnehmerAuskunftService20.TeilnehmerAuskunft")]
    public interface TeilnehmerAuskunft
    {
        /// <summary>
        /// ReplyAction "*" accepts a reply with any action header, and SupportFaults makes SOAP
        /// faults deserialize through XmlSerializer.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAuskunftAnfordern", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        teilnehmerAuskunftAnfordernResponse teilnehmerAuskunftAnfordern(teilnehmerAuskunftAnfordernRequest request);

        /// <summary>
        /// WCF treats this Task-returning method as the asynchronous form of the same operation, so
        /// both share one Action.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAuskunftAnfordern", ReplyAction="*")]
        System.Threading.Tasks.Task<teilnehmerAuskunftAnfordernResponse> teilnehmerAuskunftAnfordernAsync(teilnehmerAuskunftAnfordernRequest request);
    }

}
