/*
 * Holds one Berichtsheft with its Lehrplan, Intervall, Willkommenstext and permission flags,
 * linked to a Teilnahmeverlauf, an Ausbildung and a Mitarbeiter by nullable IDs.
 */
using Priletra.sdk.DataAccess.Models.ValueTypes;

namespace Priletra.sdk.DataAccess.Models.Priletra.note.Models
{
    public class Berichtsheft
    {
        /// <summary>
        /// A public field rather than a property, unlike every other member here, so code that
        /// reads only properties will not see it.
        /// </summary>
        public Zeitraum Zeitraum;

        public int? Id { get; set; }
        public int? TvId { get; set; }
        public int? LehrplanID { get; set; }
        public string Bezeichnung { get; set; }
        public string Willkommenstext { get; set; }
        public Intervall? Intervall { get; set; }
        /// <summary>
        /// Nested Lehrplan object, held next to the plain LehrplanID above.
        /// </summary>
        public Lehrplan Lehrplan { get; set; }
        public int? AusbildungsID { get; set; }
        public int? MitarbeiterID { get; set; }
        public bool? IstEinträgeÄnderungErlaubt { get; set; }
        public bool? IstIndividuellerLehrplan { get; set; }
        public string Ausbildungsberuf { get; set; }
        public Zeitraum Ausbildungszeitraum { get; set; }
    }
}
