/*
 * Participant list filters with Description texts. The numbers differ from Teilnahmestatus: Aktiv
 * is 1 here but 0 there, and Abgebrochen is 5 here versus 2, so an int cast between the two enums
 * mismatches.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum TeilnehmerFilterStatus
    {
        [Description("Alle Teilnehmer")]
        AlleTN = 0,
        [Description("Aktive Teilnehmer")]
        Aktiv = 1,
        [Description("Nicht aktive Teilnehmer")]
        AlleNichtaktiveTN = 2,
        [Description("Inaktive Teilnehmer")]
        Inaktiv = 3,
        [Description("Warteliste")]
        Wartet = 4,
        [Description("Abgebrochen")]
        Abgebrochen = 5,
        [Description("Beendet")]
        Beendet = 6,
        [Description("Alle Mitarbeiter")]
        AlleMitarbeiter = 7
    }
}
