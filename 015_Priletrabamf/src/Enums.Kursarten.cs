/*
 * Declares the enums for integration-course data: the course types in two numbered forms,
 * interruption reasons, regional offices, reason codes for late entry and cancellation, course
 * days per week and course form. Each member has a Display or a Description attribute, or both,
 * which give its readable text. On BamfKursarten, ZugelasseneKursabschnitte attributes list
 * section numbers per course type, and some members also carry ZugelasseneKursbeginn date bounds
 * with their own error message. The enums share no state. They are tied together only by their
 * numbers, and several of them hold fixed codes whose values must stay as they are.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Infrastructure.Attributes;

namespace Raldero.bamf.inge;

/// <summary>
/// Course types as they come back in a query. Keep the numbers in step with BamfKursarten, because
/// the two are matched by value.
/// </summary>
public enum BamfKursartenAuskunft
{
    /// <summary>
    /// Values run from 1 to 24 with no gaps, so default(BamfKursartenAuskunft) is 0 and matches no
    /// member; Display and Description carry the same text on every member.
    /// </summary>
    [Display(Name = "Allgemeiner Integrationskurs")]
    [Description("Allgemeiner Integrationskurs")]
    AllgemeinerIntegrationskurs = 1,

    [Display(Name = "Jugendintegrationskurs")]
    [Description("Jugendintegrationskurs")]
    Jugendintegrationskurs = 2,

    /// <summary>
    /// This combined type has no counterpart in BamfKursarten, where Elternintegrationskurs (6) and
    /// Frauenintegrationskurs (7) are separate entries with the same numbers as here.
    /// </summary>
    [Display(Name = "Eltern-bzw. Frauenintegrationskurs")]
    [Description("Eltern-bzw. Frauenintegrationskurs")]
    ElternFrauenintegrationskurs = 3,

    [Display(Name = "Integrationskurs mit Alphabetisierung")]
    [Description("Integrationskurs mit Alphabetisierung")]
    IntegrationskursMitAlphabetisierung = 4,

    /// <summary>
    /// Gehörlosenkurs (5) and its repeat WiederholerkursGehörlose (17) lie far apart, so the
    /// numbers give no arithmetic pairing between a course and its repeat.
    /// </summary>
    [Display(Name = "Gehörlosenkurs")]
    [Description("Gehörlosenkurs")]
    Gehörlosenkurs = 5,

    [Display(Name = "Elternintegrationskurs")]
    [Description("Elternintegrationskurs")]
    Elternintegrationskurs = 6,

    [Display(Name = "Frauenintegrationskurs")]
    [Description("Frauenintegrationskurs")]
    Frauenintegrationskurs = 7,

    [Display(Name = "Förderkurs")]
    [Description("Förderkurs")]
    Förderkurs = 8,

    [Display(Name = "Intensivkurs")]
    [Description("Intensivkurs")]
    Intensivkurs = 9,

    /// <summary>
    /// Repeat-course values are 10 to 12, 14 to 18, 20, 22 and 24, interleaved with the other
    /// course types rather than kept in one block.
    /// </summary>
    [Display(Name = "Wiederholerkurs allgemein")]
    [Description("Wiederholerkurs allgemein")]
    WiederholerkursAllgemein = 10,

    [Display(Name = "Wiederholerkurs Alpha")]
    [Description("Wiederholerkurs Alpha")]
    WiederholerkursAlpha = 11,

    [Display(Name = "Wiederholerkurs Jugendliche")]
    [Description("Wiederholerkurs Jugendliche")]
    WiederholerkursJugendliche = 12,

    [Display(Name = "Sonstiger spezieller Kurs")]
    [Description("Sonstiger spezieller Kurs")]
    SonstigerSpeziellerKurs = 13,

    [Display(Name = "Wiederholerkurs Frauen")]
    [Description("Wiederholerkurs Frauen")]
    WiederholerkursFrauen = 14,

    [Display(Name = "Wiederholerkurs Eltern")]
    [Description("Wiederholerkurs Eltern")]
    WiederholerkursEltern = 15,

    [Display(Name = "Wiederholerkurs Förderkurs")]
    [Description("Wiederholerkurs Förderkurs")]
    WiederholerkursFörderkurs = 16,

    [Display(Name = "Wiederholerkurs Gehörlose")]
    [Description("Wiederholerkurs Gehörlose")]
    WiederholerkursGehörlose = 17,

    [Display(Name = "Wiederholerkurs sonstiger spezieller Kurs")]
    [Description("Wiederholerkurs sonstiger spezieller Kurs")]
    WiederholerkursSonstigerSpeziellerKurs = 18,

    [Display(Name = "Zweitschriftlernerkurs")]
    [Description("Zweitschriftlernerkurs")]
    Zweitschriftlernerkurs = 19,

    [Display(Name = "Wiederholerkurs Zweitschriftlerner")]
    [Description("Wiederholerkurs Zweitschriftlerner")]
    WiederholerkursZweitschriftlerner = 20,

    [Display(Name = "Blindenkurs")]
    [Description("Blindenkurs")]
    Blindenkurs = 21,

    [Display(Name = "Wiederholerkurs Blinde")]
    [Description("Wiederholerkurs Blinde")]
    WiederholerkursBlinde = 22,

    [Display(Name = "Geringliteralisiertenkurs")]
    [Description("Geringliteralisiertenkurs")]
    Geringliteralisiertenkurs = 23,

    /// <summary>
    /// The last value here is 24, while BamfKursarten goes on to 43, so casting any of its values
    /// from 25 upward to this enum gives an undefined value.
    /// </summary>
    [Display(Name = "Wiederholerkurs Geringliteralisiert")]
    [Description("Wiederholerkurs Geringliteralisiert")]
    WiederholerkursGeringliteralisiert = 24,
}

/// <summary>
/// Course types that can be registered. Values match BamfKursartenAuskunft, but 3 is missing here,
/// so converting between the two enums by number can yield an undefined value.
/// </summary>
public enum BamfKursarten
{
    /// <summary>
    /// Every member of BamfKursarten has a Display name but no Description, so code that reads
    /// Description finds nothing here. This member lists sections 1 to 6 and 18 and leaves out the
    /// 9, 10 and 11 that the other non-repeat lists contain.
    /// </summary>
    [Display(Name = "Allgemeiner Integrationskurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 18)]
    AllgemeinerIntegrationskurs = 1,

    /// <summary>
    /// The first two dates bound the start of the first course section and the last two are a
    /// second pair of limits. Here the course may start no later than 30.04.2025, so a start on
    /// 01.05.2025 is rejected with the message given.
    /// </summary>
    [Display(Name = "Jugendintegrationskurs")]
    [ZugelasseneKursbeginn(null, "30.04.2025", null, "31.01.2025", ErrorMessage = "Ein Jugendintegrationskurs mit Beginn des ersten Kurssabschnitts ab dem 01.05.2025 ist unzulässig.")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    Jugendintegrationskurs = 2,

    /// <summary>
    /// Carries the common section list 1 to 6, 9, 10, 11 and 18 but no start-date attribute, so
    /// unlike Jugendintegrationskurs it has no 30.04.2025 cutoff.
    /// </summary>
    [Display(Name = "Integrationskurs mit Alphabetisierung")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    IntegrationskursMitAlphabetisierung = 4,

    /// <summary>
    /// Same section list as the previous member and no date limit.
    /// </summary>
    [Display(Name = "Gehörlosenkurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    Gehörlosenkurs = 5,

    /// <summary>
    /// Same start-date arguments as Jugendintegrationskurs; only the course name in the message
    /// differs. A change to the cutoff therefore has to be made on each member that carries it.
    /// </summary>
    [Display(Name = "Elternintegrationskurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    [ZugelasseneKursbeginn(null, "30.04.2025", null, "31.01.2025", ErrorMessage = "Ein Elternintegrationskurs mit Beginn des ersten Kurssabschnitts ab dem 01.05.2025 ist unzulässig.")]
    Elternintegrationskurs = 6,

    /// <summary>
    /// Carries the same 30.04.2025 cutoff and section list as Elternintegrationskurs.
    /// </summary>
    [Display(Name = "Frauenintegrationskurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    [ZugelasseneKursbeginn(null, "30.04.2025", null, "31.01.2025", ErrorMessage = "Ein Frauenintegrationskurs mit Beginn des ersten Kurssabschnitts ab dem 01.05.2025 ist unzulässig.")]
    Frauenintegrationskurs = 7,

    /// <summary>
    /// Same cutoff again; with the previous members, this gives four non-repeat course types that
    /// share it.
    /// </summary>
    [Display(Name = "Förderkurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    [ZugelasseneKursbeginn(null, "30.04.2025", null, "31.01.2025", ErrorMessage = "Ein Förderkurs mit Beginn des ersten Kurssabschnitts ab dem 01.05.2025 ist unzulässig.")]
    Förderkurs = 8,

    /// <summary>
    /// An Intensivkurs started up to 30.04.2024 may use section 8 as its last section, and one
    /// started from 01.05.2024 uses 18 in its place; sections 12 to 15 stay allowed for both.
    /// </summary>
    [Display(Name = "Intensivkurs")]
    [ZugelasseneKursabschnitte(null, "30.04.2024", 12, 13, 14, 15, 8)]
    [ZugelasseneKursabschnitte("01.05.2024", null, 12, 13, 14, 15, 18)]
    Intensivkurs = 9,

    /// <summary>
    /// Repeat courses allow section 16 only; the value is listed three times, so the attribute may
    /// read its arguments by position.
    /// </summary>
    [Display(Name = "Wiederholerkurs allgemein")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    WiederholerkursAllgemein = 10,

    /// <summary>
    /// Section 16 only and no date limit, like WiederholerkursAllgemein.
    /// </summary>
    [Display(Name = "Wiederholerkurs Alpha")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    WiederholerkursAlpha = 11,

    /// <summary>
    /// This repeat course keeps the 30.04.2025 cutoff of Jugendintegrationskurs, while its section
    /// list stays at 16 alone.
    /// </summary>
    [Display(Name = "Wiederholerkurs Jugendliche")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    [ZugelasseneKursbeginn(null, "30.04.2025", null, "31.01.2025", ErrorMessage = "Ein Wiederholerkurs für den Jugendintegrationskurs mit Beginn des ersten Kurssabschnitts ab dem 01.05.2025 ist unzulässig.")]
    WiederholerkursJugendliche = 12,

    /// <summary>
    /// Common non-repeat section list without any start-date limit.
    /// </summary>
    [Display(Name = "Sonstiger spezieller Kurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    SonstigerSpeziellerKurs = 13,

    /// <summary>
    /// This repeat course carries the cutoff that Frauenintegrationskurs also has.
    /// </summary>
    [Display(Name = "Wiederholerkurs Frauen")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    [ZugelasseneKursbeginn(null, "30.04.2025", null, "31.01.2025", ErrorMessage = "Ein Wiederholerkurs für den Frauenintegrationskurs mit Beginn des ersten Kurssabschnitts ab dem 01.05.2025 ist unzulässig.")]
    WiederholerkursFrauen = 14,

    /// <summary>
    /// This repeat course carries the cutoff of Elternintegrationskurs, with section 16 only.
    /// </summary>
    [Display(Name = "Wiederholerkurs Eltern")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    [ZugelasseneKursbeginn(null, "30.04.2025", null, "31.01.2025", ErrorMessage = "Ein Wiederholerkurs für den Elternintegrationskurs mit Begin des ersten Kurssabschnittsn ab dem 01.05.2025 ist unzulässig.")]
    WiederholerkursEltern = 15,

    /// <summary>
    /// Here the start-date attribute comes before the section attribute; the arguments match those
    /// on the other repeat courses with the cutoff.
    /// </summary>
    [Display(Name = "Wiederholerkurs Förderkurs")]
    [ZugelasseneKursbeginn(null, "30.04.2025", null, "31.01.2025", ErrorMessage = "Ein Wiederholerkurs für den Förderkurs mit Beginn des ersten Kurssabschnitts ab dem 01.05.2025 ist unzulässig.")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    WiederholerkursFörderkurs = 16,

    /// <summary>
    /// Section 16 only; no start-date limit, although Gehörlosenkurs has none either.
    /// </summary>
    [Display(Name = "Wiederholerkurs Gehörlose")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    WiederholerkursGehörlose = 17,

    /// <summary>
    /// Section 16 only and no date limit, matching SonstigerSpeziellerKurs, which also has none.
    /// </summary>
    [Display(Name = "Wiederholerkurs sonstiger spezieller Kurs")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    WiederholerkursSonstigerSpeziellerKurs = 18,

    /// <summary>
    /// Common section list, no date limit.
    /// </summary>
    [Display(Name = "Zweitschriftlernerkurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    Zweitschriftlernerkurs = 19,

    /// <summary>
    /// The repeat of Zweitschriftlernerkurs: section 16 only, no date limit.
    /// </summary>
    [Display(Name = "Wiederholerkurs Zweitschriftlerner")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    WiederholerkursZweitschriftlerner = 20,

    /// <summary>
    /// Common section list, no date limit.
    /// </summary>
    [Display(Name = "Blindenkurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    Blindenkurs = 21,

    /// <summary>
    /// The repeat of Blindenkurs: section 16 only, no date limit.
    /// </summary>
    [Display(Name = "Wiederholerkurs Blinde")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    WiederholerkursBlinde = 22,

    /// <summary>
    /// Opposite of the cutoff on the Jugendintegrationskurs: the date pair is a lower bound, so
    /// only courses starting on or after 15.05.2025 pass.
    /// </summary>
    [Display(Name = "Geringliteralisiertenkurs")]
    [ZugelasseneKursbeginn("15.05.2025", null, "15.02.2025", null, ErrorMessage = "Ein Geringliteralisiertenkurs mit Beginn vor dem 15.05.2025 ist unzulässig.")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    Geringliteralisiertenkurs = 23,

    /// <summary>
    /// This repeat course shares the lower bound of Geringliteralisiertenkurs with the same four
    /// arguments, so a first section starting on 14.05.2025 receives this message.
    /// </summary>
    [Display(Name = "Wiederholerkurs Geringliteralisiert")]
    [ZugelasseneKursbeginn("15.05.2025", null, "15.02.2025", null, ErrorMessage = "Ein Wiederholerkurs für den Geringliteralisiertenkurs mit Beginn vor dem 15.05.2025 ist unzulässig.")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    WiederholerkursGeringliteralisiert = 24,

    /// <summary>
    /// Values 25 to 43 have no member in BamfKursartenAuskunft, so a query result of that enum can
    /// never hold these course types by number.
    /// </summary>
    [Display(Name = "Sprachkurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    Sprachkurs = 25,

    [Display(Name = "Kompaktkurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    Kompaktkurs = 26,

    /// <summary>
    /// The only member limited to section 18, which is listed three times in the same way as 16 on
    /// the repeat courses.
    /// </summary>
    [Display(Name = "Gesellschaftsorientierungskurs")]
    [ZugelasseneKursabschnitte(18, 18, 18)]
    Gesellschaftsorientierungskurs = 27,

    [Display(Name = "Kinderbetreuungskurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    Kinderbetreuungskurs = 28,

    /// <summary>
    /// From here to value 43, each member name is its own display name; every one of them carries
    /// the common section list and no date limit.
    /// </summary>
    [Display(Name = "PR0dl")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    PR0dl = 29,

    [Display(Name = "PR1dl_0_9")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    PR1dl_0_9 = 30,

    [Display(Name = "PR2sl_5_14")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    PR2sl_5_14 = 31,

    [Display(Name = "PR2sl_14_482")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    PR2sl_14_482 = 32,

    [Display(Name = "PR4dl_H_30_272")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    PR4dl_H_30_272 = 33,

    [Display(Name = "PR7lg30")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    PR7lg30 = 34,

    [Display(Name = "PR7ka30")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    PR7ka30 = 35,

    [Display(Name = "PR7lg60")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    PR7lg60 = 36,

    [Display(Name = "PT7_50")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    PT7_50 = 37,

    [Display(Name = "PR7ka60")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    PR7ka60 = 38,

    [Display(Name = "PT7_KOMPAKT")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    PT7_KOMPAKT = 39,

    [Display(Name = "PR7lg100")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    PR7lg100 = 40,

    [Display(Name = "PR7ka100")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    PR7ka100 = 41,

    [Display(Name = "PR7denQu")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    PR7denQu = 42,

    /// <summary>
    /// Every member has an explicit value, so a new course type needs a number not yet used; 3 is
    /// the only free number below 43.
    /// </summary>
    [Display(Name = "PR7MME")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    PR7MME = 43,
}

/// <summary>
/// Starts at 1 and counts up, so adding a member between existing ones shifts every value after it.
/// </summary>
public enum BamfKursunterbrechungsgründe
{
    /// <summary>
    /// Ferien is set to 1 and the rest follow implicitly: Feiertage is 2, ErkrankungKursleiter 3
    /// and Sonstige 4. No member has 0, the default value.
    /// </summary>
    [Display(Name = "Ferien")]
    [Description("Ferien")]
    Ferien = 1,

    [Display(Name = "Nicht gesetzliche Feiertage/Brückentage")]
    [Description("Nicht gesetzliche Feiertage/Brückentage")]
    Feiertage,

    [Display(Name = "Erkrankung Kursleiter")]
    [Description("Erkrankung Kursleiter")]
    ErkrankungKursleiter,

    /// <summary>
    /// Sonstige is 4 only because of its position; moving it above another member changes the
    /// number it is stored or sent as.
    /// </summary>
    [Display(Name = "Sonstiger Grund")]
    [Description("Sonstiger Grund")]
    Sonstige,
}

/// <summary>
/// The member names are short codes and do not always match their display names, for example LUB is
/// Neumünster and REU is Sigmaringen. Keep the numbers as they are, because they may be stored or
/// sent.
/// </summary>
public enum BamfRegionalstellen
{
    /// <summary>
    /// Values 0 to 28 are explicit and contiguous. BER is 0, so an unset field of this type reads
    /// as Berlin, not as UBK.
    /// </summary>
    [Display(Name = "Berlin"), Description("Berlin")]
    BER = 0,

    [Display(Name = "Bielefeld"), Description("Bielefeld")]
    BIE = 1,

    [Display(Name = "Braunschweig"), Description("Braunschweig")]
    BRA = 2,

    [Display(Name = "Bochum"), Description("Bochum")]
    BOC = 3,

    [Display(Name = "Bremen"), Description("Bremen")]
    BRE = 4,

    [Display(Name = "Bramsche"), Description("Bramsche")]
    BRS = 5,

    [Display(Name = "Chemnitz"), Description("Chemnitz")]
    CHE = 6,

    [Display(Name = "Dortmund"), Description("Dortmund")]
    DOR = 7,

    [Display(Name = "Düsseldorf"), Description("Düsseldorf")]
    DUS = 8,

    [Display(Name = "Eisenhüttenstadt"), Description("Eisenhüttenstadt")]
    EIS = 9,

    [Display(Name = "Frankfurt/Main"), Description("Frankfurt/Main")]
    FRA = 10,

    [Display(Name = "Gießen"), Description("Gießen")]
    GIE = 11,

    [Display(Name = "Halberstadt"), Description("Halberstadt")]
    HAL = 12,

    [Display(Name = "Hamburg"), Description("Hamburg")]
    HAM = 13,

    [Display(Name = "Nostorf-Horst"), Description("Nostorf-Horst")]
    HOR = 14,

    [Display(Name = "Jena/Hermsdorf"), Description("Jena/Hermsdorf")]
    JEN = 15,

    [Display(Name = "Karlsruhe"), Description("Karlsruhe")]
    KAR = 16,

    [Display(Name = "Köln"), Description("Köln")]
    KOL = 17,

    [Display(Name = "Neumünster"), Description("Neumünster")]
    LUB = 18,

    [Display(Name = "München"), Description("München")]
    MUC = 19,

    [Display(Name = "Nürnberg"), Description("Nürnberg")]
    NUR = 20,

    [Display(Name = "Oldenburg"), Description("Oldenburg")]
    OLD = 21,

    [Display(Name = "Sigmaringen"), Description("Sigmaringen")]
    REU = 22,

    [Display(Name = "Speyer"), Description("Speyer")]
    SPE = 23,

    [Display(Name = "Stuttgart"), Description("Stuttgart")]
    STG = 24,

    [Display(Name = "Trier"), Description("Trier")]
    TRI = 25,

    /// <summary>
    /// Unbekannt has the value 26 among the named offices rather than 0, so code looking for an
    /// unknown office has to compare with UBK itself.
    /// </summary>
    [Display(Name = "Unbekannt"), Description("Unbekannt")]
    UBK = 26,

    [Display(Name = "Würzburg"), Description("Würzburg")]
    WUR = 27,

    [Display(Name = "Zirndorf"), Description("Zirndorf")]
    ZIR = 28,
}

/// <summary>
/// Reason codes for entering a course plan late; the values are fixed codes.
/// </summary>
public enum BamfKursplanNachträglicheErfassungGründe
{
    /// <summary>
    /// These members have only Description, no Display. Their values 1340 to 1342 are consecutive
    /// fixed codes, and 0 matches none of them.
    /// </summary>
    [Description("Versehentliche Nichtmeldung")]
    Versehentlich = 1340,

    [Description("Sonstige organisatorische Gründe")]
    Sonstige = 1341,

    [Description("Technischer Ausfall")]
    Technisch = 1342,
}

/// <summary>
/// The member name says something other than its description, which is that the course does not
/// take place; the value 1352 is the one that is sent.
/// </summary>
public enum BamfKursplanStornoGründe
{
    /// <summary>
    /// The single member has the fixed code 1352 and both a Description and a Display with the same
    /// text. default(BamfKursplanStornoGründe) is 0, which matches no member.
    /// </summary>
    [Description("Kurs wird nicht durchgeführt")]
    [Display(Name="Kurs wird nicht durchgeführt")]
    Versehentlich = 1352,
}

/// <summary>
/// Course days per week reported with a section's billing (anzahlKurstageProWoche).
/// </summary>
public enum BamfKurstageProWoche
{
    /// <summary>
    /// Only the Display names state the number of course days; the values rise from 1 to 3 as that
    /// number grows.
    /// </summary>
    [Display(Name = "bis zu drei Kurstage pro Woche")]
    LinksDreiStundenUnterrichtsZeitUprechtstDreiStundenBerufsbezogeneDeutschsprachfoerderung = 1,

    [Display(Name = "vier Kurstage pro Woche")]
    LinksDreiStundenUnterrichtsZeitUprechtsVierOderFuenfUnterrichtseinheitenBerufsbezogeneDeutschsprachfoerderung = 2,

    [Display(Name = "fünf und mehr Kurstage pro Woche")]
    LinksFuenfStundenUnterrichtsZeitUprechtstDreiStundenBerufsbezogeneDeutschsprachfoerderung = 3,
}

/// <summary>
/// Course form sent in a plan (angabeKursform); a course without one counts as Präsenz.
/// </summary>
public enum BamfKursausprägungen
{
    /// <summary>
    /// The only member is 1, so an unset value of this type is 0 and matches no member.
    /// </summary>
    [Display(Name = "Präsenzkurs")]
    Präsenz = 1,
}
