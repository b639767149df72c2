/*
 * Holds one Kontakt record as nullable values, so any member can be left unset. It has the same
 * members as Ausbildung: related-record IDs first, then the record's own data with a Zeitraum and
 * two EreignisType values.
 */
using Priletra.sdk.DataAccess.Models.Priletra.life.Types;
using Priletra.sdk.DataAccess.Models.ValueTypes;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.Models
{
    public class Kontakt
    {
        public int? ID { get; set; }
        public int? TeilnahmeverlaufID { get; set; }
        public int? AusbildungsbetriebID { get; set; }
        public int? AkademischerAbschlussID { get; set; }
        public int? BerufsdatenTeilnehmerID { get; set; }
        public int? AnsprechpartnerBetriebID { get; set; }
        /// <summary>
        /// DKZ through WechselAusbildungsformEreignis each have a same-named flag in
        /// KontakteRequestModel.Fields, which a request uses to select them.
        /// </summary>
        public string DKZ { get; set; }
        public int? Status { get; set; }
        public string Abschluss { get; set; }
        public string Bemerkungen { get; set; }
        public string EintragungNr { get; set; }
        public bool? IstAktuell { get; set; }
        public string Ausbildungsberuf { get; set; }
        public int? Ausbildungsform { get; set; }
        public string EintragungInstitut { get; set; }
        public Zeitraum Zeitraum { get; set; }
        public EreignisType KooperationBetriebEreignis { get; set; }
        public EreignisType WechselAusbildungsformEreignis { get; set; }
    }
}
