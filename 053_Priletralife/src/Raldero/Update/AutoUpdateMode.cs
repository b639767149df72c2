using System;
using System.ComponentModel;

namespace Raldero.Update
{
    /// <summary>
    /// Values are sparse: 0 to 3 are regular modes, while Force is 90 and Test is 99. Stored
    /// settings rely on these numbers, so keep them unchanged.
    /// </summary>
    public enum AutoUpdateMode : int
    {
        /// <summary>
        /// Es werden keine Updates durchgeführt.
        /// </summary>
        [Description("Nicht auf Aktualisierungen prüfen")]
        None = 0,

        /// <summary>
        /// Neue Updates werden mit geringer Priorität behandelt
        /// </summary>
        [Description("Langsamer Aktualisierungsmodus (nur Funktionsupdates)")]
        Slow = 1,

        /// <summary>
        /// Neue Updates werden mit hoher Priorität behandelt.
        /// </summary>
        [Description("Schneller Aktualisierungsmodus (alle Updates)")]
        Fast = 2,

        /// <summary>
        /// Die neueste Pilotversion wird geladen und explizit deren Datenbankupdates und Programmteile aufgespielt.
        /// </summary>
        [Description("Vorschauversionen")]
        Pilot = 3,

        /// <summary>
        /// Update auf die von einem Administrator bestimmted Version (nur Administratoren)
        /// </summary>
        [Description("Update vom Administrator erzwungen")]
        Force = 90,

        /// <summary>
        /// Für die Installationsumgebung der Programmierer.
        /// </summary>
        [Description("Entwicklermodus - nicht für den produktiven Einsatz!")]
        Test = 99,
    }
}
