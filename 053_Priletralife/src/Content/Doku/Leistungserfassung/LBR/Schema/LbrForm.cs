// Gap: the LBR form of the eXTra 1.3 schema (participant report to the pension insurance), written
// from its callers: the form LbrSendViewModel fills and LbrService serialises, and its code lists.
using System.Xml.Serialization;

namespace Ql.XRepo.Extra.extra13.LBR
{
    /// <summary>Bereichsnummer des RV-Trägers.</summary>
    public enum BRNRADType
    {
        /// <summary>
        /// Each member is serialized as its XmlEnum string, so Item02 is written as "02". The
        /// numeric values follow declaration order, which makes Item02 the default BRNRADType.
        /// </summary>
        [XmlEnum("02")] Item02, [XmlEnum("09")] Item09, [XmlEnum("10")] Item10, [XmlEnum("11")] Item11,
        [XmlEnum("12")] Item12, [XmlEnum("13")] Item13, [XmlEnum("15")] Item15, [XmlEnum("16")] Item16,
        [XmlEnum("17")] Item17, [XmlEnum("18")] Item18, [XmlEnum("21")] Item21, [XmlEnum("24")] Item24,
        [XmlEnum("25")] Item25, [XmlEnum("28")] Item28, [XmlEnum("70")] Item70, [XmlEnum("80")] Item80
    }

    /// <summary>Durchführungsform der Leistung.</summary>
    public enum DFType
    {
        /// <summary>
        /// An unset Df keeps the default Item1 and is written as "1", because enum properties are
        /// always serialized.
        /// </summary>
        [XmlEnum("1")] Item1, [XmlEnum("2")] Item2, [XmlEnum("3")] Item3, [XmlEnum("4")] Item4, [XmlEnum("5")] Item5, [XmlEnum("6")] Item6
    }

    /// <summary>Ergebnis der Leistung.</summary>
    public enum EWType
    {
        /// <summary>
        /// The list starts at "0", so an unset Ew is written as Item0's "0".
        /// </summary>
        [XmlEnum("0")] Item0, [XmlEnum("1")] Item1, [XmlEnum("2")] Item2, [XmlEnum("3")] Item3, [XmlEnum("4")] Item4,
        [XmlEnum("5")] Item5, [XmlEnum("6")] Item6, [XmlEnum("7")] Item7, [XmlEnum("8")] Item8, [XmlEnum("9")] Item9,
        [XmlEnum("10")] Item10, [XmlEnum("11")] Item11, [XmlEnum("12")] Item12
    }

    /// <summary>
    /// XmlSerializer writes each public property as a child element named after it, in declaration
    /// order. String properties left null are omitted from the output.
    /// </summary>
    public class LBRFORM
    {
        public string Absender { get; set; }
        /// <summary>
        /// DataType date writes only the calendar date of Datum, so any time of day is not
        /// serialized.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime Datum { get; set; }
        public BRNRADType BRNRAD { get; set; }
        public string Vsnr { get; set; }
        public string Name { get; set; }
        public string Vorname { get; set; }
        public string IknrAbsender { get; set; }
        public string Atad { get; set; }
        public string Msatnr { get; set; }
        public string Mssc { get; set; }
        public string Msvn { get; set; }
        public string Msbs { get; set; }
        public DFType Df { get; set; }
        public string Nebf { get; set; }
        public EWType Ew { get; set; }
        public string AnredeAnsprechpartner { get; set; }
        public string NameAnsprechpartner { get; set; }
        public string TelefonAnsprechpartner { get; set; }
        public string FaxAnsprechpartner { get; set; }
        public string EmailAnsprechpartner { get; set; }
        /// <summary>
        /// Each code becomes its own LbrCode element directly inside LBRFORM, with no wrapping
        /// array element. A null array writes no LbrCode elements.
        /// </summary>
        [XmlElement("LbrCode")]
        public string[] LbrCodes { get; set; }
    }
}
