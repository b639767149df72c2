/*
 * Lists education levels from two classification schemes plus three extra markers. Each attributed
 * member carries Display2 metadata whose GroupName sorts it into ISCED 2011, ISCED-97 or
 * BAMF-Besonderheiten. The numeric ranges keep the schemes apart: ISCED 2011 members lie between
 * 1000 and 1990, while ISCED-97 members and Level9 lie between 0 and 90. Order runs 0 to 14 for
 * ISCED 2011 and 100 to 110 for the rest, so sorting by Order puts the current scheme first.
 */
using Raldero.Types.Attributes;
using System.ComponentModel;

namespace Raldero.Types.Enums;

/// <summary>
/// Level0 has the value 0, so default(ISCEDLevels) and any unassigned field of this type read as
/// the legacy ISCED-97 Level 0, not as an ISCED 2011 level or one of the undefined markers.
/// </summary>
public enum ISCEDLevels
{

    // ISCED 2011 (aktueller Stand)
    [Display2(
        Name = "ISCED 0 - Elementarbereich",
        GroupName = "ISCED 2011",
        ShortName = "ISCED 0",
        Order = 0)]
    L00 = 1000,

    /// <summary>
    /// An ISCED 2011 value is 1000, plus 100 times the level, plus 10 times the orientation digit.
    /// For example, ISCED 24 gives 1000 + 200 + 40 = 1240. L00 and L100 have no orientation, so
    /// that place stays 0.
    /// </summary>
    [Display2(
        Name = "ISCED 1 - Primarbereich, allgemeinbildend",
        GroupName = "ISCED 2011",
        ShortName = "ISCED 1",
        Order = 1)]
    L100 = 1100,

    [Display2(
        Name = "ISCED 2 - Sekundarbereich I, allgemeinbildend",
        GroupName = "ISCED 2011",
        ShortName = "ISCED 24",
        Order = 2)]
    L240 = 1240,

    /// <summary>
    /// The second digit of the two-digit ShortName code gives the orientation: 4 for
    /// allgemeinbildend and 5 for berufsbildend. L240 and L250 therefore share level 2 and differ
    /// only in the tens place of the value.
    /// </summary>
    [Display2(
        Name = "ISCED 2 - Sekundarbereich I, berufsbildend",
        GroupName = "ISCED 2011",
        ShortName = "ISCED 25",
        Order = 3)]
    L250 = 1250,

    [Display2(
        Name = "ISCED 3 - Sekundarbereich II, allgemeinbildend",
        GroupName = "ISCED 2011",
        ShortName = "ISCED 34",
        Order = 4)]
    L340 = 1340,

    [Display2(
        Name = "ISCED 3 - Sekundarbereich II, berufsbildend",
        GroupName = "ISCED 2011",
        ShortName = "ISCED 35",
        Order = 5)]
    L350 = 1350,

    [Display2(
        Name = "ISCED 4 - Postsekundarer nicht-tertiärer Bereich, allgemeinbildend",
        GroupName = "ISCED 2011",
        ShortName = "ISCED 44",
        Order = 6)]
    L440 = 1440,

    [Display2(
        Name = "ISCED 4 - Postsekundarer nicht-tertiärer Bereich, berufsbildend",
        GroupName = "ISCED 2011",
        ShortName = "ISCED 45",
        Order = 7)]
    L450 = 1450,

    [Display2(
        Name = "ISCED 5 - Kurzes tertiäres Bildungsprogramm, allgemeinbildend",
        GroupName = "ISCED 2011",
        ShortName = "ISCED 54",
        Order = 8)]
    L540 = 1540,

    [Display2(
        Name = "ISCED 5 - Kurzes tertiäres Bildungsprogramm, berufsbildend",
        GroupName = "ISCED 2011",
        ShortName = "ISCED 55",
        Order = 9)]
    L550 = 1550,

    [Display2(
        Name = "ISCED 6 - Bachelor- bzw. gleichwertiges Bildungsprogramm, akademisch",
        GroupName = "ISCED 2011",
        ShortName = "ISCED 64",
        Order = 10)]
    L640 = 1640,

    [Display2(
        Name = "ISCED 6 - Bachelor- bzw. gleichwertiges Bildungsprogramm, berufsorientiert",
        GroupName = "ISCED 2011",
        ShortName = "ISCED 65",
        Order = 11,
        Description = "AUCH MEISTERAUSBILDUNG")]
    L650 = 1650,

    /// <summary>
    /// For ISCED 7 and ISCED 8, ShortName drops the orientation digit, but the value keeps 40 in
    /// its last two digits. So 1740 shows as ISCED 7 and 1840 as ISCED 8.
    /// </summary>
    [Display2(
        Name = "ISCED 7 - Master- bzw. gleichwertiges Bildungsprogramm, akademisch",
        GroupName = "ISCED 2011",
        ShortName = "ISCED 7",
        Order = 12)]
    L740 = 1740,

    [Display2(
        Name = "ISCED 8 - Promotion",
        GroupName = "ISCED 2011",
        ShortName = "ISCED 8",
        Order = 13)]
    L840 = 1840,

    /// <summary>
    /// L990 closes the ISCED 2011 range at 1990 with Order 14. Its ShortName ISCED 99 follows the
    /// value pattern (1000 + 990), although Name calls it ISCED 9.
    /// </summary>
    [Display2(
        Name = "ISCED 9 - Keinerlei andere Klassifizierung",
        GroupName = "ISCED 2011",
        ShortName = "ISCED 99",
        Order = 14,
        Description = "Überwiegend geistig behinderte Schüler/-innen an Förderschulen, die keinem Bildungsbereich zugeordnet werden können")]
    L990 = 1990,


    // ISCED-97 (legacy)    
    [Display2(
        Name = "Level 0 (vorschulische Erziehung)",
        GroupName = "ISCED-97",
        ShortName = "Level 0",
        Order = 100)]
    [Description("Level 0 (vorschulische Erziehung) [nicht BAMF]")]
    Level0 = 0,

    /// <summary>
    /// An ISCED-97 value is ten times the level, with sublevel A in the ones digit as 0 and
    /// sublevel B as 1. For example, Level3A is 30 and Level3B is 31.
    /// </summary>
    [Display2(
        Name = "Level 1 (Grundbildung)",
        GroupName = "ISCED-97",
        ShortName = "Level 1",
        Order = 101)]
    [Description("Level 1 (Grundbildung)")]
    Level1 = 10,

    [Display2(
        Name = "Level 2 (Sekundarbildung I/Unterstufe, Mittelstufe)",
        GroupName = "ISCED-97",
        ShortName = "Level 2",
        Order = 102)]
    [Description("Level 2 (Sekundarbildung I/Unterstufe, Mittelstufe)")]
    Level2 = 20,

    [Display2(
        Name = "Level 3A (Sekundarbildung II/Oberstufe, allgemeinbildend)",
        GroupName = "ISCED-97",
        ShortName = "Level 3A",
        Order = 103)]
    [Description("Level 3A (Sekundarbildung II/Oberstufe, allgemeinbildend)")]
    Level3A = 30,

    [Display2(
        Name = "Level 3B (Sekundarbildung II/Oberstufe, berufsbildend)",
        GroupName = "ISCED-97",
        ShortName = "Level 3B",
        Order = 104)]
    [Description("Level 3B (Sekundarbildung II/Oberstufe, berufsbildend)")]
    Level3B = 31,

    [Display2(
        Name = "Level 4A (postsekundäre Bildung, allgemeinbildend)",
        GroupName = "ISCED-97",
        ShortName = "Level 4A",
        Order = 105)]
    [Description("Level 4A (postsekundäre Bildung, allgemeinbildend)")]
    Level4A = 40,

    [Display2(
        Name = "Level 4B (postsekundäre Bildung, berufsbildend)",
        GroupName = "ISCED-97",
        ShortName = "Level 4B",
        Order = 106)]
    [Description("Level 4B (postsekundäre Bildung, berufsbildend)")]
    Level4B = 41,

    [Display2(
        Name = "Level 5A (tertiäre Bildung, erste Stufe, allgemeinbildend)",
        GroupName = "ISCED-97",
        ShortName = "Level 5A",
        Order = 107)]
    [Description("Level 5A (tertiäre Bildung, erste Stufe, allgemeinbildend)")]
    Level5A = 50,

    [Display2(
        Name = "Level 5B (tertiäre Bildung, erste Stufe, berufsbildend)",
        GroupName = "ISCED-97",
        ShortName = "Level 5B",
        Order = 108)]
    [Description("Level 5B (tertiäre Bildung, erste Stufe, berufsbildend)")]
    Level5B = 51,

    [Display2(
        Name = "Level 6 (tertiäre Bildung, Forschungsqualifikation)",
        GroupName = "ISCED-97",
        ShortName = "Level 6",
        Order = 109)]
    [Description("Level 6 (tertiäre Bildung, Forschungsqualifikation)")]
    Level6 = 60,


    /// <summary>
    /// Level9 follows ISCED-97 numbering (90) and continues its Order at 110, but it sits in its
    /// own group, BAMF-Besonderheiten.
    /// </summary>
    [Display2(
        Name = "keine Angabe",
        GroupName = "BAMF-Besonderheiten",
        ShortName = "9",
        Order = 110)]
    [Description("keine Angabe [9 - nur BAMF]")]
    Level9 = 90,
    /// <summary>
    /// DNA, NochNichtZugeordnet and Other_Undefined have no Display2 or Description attribute, so a
    /// lookup of those attributes finds nothing for them. Their values, 1991 to 1993, sit just
    /// above L990.
    /// </summary>
    DNA = 1991,
    NochNichtZugeordnet = 1992,
    Other_Undefined = 1993
}
