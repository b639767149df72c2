/*
 * Tracks a record's transmission state: 0 not published, 1 published, 2 deleted and 3 report
 * completed. The default value is therefore NichtVeröffentlicht.
 */
using System.ComponentModel;

namespace Priletra.openQcat.Enumerations
{
    public enum Übermittlungsstatus
    {
        [Description("Nicht veröffentlicht")]
        NichtVeröffentlicht = 0,

        [Description("Veröffentlicht")]
        Veröffentlicht = 1,

        [Description("Gelöscht")]
        Gelöscht = 2,

        [Description("Meldung abgeschlossen")]
        MeldungAbgeschlossen = 3
    }
}
