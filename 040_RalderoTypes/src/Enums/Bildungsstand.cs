/*
 * Education levels from two classifications: ISCED 2011 as L330 to L338, and ISCED-97 as Level1 to
 * Level9 with values 50 to 58. Each is tagged through Display2 with a GroupName and an Order.
 * Display order and numeric order disagree: Order puts ISCED 2011 first (1 to 14) and ISCED-97
 * after it (101 to 110), while by value the ISCED-97 members at 50 to 58 come first. No member is
 * 0, so a default value names no level.
 */
using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

public enum Bildungsstand
{
    /// <summary>
    /// The Order values skip numbers (1, 2, 4, 6, 8, 10, 12, 13, 14), so they rank members but are
    /// not consecutive positions.
    /// </summary>
    [Display2(Name = "ISCED 1 - Primarbereich, allgemeinbildend", ShortName = "ISCED 1", GroupName = "ISCED 2011", Order = 1)]
    L330 = 330,

    [Display2(Name = "ISCED 2 - Sekundarbereich I", ShortName = "ISCED 2", GroupName = "ISCED 2011", Order = 2)]
    L331 = 331,

    [Display2(Name = "ISCED 3 - Sekundarbereich II", ShortName = "ISCED 3", GroupName = "ISCED 2011", Order = 4)]
    L332 = 332,

    [Display2(Name = "ISCED 4 - Postsekundarer nicht-tertiärer Bereich", ShortName = "ISCED 4", GroupName = "ISCED 2011", Order = 6)]
    L333 = 333,

    [Display2(Name = "ISCED 5 - Kurzes tertiäres Bildungsprogramm", ShortName = "ISCED 5", GroupName = "ISCED 2011", Order = 8)]
    L334 = 334,

    [Display2(Name = "ISCED 6 - Bachelor- bzw. gleichwertiges Bildungsprogramm", ShortName = "ISCED 6", GroupName = "ISCED 2011", Order = 10)]
    L335 = 335,

    [Display2(Name = "ISCED 7 - Master- bzw. gleichwertiges Bildungsprogramm", ShortName = "ISCED 7", GroupName = "ISCED 2011", Order = 12)]
    L336 = 336,

    [Display2(Name = "ISCED 8 - Promotion", ShortName = "ISCED 8", GroupName = "ISCED 2011", Order = 13)]
    L337 = 337,

    [Display2(Name = "ISCED 9 - Keinerlei andere Klassifizierung", ShortName = "ISCED 9", GroupName = "ISCED 2011", Description = "Überwiegend geistig behinderte Schüler/-innen an Förderschulen, die keinem Bildungsbereich zugeordnet werden können", Order = 14)]
    L338 = 338,

    /// <summary>
    /// Only this group also has Description texts, which match its Display2 names. Its Order values
    /// skip 106 between Level4A and Level5A.
    /// </summary>
    [Display2(Name = "Level 1 (Grundbildung)", ShortName = "Level 1", GroupName = "ISCED-97", Order = 101)]
    [Description("Level 1 (Grundbildung)")]
    Level1 = 50,

    [Display2(Name = "Level 2 (Sekundarbildung I/Unterstufe, Mittelstufe)", ShortName = "Level 2", GroupName = "ISCED-97", Order = 102)]
    [Description("Level 2 (Sekundarbildung I/Unterstufe, Mittelstufe)")]
    Level2 = 51,

    [Display2(Name = "Level 3A (Sekundarbildung II/Oberstufe, allgemeinbildend)", ShortName = "Level 3A", GroupName = "ISCED-97", Order = 103)]
    [Description("Level 3A (Sekundarbildung II/Oberstufe, allgemeinbildend)")]
    Level3A = 52,

    [Display2(Name = "Level 3B (Sekundarbildung II/Oberstufe, berufsbildend)", ShortName = "Level 3B", GroupName = "ISCED-97", Order = 104)]
    [Description("Level 3B (Sekundarbildung II/Oberstufe, berufsbildend)")]
    Level3B = 53,

    [Display2(Name = "Level 4A (postsekundäre Bildung)", ShortName = "Level 4A", GroupName = "ISCED-97", Order = 105)]
    [Description("Level 4A (postsekundäre Bildung)")]
    Level4A = 54,

    [Display2(Name = "Level 5A (tertiäre Bildung, erste Stufe, allgemeinbildend)", ShortName = "Level 5A", GroupName = "ISCED-97", Order = 107)]
    [Description("Level 5A (tertiäre Bildung, erste Stufe, allgemeinbildend)")]
    Level5A = 55,

    [Display2(Name = "Level 5B (tertiäre Bildung, erste Stufe, berufsbildend)", ShortName = "Level 5B", GroupName = "ISCED-97", Order = 108)]
    [Description("Level 5B (tertiäre Bildung, erste Stufe, berufsbildend)")]
    Level5B = 56,

    [Display2(Name = "Level 6 (tertiäre Bildung, Forschungsqualifikation)", ShortName = "Level 6", GroupName = "ISCED-97", Order = 109)]
    [Description("Level 6 (tertiäre Bildung, Forschungsqualifikation)")]
    Level6 = 57,

    /// <summary>
    /// Level9 sits in a separate GroupName and has ShortName "9" rather than a "Level" label.
    /// </summary>
    [Display2(Name = "keine Angabe", ShortName = "9", GroupName = "BAMF-Besonderheiten", Order = 110)]
    [Description("keine Angabe [9 - nur BAMF]")]
    Level9 = 58,
    /// <summary>
    /// Values 339 to 342 continue after L338 but carry no Display2, so they have no group or order.
    /// </summary>
    Alevel_1_Basisausbildung = 339,
    Alevel_1_LeichterArbeitsanforderungen = 340,
    Level_01_UadU = 341,
    Level_08_Forschung = 342
}
