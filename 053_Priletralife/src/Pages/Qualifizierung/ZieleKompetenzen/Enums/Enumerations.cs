/*
 * Display modes for support need versus assessment and for the level of detail of support target
 * areas. Each member has a Display2 name, a one- or two-letter text and a description.
 */
using Raldero.Types.Attributes;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Enums;

/// <summary>
/// Both is 0, so it is the default value.
/// </summary>
public enum EinschätzungFörderbedarfShowMode
{
    [Display2("Förderbedarf und Einschätzung", "FE", "Zeigt den Förderbedarf und die Einschätzung an.")]
    Both = 0,
    [Display2("Nur Förderbedarf", "F", "Zeigt nur den Förderbedarf an.")]
    Förderbedarf = 1,
    [Display2("Nur Einschätzung", "E", "Zeigt nur die Einschätzung an.")]
    Einschätzung = 2
}

public enum FörderzielbereicheArt
{
    [Display2("Erweitert", "E", "Zeigt alle Förderzielbereiche inkl. der Förder- und Qualifizierungssequenzen an.")]
    Erweitert = 0,
    [Display2("Kompakt", "K", "Zeigt nur die Förderzielbereiche ohne den Förder- und Qualifizierungssequenzen an.")]
    Kompakt = 1,
    /// <summary>
    /// The letter text of AubobKurzform is A, not the initial of its Display2 name.
    /// </summary>
    [Display2("Kurzform", "A", "Zeigt die Förderzielbereiche in der Kurzform an.")]
    AubobKurzform = 2,
    [Display2("Detail gruppiert", "D", "Zeigt die Förderzielbereiche nach Thema gruppiert im Detail an.")]
    DetailGruppiert = 3
}
