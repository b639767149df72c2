using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Club.Models
{
    /// <summary>
    /// This class enables printing, previewing, and exporting the ClubMemberRoleOverview report via ListLabel.
    /// </summary>
    public class MemberRolePrintModel
    {
        /// <summary>
        /// All three are nullable; each may be missing in a print row.
        /// </summary>
        public MitgliederFunktionen? DbEntry { get; set; }
        public NameType? Mitglied { get; set; }
        public Funktionen? Funktion { get; set; }
    }
}
