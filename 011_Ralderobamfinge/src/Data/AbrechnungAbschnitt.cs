/*
 * Describes the course-section billing data as classes shaped for XmlSerializer. Order on each
 * element fixes the sequence of elements in the output. Arrays named in XmlElement are written as
 * repeated elements with no wrapper. Every value-type member that may be left out has a companion
 * ...Specified flag marked XmlIgnore that decides whether it appears at all. A section is
 * identified by start and course and updated by end, place and form.
 * AbrechnungsrelevanteKursabschnittsdaten carries the billing figures together with the extra
 * expenses and one entry per participant.
 */
using System.Xml.Serialization;

// Data types of the section billing report (AbrechnungAbschnittMelden), written from the message
// class and its callers; their members follow the 2.3 service types they are copied onto.
namespace Raldero.bamf.inge.Data
{
    public class KursabschnittIdentifikation
    {
        /// <summary>
        /// XmlSerializer requires Order on all serialized members of a class once any member has
        /// it, so new members need an unused number as well. beginn has no Specified flag and is
        /// always written, as DateTime.MinValue if never set.
        /// </summary>
        [XmlElement(Order = 0)]
        public DateTime beginn { get; set; }

        [XmlElement(Order = 1)]
        public KursIdentifikation kurs { get; set; }
    }

    public class KursabschnittAktualisierung
    {
        [XmlElement(Order = 0)]
        public string kursabschnitt { get; set; }

        [XmlElement(Order = 1)]
        public DateTime kursabschnittEnde { get; set; }

        [XmlElement(Order = 2)]
        public KursortIdentifikation kursort { get; set; }

        /// <summary>
        /// Naming the element makes each item a kursortAenderung element directly inside the
        /// parent, with no wrapping array element; a null array writes nothing.
        /// </summary>
        [XmlElement("kursortAenderung", Order = 3)]
        public KursortÄnderung[] kursortAenderung { get; set; }

        [XmlElement(Order = 4)]
        public string angabeKursform { get; set; }
    }

    public class AbrechnungsrelevanteKursabschnittsdaten
    {
        [XmlElement(Order = 0)]
        public decimal vergabeErstattungssatz { get; set; }

        /// <summary>
        /// While this is false, vergabeErstattungssatz is left out even if it holds 4.5; setting
        /// the value alone does not set the flag.
        /// </summary>
        [XmlIgnore]
        public bool vergabeErstattungssatzSpecified { get; set; }

        [XmlElement(Order = 1)]
        public int anzahlUETeamteaching { get; set; }

        [XmlIgnore]
        public bool anzahlUETeamteachingSpecified { get; set; }

        [XmlElement(Order = 2)]
        public int anzahlUETeamteachingPraxisphase { get; set; }

        [XmlIgnore]
        public bool anzahlUETeamteachingPraxisphaseSpecified { get; set; }

        [XmlElement("sonderausgaben", Order = 3)]
        public Sonderausgaben[] sonderausgaben { get; set; }

        /// <summary>
        /// Strings need no Specified flag: a null string is omitted, while an empty one is written
        /// as an empty element.
        /// </summary>
        [XmlElement(Order = 4)]
        public string anzahlKurstageProWoche { get; set; }

        [XmlElement(Order = 5)]
        public string iban { get; set; }

        [XmlElement("teilnehmende", Order = 6)]
        public AbrechnungsrelevanteTNDaten[] teilnehmende { get; set; }
    }

    public class Sonderausgaben
    {
        [XmlElement(Order = 0)]
        public string art { get; set; }

        [XmlElement(Order = 1)]
        public string begruendung { get; set; }

        [XmlElement(Order = 2)]
        public decimal betrag { get; set; }

        [XmlIgnore]
        public bool betragSpecified { get; set; }
    }

    public class AbrechnungsrelevanteTNDaten
    {
        [XmlElement(Order = 0)]
        public TeilnehmerIdentifikation identifikation { get; set; }

        [XmlElement(Order = 1)]
        public string anwesenheitErsterTag { get; set; }

        /// <summary>
        /// Each absence count appears only when its own Specified flag is true; a count of 0 with
        /// its flag set is written as 0.
        /// </summary>
        [XmlElement(Order = 2)]
        public int anzahlUEUnentschuldigtFehlend { get; set; }

        [XmlIgnore]
        public bool anzahlUEUnentschuldigtFehlendSpecified { get; set; }

        [XmlElement(Order = 3)]
        public int anzahlUEEntschuldigtFehlend { get; set; }

        [XmlIgnore]
        public bool anzahlUEEntschuldigtFehlendSpecified { get; set; }

        [XmlElement(Order = 4)]
        public int anzahlUEFehlendParagraph14Absatz4 { get; set; }

        [XmlIgnore]
        public bool anzahlUEFehlendParagraph14Absatz4Specified { get; set; }

        [XmlElement(Order = 5)]
        public int anzahlTagePraesentOderEntschuldigt { get; set; }

        [XmlIgnore]
        public bool anzahlTagePraesentOderEntschuldigtSpecified { get; set; }

        /// <summary>
        /// The three test dates follow the same rule: without their flags they are omitted, so an
        /// unset DateTime.MinValue is never sent as a date.
        /// </summary>
        [XmlElement(Order = 6)]
        public DateTime datumEinstufungstest { get; set; }

        [XmlIgnore]
        public bool datumEinstufungstestSpecified { get; set; }

        [XmlElement(Order = 7)]
        public DateTime datumAbschlusstestSprache { get; set; }

        [XmlIgnore]
        public bool datumAbschlusstestSpracheSpecified { get; set; }

        [XmlElement(Order = 8)]
        public DateTime datumAbschlusstestOrientierungskurs { get; set; }

        [XmlIgnore]
        public bool datumAbschlusstestOrientierungskursSpecified { get; set; }
    }
}
