/*
 * Lists German pension carrier numbers as enum values, each with a Display description for UI
 * text. Sixteen members also carry an IsInLbrSchemaAttribute, which pairs the member with a
 * BRNRADType item and the carrier name used in the LBR schema. In every attributed member, the
 * BRNRADType item number equals the member's value, so 13 pairs with Item13. Grouped members share
 * a carrier only through an identical GroupName string.
 */
using System.ComponentModel.DataAnnotations;
using Ql.XRepo.Extra.extra13.LBR;

namespace Priletra.life.Content.Doku.Leistungserfassung.LBR.Enums
{
  /// <summary>
  /// Each member's value equals the carrier number shown at the start of its Display description,
  /// such as 13 for "13 - DRV Rheinland". Only members with IsInLbrSchema have a BRNRADType code, 0
  /// to 15. Several regional numbers share one code that way, and members without the attribute
  /// have no schema code of their own.
  /// </summary>
  public enum RvTrägerType
  {
    /// <summary>
    /// DRV_Nord_MV (2) carries the only BRNRADType for "DRV Nord". DRV_Nord_H (19) and DRV_Nord_SH
    /// (26) have no attribute.
    /// </summary>
    [Display(Description = "02 - DRV Nord (Mecklenburg-Vorpommern)")]
    [IsInLbrSchemaAttribute(BRNRADType.Item02, "DRV Nord")]
    DRV_Nord_MV = 2,

    /// <summary>
    /// Values 5 to 7 have no member, so casting one of those integers gives a value with no name
    /// and no Display or schema attribute.
    /// </summary>
    [Display(Description = "03 - DRV Mitteldeutschland (Thüringen)")]
    DRV_Mitteldeutschland_T = 3,

    /// <summary>
    /// Brandenburg (4) has no attribute. The "DRV Berlin-Brandenburg" schema entry sits on the
    /// Berlin member (25).
    /// </summary>
    [Display(Description = "04 - DRV Berlin-Brandenburg (Brandenburg)")]
    DRV_BerlinBrandenburg_Br = 4,

    /// <summary>
    /// Sachsen-Anhalt (8) has only Display data.
    /// </summary>
    [Display(Description = "08 - DRV Mitteldeutschland (Sachsen-Anhalt)")]
    DRV_Mitteldeutschland_SA = 8,

    /// <summary>
    /// Of the three Mitteldeutschland members (3, 8, 9), only the Sachsen one carries the schema
    /// code.
    /// </summary>
    [Display(Description = "09 - DRV Mitteldeutschland (Sachsen)")]
    [IsInLbrSchemaAttribute(BRNRADType.Item09, "DRV Mitteldeutschland")]
    DRV_Mitteldeutschland_S = 9,

    /// <summary>
    /// Hannover (10) carries the "DRV Braunschweig-Hannover" code. Braunschweig (29) carries none.
    /// </summary>
    [Display(Description = "10 - DRV Braunschweig-Hannover (Hannover)")]
    [IsInLbrSchemaAttribute(BRNRADType.Item10, "DRV Braunschweig-Hannover")]
    DRV_Braunschweig_Hannover_H = 10,

    /// <summary>
    /// Westfalen, Hessen and Rheinland each have a single member, so each of these values has both
    /// texts.
    /// </summary>
    [Display(Description = "11 - DRV Westfalen")]
    [IsInLbrSchemaAttribute(BRNRADType.Item11, "DRV Westfalen")]
    DRV_Westfalen = 11,

    [Display(Description = "12 - DRV Hessen")]
    [IsInLbrSchemaAttribute(BRNRADType.Item12, "DRV Hessen")]
    DRV_Hessen = 12,

    /// <summary>
    /// The Display text says Rheinprovinz while the schema text says "DRV Rheinland". Each
    /// attribute keeps its own string, and they need not match.
    /// </summary>
    [Display(Description = "13 - DRV Rheinland (Rheinprovinz)")]
    [IsInLbrSchemaAttribute(BRNRADType.Item13, "DRV Rheinland")]
    DRV_Rheinland = 13,

    /// <summary>
    /// Oberbayern (14) has no attribute.
    /// </summary>
    [Display(Description = "14 - DRV Bayern Süd (Oberbayern)")]
    DRV_Bayern_Süd = 14,

    /// <summary>
    /// The schema text is attached by attribute, not by member name. DRV_Bayern (15) carries the
    /// "DRV Bayern Süd" entry, while DRV_Bayern_Süd (14) carries none.
    /// </summary>
    [Display(Description = "15 - DRV Niederbayern-Oberpfalz")]
    [IsInLbrSchemaAttribute(BRNRADType.Item15, "DRV Bayern Süd")]
    DRV_Bayern = 15,

    /// <summary>
    /// Rheinland-Pfalz and Saarland are single members whose Display and schema names match apart
    /// from the number prefix.
    /// </summary>
    [Display(Description = "16 - DRV Rheinland-Pfalz")]
    [IsInLbrSchemaAttribute(BRNRADType.Item16, "DRV Rheinland-Pfalz")]
    DRV_Rheinland_Pfalz = 16,

    [Display(Description = "17 - DRV Saarland")]
    [IsInLbrSchemaAttribute(BRNRADType.Item17, "DRV Saarland")]
    DRV_Saarland = 17,

    /// <summary>
    /// Ober- und Mittelfranken (18) carries the "DRV Nordbayern" code. Unterfranken (20) carries
    /// none.
    /// </summary>
    [Display(Description = "18 - DRV Nordbayern (Ober- und Mittelfranken)")]
    [IsInLbrSchemaAttribute(BRNRADType.Item18, "DRV Nordbayern")]
    DRV_Nordbayern_O = 18,

    /// <summary>
    /// Hamburg (19) has only Display data.
    /// </summary>
    [Display(Description = "19 - DRV Nord (Hamburg)")]
    DRV_Nord_H = 19,

    [Display(Description = "20 - DRV Nordbayern (Unterfranken)")]
    DRV_Nordbayern_U = 20,

    /// <summary>
    /// Schwaben (21) carries its own code. Value 22 has no member.
    /// </summary>
    [Display(Description = "21 - DRV Schwaben")]
    [IsInLbrSchemaAttribute(BRNRADType.Item21, "DRV Schwaben")]
    DRV_Schwaben = 21,

    /// <summary>
    /// Württemberg (23) has no attribute. The "DRV Baden-Württemberg" code sits on Baden (24).
    /// </summary>
    [Display(Description = "23 - DRV Baden-Württemberg (Württemberg)")]
    DRV_Baden_Württemberg_W = 23,

    [Display(Description = "24 - DRV Baden-Württemberg (Baden)")]
    [IsInLbrSchemaAttribute(BRNRADType.Item24, "DRV Baden-Württemberg")]
    DRV_Baden_Württemberg_B = 24,

    /// <summary>
    /// Berlin (25) holds the Berlin-Brandenburg schema entry for both Berlin and Brandenburg (4).
    /// </summary>
    [Display(Description = "25 - DRV Berlin-Brandenburg (Berlin)")]
    [IsInLbrSchemaAttribute(BRNRADType.Item25, "DRV Berlin-Brandenburg")]
    DRV_Berlin_Brandenburg_Be = 25,

    /// <summary>
    /// Schleswig-Holstein (26) has only Display data. Value 27 has no member.
    /// </summary>
    [Display(Description = "26 - DRV Nord (Schleswig-Holstein)")]
    DRV_Nord_SH = 26,

    [Display(Description = "28 - DRV Oldenburg-Bremen")]
    [IsInLbrSchemaAttribute(BRNRADType.Item28, "DRV Oldenburg-Bremen")]
    DRV_Oldenburg_Bremen = 28,

    /// <summary>
    /// Braunschweig (29) is the last regional member without a GroupName.
    /// </summary>
    [Display(Description = "29 - DRV Braunschweig-Hannover (Braunschweig)")]
    DRV_Braunschweig_Hannover_B = 29,

    /// <summary>
    /// From 38 onward, members carry a GroupName, so UI lists can group them by carrier. The lower
    /// regional numbers have no group.
    /// </summary>
    [Display(Description = "38 - DRV Knappschaft-Bahn-See (Wirtschaftsbereich Bahn)", GroupName = "DRV Knappschaft-Bahn-See")]
    DRV_Knappschaft_Bahn_See_B = 38,

    /// <summary>
    /// This member joins the group only by matching the GroupName string of 38 exactly.
    /// </summary>
    [Display(Description = "39 - DRV Knappschaft-Bahn-See (Wirtschaftsbereich Seefahrt)", GroupName = "DRV Knappschaft-Bahn-See")]
    DRV_Knappschaft_Bahn_See_S = 39,

    /// <summary>
    /// Value 40 has its own group and no schema code.
    /// </summary>
    [Display(Description = "40 - Zentrale Zulagenstelle für Altersvermögen (Zulagennummer nach § 90 I 2 EStG)", GroupName = "Zentrale Zulagenstelle für Altersvermögen")]
    ZZf_Altersvermögen = 40,

    /// <summary>
    /// Each regional Bund value is its regional counterpart plus 40. For example, 42 matches
    /// Mecklenburg-Vorpommern (2), 53 matches Rheinprovinz (13) and 69 matches Braunschweig (29).
    /// The gaps repeat as well: 45 to 47 are absent, like 5 to 7.
    /// </summary>
    [Display(Description = "42 - DRV Bund (Mecklenburg-Vorpommern)", GroupName = "DRV Bund")]
    DRV_Bund_Mecklenburg_Vorpommern = 42,

    [Display(Description = "43 - DRV Bund (Thüringen)", GroupName = "DRV Bund")]
    DRV_Bund_Thüringen = 43,

    [Display(Description = "44 - DRV Bund (Brandenburg)", GroupName = "DRV Bund")]
    DRV_Bund_Brandenburg = 44,

    [Display(Description = "48 - DRV Bund (Sachsen-Anhalt)", GroupName = "DRV Bund")]
    DRV_Bund_Sachsen_Anhalt = 48,

    [Display(Description = "49 - DRV Bund (Sachsen)", GroupName = "DRV Bund")]
    DRV_Bund_Sachsen = 49,

    [Display(Description = "50 - DRV Bund (Hannover)", GroupName = "DRV Bund")]
    DRV_Bund_Hannover = 50,

    [Display(Description = "51 - DRV Bund (Westfalen)", GroupName = "DRV Bund")]
    DRV_Bund_Westfalen = 51,

    [Display(Description = "52 - DRV Bund (Hessen)", GroupName = "DRV Bund")]
    DRV_Bund_Hessen = 52,

    [Display(Description = "53 - DRV Bund (Rheinprovinz)", GroupName = "DRV Bund")]
    DRV_Bund_Rheinprovinz = 53,

    /// <summary>
    /// This member mirrors DRV_Bayern_Süd (14) plus 40, and its Display text also reads Oberbayern.
    /// </summary>
    [Display(Description = "54 - DRV Bund (Oberbayern)", GroupName = "DRV Bund")]
    DRV_Bund_Bayern_Süd = 54,

    /// <summary>
    /// This member mirrors DRV_Bayern (15) plus 40, which is the Niederbayern-Oberpfalz entry.
    /// </summary>
    [Display(Description = "55 - DRV Bund (Niederbayern-Oberpfalz)", GroupName = "DRV Bund")]
    DRV_Bund_Bayern = 55,

    [Display(Description = "56 - DRV Bund (Rheinland-Pfalz)", GroupName = "DRV Bund")]
    DRV_Bund_Rheinland_Pfalz = 56,

    [Display(Description = "57 - DRV Bund (Saarland)", GroupName = "DRV Bund")]
    DRV_Bund_Saarland = 57,

    [Display(Description = "58 - DRV Bund (Ober- und Mittelfranken)", GroupName = "DRV Bund")]
    DRV_Bund_Ober_Mittelfranken = 58,

    [Display(Description = "59 - DRV Bund (Hamburg)", GroupName = "DRV Bund")]
    DRV_Bund_Hamburg = 59,

    [Display(Description = "60 - DRV Bund (Unterfranken)", GroupName = "DRV Bund")]
    DRV_Bund_Unterfranken = 60,

    [Display(Description = "61 - DRV Bund (Schwaben)", GroupName = "DRV Bund")]
    DRV_Bund_Schwaben = 61,

    /// <summary>
    /// Value 62 has no member, matching the absent 22.
    /// </summary>
    [Display(Description = "63 - DRV Bund (Württemberg)", GroupName = "DRV Bund")]
    DRV_Bund_Württemberg = 63,

    [Display(Description = "64 - DRV Bund (Baden)", GroupName = "DRV Bund")]
    DRV_Bund_Baden = 64,

    [Display(Description = "65 - DRV Bund (Berlin)", GroupName = "DRV Bund")]
    DRV_Bund_Berlin = 65,

    [Display(Description = "66 - DRV Bund (Schleswig-Holstein)", GroupName = "DRV Bund")]
    DRV_Bund_Schleswig_Holstein = 66,

    /// <summary>
    /// Value 67 has no member, matching the absent 27.
    /// </summary>
    [Display(Description = "68 - DRV Bund (Oldenburg-Bremen)", GroupName = "DRV Bund")]
    DRV_Bund_Oldenburg_Bremen = 68,

    [Display(Description = "69 - DRV Bund (Braunschweig)", GroupName = "DRV Bund")]
    DRV_Bund_Braunschweig = 69,

    /// <summary>
    /// DRV_Bund (70) is the only "DRV Bund" member with a schema code. The regional Bund numbers 42
    /// to 69 carry only Display data.
    /// </summary>
    [Display(Description = "70 - DRV Bund (nur für LBR)", GroupName = "DRV Bund")]
    [IsInLbrSchemaAttribute(BRNRADType.Item70, "DRV Bund")]
    DRV_Bund = 70,

    /// <summary>
    /// Values 78 and 79 are 38 and 39 plus 40. They form a separate group, "DRV
    /// Knappschaft-Bahn-See Bund", whose name differs from the "DRV Knappschaft-Bahn-See" group of
    /// 38, 39 and 80 to 89.
    /// </summary>
    [Display(Description = "78 - DRV Knappschaft-Bahn-See Bund (Wirtschaftsbereich Bahn)", GroupName = "DRV Knappschaft-Bahn-See Bund")]
    DRV_Bund_Knappschaft_Bahn = 78,

    [Display(Description = "79 - DRV Knappschaft-Bahn-See Bund (Wirtschaftsbereich Seefahrt)", GroupName = "DRV Knappschaft-Bahn-See Bund")]
    DRV_Bund_Knappschaft_See = 79,

    /// <summary>
    /// Of the Knappschaft-Bahn-See members, only 80 has a schema code. Members 38, 39, 78, 79, 81,
    /// 82 and 89 do not.
    /// </summary>
    [Display(Description = "80 - DRV Knappschaft-Bahn-See (Berlin, Bremen, Hamburg, Niedersachsen, Westfahlen und Schleswig-Holstein)", GroupName = "DRV Knappschaft-Bahn-See")]
    [IsInLbrSchemaAttribute(BRNRADType.Item80, "DRV Knappschaft-Bahn-See")]
    DRV_Knappschaft_Bahn_See_Nord = 80,

    /// <summary>
    /// Values 81, 82 and 89 share the group of 80 but have only Display data.
    /// </summary>
    [Display(Description = "81 - DRV Knappschaft-Bahn-See (Hessen und Reihnprovinz)", GroupName = "DRV Knappschaft-Bahn-See")]
    DRV_Knappschaft_Bahn_See_West = 81,

    [Display(Description = "82 - DRV Knappschaft-Bahn-See (Baden-Württemberg, Bayern, Reinland-Pfalz und Saarland)", GroupName = "DRV Knappschaft-Bahn-See")]
    DRV_Knappschaft_Bahn_See_Süd = 82,

    /// <summary>
    /// 89 is the highest value. Values 83 to 88 have no member.
    /// </summary>
    [Display(Description = "89 - DRV Knappschaft-Bahn-See (Brandenburg, Mecklenburg-Vorpommern, Sachsen-Anhalt, Sachsen und Thüringen)", GroupName = "DRV Knappschaft-Bahn-See")]
    DRV_Knappschaft_Bahn_See_Ost = 89,
  }
}
