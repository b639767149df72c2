using Priletra.life.data.ValueTypeClasses;
using Raldero.Enums;

namespace Priletra.life.emawUi
{
    /// <summary>
    /// One partner company (internship or apprenticeship) offered to the eM@w wizard for a
    /// cooperation-company or training-form report: contact person, company, address, period and
    /// the report events stored with the record.
    /// </summary>
    public class KoopBetriebData
    {
        public string Anzeigename { get; set; }
        public NameType ApName { get; set; }
        public KommunikationType ApKommunikation { get; set; }
        public string Betrieb { get; set; }
        public string BetriebNr { get; set; }
        public AdressenType BetriebAdresse { get; set; }
        public ZeitraumType Zeitraum { get; set; }
        public Ereignis KoopBetriebEreignis { get; set; }
        public Ereignis WechselAusbEreignis { get; set; }
        public int? AusbildungsformInt { get; set; }
        public Ausbildungsform? Ausbildungsform => (Ausbildungsform?)AusbildungsformInt;
        public EreignisType Ereignistyp { get; set; }

        public bool IsApOptional { get; set; }
        public bool IsBetriebNrOptional { get; set; }
        public bool IsZeitraumOptional { get; set; }

        /// <summary>
        /// The record carries what the report needs: a contact person with a name, the company
        /// with its number, an address with postcode, town and street or PO box, and a period with
        /// both dates; the parts flagged optional may be missing.
        /// </summary>
        public bool IsValidAusbildung =>
            (IsApOptional || !string.IsNullOrWhiteSpace(ApName?.Nachname))
            && !string.IsNullOrWhiteSpace(Betrieb)
            && (IsBetriebNrOptional || !string.IsNullOrWhiteSpace(BetriebNr))
            && BetriebAdresse != null && !string.IsNullOrWhiteSpace(BetriebAdresse.Plz) && !string.IsNullOrWhiteSpace(BetriebAdresse.Ort)
            && (!string.IsNullOrWhiteSpace(BetriebAdresse.Straße) || !string.IsNullOrWhiteSpace(BetriebAdresse.Postfach))
            && (IsZeitraumOptional || (Zeitraum?.Von != null && Zeitraum.Bis != null));
    }
}
