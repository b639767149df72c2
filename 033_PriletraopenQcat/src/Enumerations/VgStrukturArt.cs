/*
 * Labels structure kinds with German Description text. Code 0 means no assignment, and codes 1 to
 * 5 are block teaching, internship, internship alongside teaching, exam and holidays.
 */
using System.ComponentModel;

namespace Priletra.openQcat.Enumerations
{
    public enum VgStrukturArt
    {
        [Description("Keine Zuordnung")]
        KeineZuordnung = 0,

        [Description("Blockunterricht")]
        Blockunterricht = 1,

        [Description("Praktikum")]
        Praktikum = 2,

        [Description("Praktikum parallel zu Unterricht")]
        PraktikumMitUnterricht = 3,

        [Description("Prüfung")]
        Prüfung = 4,

        [Description("Ferien")]
        Ferien = 5
    }
}
