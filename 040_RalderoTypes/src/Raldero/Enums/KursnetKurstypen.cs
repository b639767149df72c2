/*
 * Course types numbered 1 to 17, with no member at 0. Only the first five carry Description text,
 * and it need not match the member name, as Aktivierungsangebot shows Maßnahmeangebot AVGS.
 */
using System.ComponentModel;

namespace Raldero.Enums;

/// <summary>
/// https://dsr.bundesrat.de/normenkatalog/kursnet-kurstypen
/// </summary>
public enum KursnetKurstypen
{
    [Description("Bildungsangebot")]
    Bildungsangebot = 1,

    /// <summary>
    /// This Description ends with a space, which exact text comparisons must include.
    /// </summary>
    [Description("Studienangebot ")]
    Studienangebot = 2,

    [Description("Maßnahmeangebot AVGS")]
    Aktivierungsangebot = 3,

    [Description("Sprachförderangebot")]
    Sprachförderung = 4,

    [Description("Weiterbildungsangebot")]
    Weiterbildungsangebot = 5,
    Aktivierungshilfen = 6,
    Arbeitsamt = 7,
    Beratung = 8,
    Berufenet = 9,
    BundesamtFürMigrationUndFlüchtlinge = 10,
    DARK = 11,
    Direktkurs = 12,
    HochschulischeBildungOffenesStudium = 13,
    Kurs = 14,
    Offen = 15,
    Schulung = 16,
    Server2Server = 17
}
