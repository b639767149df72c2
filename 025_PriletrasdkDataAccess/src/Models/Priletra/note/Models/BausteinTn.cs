/*
 * Holds one BausteinTn record as nullable values, linked through LehrplanID and
 * TeilnahmeverlaufID, with three participation flags, an order position, a Wertung and a Zeitraum.
 */
using Priletra.sdk.DataAccess.Models.ValueTypes;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.Models
{
    public class BausteinTn
    {
        public int? ID { get; set; }
        public int? LehrplanID { get; set; }
        public int? TeilnahmeverlaufID { get; set; }
        /// <summary>
        /// TnNr through Zeitraum each have a same-named flag in BausteineTnRequestModel.Fields. The
        /// three IDs above can also be filtered on there.
        /// </summary>
        public string TnNr { get; set; }
        public bool? BeteiligtBetrieb { get; set; }
        public bool? BeteiligtSchule { get; set; }
        public bool? BeteiligtTraeger { get; set; }
        public string Bezeichnung { get; set; }
        public string Bemerkungen { get; set; }
        public int? Reihenfolge { get; set; }
        public int? Wertung { get; set; }
        public Zeitraum Zeitraum { get; set; }
    }
}
