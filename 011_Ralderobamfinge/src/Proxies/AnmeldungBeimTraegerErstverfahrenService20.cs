// Proxy for the InGe web service AnmeldungBeimTraegerErstverfahrenService20, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20
{
    /// <summary>
    /// Strings and the nested staat are reference values, so any left null are omitted rather than
    /// sent empty. The Order values keep the sequence from adresszusatz to staat.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.0")]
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
        /// staat is written last as a nested element holding only a code string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public Staat staat { get; set; }
    }

    /// <summary>
    /// The four parts are written in the order transaktionssteuerung, anmeldedaten, teilnehmer,
    /// teilnehmerdaten, and a part left null is left out of the XML entirely.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.0")]
    public class AnmeldungBeimTraegerErstverfahrenInputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TraegeranmeldungErstverfahren anmeldedaten { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public TeilnehmerIdentifikation teilnehmer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Personendaten teilnehmerdaten { get; set; }
    }

    /// <summary>
    /// The service's answer: bamfAktenzeichen arrives as text, and transaktionsdaten carries the
    /// transaction identifier together with any messages.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.0")]
    public class AnmeldungBeimTraegerErstverfahrenOutputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bamfAktenzeichen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    /// <summary>
    /// Placement test results. The recommended course type and section are free strings with no
    /// value check here.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.0")]
    public class Einstufungstest
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string empfohleneKursart { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string empfohlenerKursabschnitt { get; set; }
        /// <summary>
        /// DateTime is a value type with no matching Specified flag, so testdatum is always
        /// written. Left unset, it goes out as DateTime.MinValue in xs:dateTime form.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public global::System.DateTime testdatum { get; set; }
        /// <summary>
        /// traeger reuses KurstraegerIdentifikation, so the test's provider is named by the same
        /// single kennung string as the registration's provider.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KurstraegerIdentifikation traeger { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.0")]
    public class KurstraegerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// One message from the service, with an identifier, description and text as strings and a
    /// 64-bit sequence number.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.0")]
    public class Meldung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beschreibung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string meldung { get; set; }
        /// <summary>
        /// sequenz is a long value type, so it reads as 0 when the element is absent from the
        /// reply.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long sequenz { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.0")]
    public class Staat
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.0")]
    public class TraegeranmeldungErstverfahren
    {
        /// <summary>
        /// anmeldedatum is always serialized, like every DateTime here without a Specified flag.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime anmeldedatum { get; set; }
        /// <summary>
        /// Because of the anzahlSchuljahreSpecified flag, XmlSerializer writes anzahlSchuljahre
        /// only when that flag is true. Setting the number to 9 alone sends nothing; both must be
        /// set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int anzahlSchuljahre { get; set; }
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. When reading, XmlSerializer sets it to
        /// true if the element was present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlSchuljahreSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string bildungsstand { get; set; }
        /// <summary>
        /// This bool, like einstufungstestVerzichtbar, has no Specified flag, so it is always
        /// written and goes out as false unless set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool einstufungstestZentralisiert { get; set; }
        /// <summary>
        /// einstufungstestdaten is omitted when null, so the test block can be left out while the
        /// two flags around it are still sent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Einstufungstest einstufungstestdaten { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool einstufungstestVerzichtbar { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string schreibkundigkeit { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public KurstraegerIdentifikation traeger { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.0")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        /// <summary>
        /// Each Meldung is read from its own sibling meldung element, with no wrapper. The array
        /// holds them in document order, which need not follow sequenz.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    /// <summary>
    /// These transaction control values travel at the head of every request, with benutzer and
    /// mandant as strings omitted when null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.0")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        /// <summary>
        /// nurSynchron and nurValidieren reach the service only when their Specified flags are
        /// true. Setting nurValidieren = true with nurValidierenSpecified left false sends neither
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool nurSynchron { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurSynchronSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool nurValidieren { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurValidierenSpecified { get; set; }
        /// <summary>
        /// hersteller, produkt and version are written after the flags, in Order 5 to 7, and each
        /// is omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string hersteller { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string produkt { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string version { get; set; }
    }

}
