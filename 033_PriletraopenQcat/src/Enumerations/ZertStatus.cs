/*
 * Records admission and funding statuses as codes with German Description labels. Code 0 means not
 * admitted and 1 means admitted, while codes 3 to 11 name specific programmes such as
 * qualification during short-time work and modules 1 to 4; there is no code 2. Codes 10 and 11
 * repeat BamfZulassungStatus with the same numbers and labels, so casting between the two enums
 * keeps their meaning.
 */
using System.ComponentModel;

namespace Priletra.openQcat.Enumerations
{
    public enum ZertStatus
    {
        [Description("Nicht zugelassen")]
        NichtZugelassen = 0,

        [Description("Zugelassen")]
        Zugelassen = 1,

        [Description("Qualifizierung während Kurzarbeit")]
        QualifizierungWährendKurzarbeit = 3,

        [Description("Ausgleichsmaßnahmen für reglementierte Berufe (Modul 1)")]
        AusgleichsmaßnahmenModul1 = 4,

        [Description("Ausgleichsqualifizierungen für Ausbildungsberufe des dualen Systems (Modul 2)")]
        AusgleichsqualifizierungenModul2 = 5,

        [Description("Brückenmaßnahmen für akademische Berufe (Modul 3)")]
        BrückenmaßnahmenModul3 = 6,

        [Description("Vorbereitungsmaßnahmen auf die Externenprüfung (Modul 4)")]
        VorbereitungsmaßnahmenModul4 = 7,

        [Description("Qualifizierungsmaßnahmen zum berufsbezogenen Sprachlernen")]
        QualifizierungsmaßnahmenSprachlernen = 8,

        [Description("Sonstige Qualifizierungsmaßnahmen")]
        SonstigeQualifizierungsmaßnahmen = 9,

        [Description("Integrationskurse (BAMF-Förderung)")]
        IntegrationskurseBamfF = 10,

        [Description("berufsbezogene Sprachförderung (ESF-BAMF)")]
        IntegrationskurseEsfBamf = 11,
    }
}
