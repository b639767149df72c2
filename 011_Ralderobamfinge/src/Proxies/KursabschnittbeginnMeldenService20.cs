// Proxy for the InGe web service KursabschnittbeginnMeldenService20, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.KursabschnittbeginnMeldenService20
{
    /// <summary>
    /// Abschnitt here is its own CLR type bound to this namespace's schema URI, so it cannot be
    /// handed to a proxy in another namespace even where the members match; beginn and ende are
    /// always written, kursabschnitt only when not null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
    public class Abschnitt
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime beginn { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime ende { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string kursabschnitt { get; set; }
    }

    /// <summary>
    /// The input message carries its three parts in the order transaktionssteuerung, kurs,
    /// kursabschnitt; any part left null is omitted from the XML.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
    public class KursabschnittInputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursIdentifikation kurs { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Kursabschnittsbeginn kursabschnitt { get; set; }
    }

    /// <summary>
    /// The reply holds only transaktionsdaten, which carries the kennung and the meldung entries.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
    public class KursabschnittOutputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    /// <summary>
    /// gueltigAb is a DateTime with no Specified companion and so is always sent, while kursort is
    /// omitted when null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
    public class KursortAenderung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime gueltigAb { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursortIdentifikation kursort { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
    public class KursortIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// von and bis are sent as full date-time values from their DateTime, with Kind deciding any
    /// offset; grund is a free string left out when null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
    public class Kursunterbrechung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime von { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime bis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string grund { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
    public class LehrkraftIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
    public class LehrmittelIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
    }

    /// <summary>
    /// Meldung is read from the reply; sequenz is a long, so if the element is missing it stays at
    /// 0 rather than null, and an absent value cannot be told apart from one numbered 0.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
    public class Meldung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beschreibung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string meldung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long sequenz { get; set; }
    }

    /// <summary>
    /// aktenzeichen and geburtsdatum are both strings, so whatever text the caller puts in
    /// geburtsdatum is sent as is, with no date formatting or parsing here.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
    public class TeilnehmerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string aktenzeichen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string geburtsdatum { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        /// <summary>
        /// Each meldung element found directly inside Transaktionsdaten, with no wrapper element,
        /// becomes one entry of this array in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    /// <summary>
    /// Transaktionssteuerung writes its string members only when not null and its two bool members
    /// only when the matching Specified flag is true; the Order values 0 to 7 fix the element
    /// sequence.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
    public class Transaktionssteuerung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string benutzer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string fortzusetzendeTransaktion { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mandant { get; set; }
        /// <summary>
        /// nurSynchron is sent only if nurSynchronSpecified is true; leaving the flag false drops
        /// the element entirely even when nurSynchron is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool nurSynchron { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurSynchronSpecified { get; set; }
        /// <summary>
        /// The same holds for nurValidieren: nurValidierenSpecified must also be set to true, or
        /// the value never reaches the XML.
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
    /// Unterrichtszeit keeps von, bis, pauseVon, pauseBis and wochentag as plain strings passed
    /// through unchanged; stundenzahl is an int and is sent as 0 if never set.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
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

}
