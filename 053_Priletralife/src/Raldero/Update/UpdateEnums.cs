using System;
using System.ComponentModel;
using DevExpress.Xpf.Grid;

namespace Raldero.Update
{
    /// <summary>
    /// Legt den Status / Fortschritt der Erstellung fest.
    /// </summary>
    public enum UpdateStatus : int
    {
        /// <summary>
        /// In Arbeit. Die Änderung ist noch nicht freigegeben. 
        /// </summary>
        [Description("In Arbeit")]
        InArbeit = 0,

        /// <summary>
        /// Fertiggestellt: Die Änderung ist vollständig und kann ausgeliefert werden.
        /// </summary>
        [Description("Fertiggestellt")]
        Fertig = 1,

        /// <summary>
        /// Der Updater darf diese Version nicht ausliefern.
        /// </summary>
        [Description("Zurückgezogen")]
        Zurueckgezogen = 2,
    }

  

    /// <summary>
    /// Ranks 0 to 3 run from test-only to the fast cycle. Langsam and Schnell are 2 and 3 here but
    /// Slow and Fast are 1 and 2 in AutoUpdateMode, so never cast one enum to the other.
    /// </summary>
    public enum UpdateTarget : int
    {
        /// <summary>
        /// Updates dürfen nur von der sichergestellten Testumgebung aus ausgeführt werden. 
        /// Dient dazu, Datenbankupdates schrittweise erstellen zu können.
        /// </summary>
        [Description("Test-Update")]
        Testumgebung = 0,

        /// <summary>
        /// Updates müssen manuell durchgeführt werden (Sonderfunktion, Code muss aufrufbar sein)
        /// </summary>
        [Description("Manuelles Update")]
        Manuell = 1,

        /// <summary>
        /// Updates dürfen automatisch im langsamen Updatemodus ausgeführt werden 
        /// </summary>
        [Description("Langsamer Updatezyklus")]
        Langsam = 2,

        /// <summary>
        /// Updates dürfen automatisch im schnellen Updatemodus ausgeführt werden 
        /// </summary>
        [Description("Schneller Updatezyklus")]
        Schnell = 3,
    }

    /// <summary>
    /// Keine is 0, so an unset priority means none.
    /// </summary>
    public enum UpdatePriorität : int
    {
        [Description("Keine Priorität")]
        Keine = 0,

        [Description("Normale Priorität")]
        Normal = 1,

        [Description("Hohe Priorität")]
        Hoch = 2,
    }
}
