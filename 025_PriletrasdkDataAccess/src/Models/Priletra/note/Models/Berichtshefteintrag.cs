/*
 * Holds one Berichtsheft entry, tied to its Berichtsheft by BerichtsheftID, with an optional
 * Anwesenheitstyp and a Zeitraum.
 */
using Priletra.sdk.DataAccess.Models.ValueTypes;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.Models
{
    public class Berichtshefteintrag
    {
        public int? ID { get; set; }
        public int? BerichtsheftID { get; set; }
        public AwStatus? Anwesenheitstyp { get; set; }
        public Zeitraum Zeitraum { get; set; }
    }
}
