/*
 * Holds the text of one Berichtsheft entry, linked by EintragID and optionally to a plan section,
 * with a status, a time amount and reviewer notes.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.note.Models
{
    public class Berichtshefteintragtext
    {
        public int? ID { get; set; }
        public int? EintragID { get; set; }
        public int? IndividufenveRixbschnittID { get; set; }
        public int? LehrplanabschnittID { get; set; }
        public string Inhalt { get; set; }
        public BerichtshefteintragStatus? Status { get; set; }
        public BerichtsheftZeitraumEinheit? ZeitEinheit { get; set; }
        /// <summary>
        /// Zeit has no unit of its own. Read it together with ZeitEinheit, since the same number
        /// means different amounts under different units.
        /// </summary>
        public double? Zeit { get; set; }
        public AwStatus? AbweichenderAnwesenheitstyp { get; set; }
        public string AnmerkungenBetreuer { get; set; }
    }
}
