using System.ComponentModel;

// Enums of the update server's list entries; the members are those of 053's Raldero.Update enums,
// plus AutoUpdateMode.Install and UpdatePriorität.Empfohlen that this updater uses.
namespace Ql.UpdateServer
{
    public enum AutoUpdateMode : int
    {
        [Description("Nicht auf Aktualisierungen prüfen")]
        None = 0,

        [Description("Langsamer Aktualisierungsmodus (nur Funktionsupdates)")]
        Slow = 1,

        [Description("Schneller Aktualisierungsmodus (alle Updates)")]
        Fast = 2,

        [Description("Vorschauversionen")]
        Pilot = 3,

        [Description("Update vom Administrator erzwungen")]
        Install = 90,

        [Description("Entwicklermodus - nicht für den produktiven Einsatz!")]
        Test = 99,
    }

    public enum UpdateStatus : int
    {
        [Description("In Arbeit")]
        InArbeit = 0,

        [Description("Fertiggestellt")]
        Fertig = 1,

        [Description("Zurückgezogen")]
        Zurueckgezogen = 2,
    }

    public enum UpdateTarget : int
    {
        [Description("Test-Update")]
        Testumgebung = 0,

        [Description("Manuelles Update")]
        Manuell = 1,

        [Description("Langsamer Updatezyklus")]
        Langsam = 2,

        [Description("Schneller Updatezyklus")]
        Schnell = 3,
    }

    /// <summary>
    /// Empfohlen is the value an entry without Priority attribute reads as, so it is 0.
    /// </summary>
    public enum UpdatePriorität : int
    {
        [Description("Empfohlen")]
        Empfohlen = 0,

        [Description("Keine Priorität")]
        Keine = 1,

        [Description("Normale Priorität")]
        Normal = 2,

        [Description("Hohe Priorität")]
        Hoch = 3,
    }
}
