/*
 * Participation states. Members 0 to 4 each carry a DataAnnotations Display with short name, name
 * and description, an EnumIcon with icon name and tool tip, and a Description; members 5 to 62 are
 * bare codes. The first five share names and numbers with TeilnahmestatusBase, so an int cast
 * between the two enums keeps them.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum Teilnahmestatus
    {
        /// <summary>
        /// Aktiv is 0, so default(Teilnahmestatus) is Aktiv.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(ShortName = "A", Name = "Aktiv", Description = "Die Teilnahme findet statt.")]
        [EnumIcon("TnStatusActive", IconToolTip = "Aktive Teilnahme")]
        [System.ComponentModel.Description("Aktiv")]
        Aktiv = 0,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "I", Name = "Inaktiv", Description = "Die Teilnahme hat nie stattgefunden oder wurde unterbrochen.")]
        [EnumIcon("TnStatusInactive", IconToolTip = "Teilnahme inaktiv/pausiert")]
        [System.ComponentModel.Description("Inaktiv")]
        Inaktiv = 1,
        /// <summary>
        /// Abgebrochen uses the short name A, the same as Aktiv, so the short name alone does not
        /// tell them apart.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(ShortName = "A", Name = "Abgebrochen", Description = "Die Teilnahme nicht regulär beendet.")]
        [EnumIcon("TnStatusCanceled", IconToolTip = "Teilnahme abgebrochen")]
        [System.ComponentModel.Description("Abgebrochen")]
        Abgebrochen = 2,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "B", Name = "Beendet", Description = "Die Teilnahme wurde regulär beendet.")]
        [EnumIcon("TnStatusEnded", IconToolTip = "Teilnahme beendet")]
        [System.ComponentModel.Description("Beendet")]
        Beendet = 3,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "W", Name = "Wartet", Description = "Die Teilnahme hat noch nicht begonnen")]
        [EnumIcon("TnStatusWait", IconToolTip = "Wartet auf Teilnahme")]
        [System.ComponentModel.Description("Wartet")]
        Wartet = 4,
        /// <summary>
        /// From here on, every member is a plain code with no text or icon. C# names are case
        /// sensitive, so pairs such as abgebrochen (7) and Abgebrochen (2), beendet (18) and
        /// Beendet (3), or geplant (29) and Geplant (30) are distinct values.
        /// </summary>
        _Aufnahmezustimmung = 5,
        Abbruch = 6,
        abgebrochen = 7,
        abgeschlossen = 8,
        Abgeschlossen = 9,
        Abwesend = 10,
        Active = 11,
        AktivAsAEmawKontakt = 12,
        AktivEmawRuckmeldungEmaw = 13,
        Angemeldet = 14,
        Ausgetreten = 15,
        aussetitgVrzueg = 16,
        Ausstiegsqualifiziert = 17,
        beendet = 18,
        BeendetOhneAbschluss = 19,
        BeendetOrdnungsgemäß = 20,
        Begonnen = 21,
        Bewilligt = 22,
        Bewilligt2 = 23,
        Cancelled = 24,
        Eintritt = 25,
        ENDED = 26,
        Entered = 27,
        Evaluiert = 28,
        geplant = 29,
        Geplant = 30,
        in_Teilnahme = 31,
        INACTIVE_ENDED = 32,
        Interessent = 33,
        ist_ausgestiegen = 34,
        Keine_Auswahl = 35,
        Kursberechtigt = 36,
        LehrgangsfremdAktiv = 37,
        LehrgangsfremdErfolgreich = 38,
        LehrgangsfremdNichtErfolgreich = 39,
        NeueErmittlung = 40,
        Neuzugang = 41,
        NichtAngetreten = 42,
        Offen = 43,
        OhneStatus = 44,
        Prüfungsanwärter = 45,
        Qualifiziert = 46,
        regulaererAustrittNachAbschluss = 47,
        Storniert = 48,
        Teilnahmezustimmung = 49,
        Teilnehmer = 50,
        Unbekannt = 51,
        Unterbrochen = 52,
        Vermittelt = 53,
        Vorgemerkt = 54,
        Vormerkung = 55,
        Vorzeitig = 56,
        VorzeitigAbgebrochen = 57,
        Waitinglist = 58,
        Warteliste = 59,
        Wartend = 60,
        Zurückgewiesen = 61,
        /// <summary>
        /// Profiling is the highest value, 62; the values from 5 up to it run without gaps.
        /// </summary>
        Profiling = 62
    }
}
