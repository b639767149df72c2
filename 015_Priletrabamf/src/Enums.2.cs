using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Infrastructure.Attributes;

namespace Priletra.bamf;

/// <summary>
/// Course types as they come back in a query. Keep the numbers in step with BamfKursarten, because
/// the two are matched by value.
/// </summary>
public enum BamfKursartenAuskunft
{
    [Display(Name = "Allgemeiner Integrationskurs")]
    [Description("Allgemeiner Integrationskurs")]
    AllgemeinerIntegrationskurs = 1,

    [Display(Name = "Jugendintegrationskurs")]
    [Description("Jugendintegrationskurs")]
    Jugendintegrationskurs = 2,

    [Display(Name = "Eltern-bzw. Frauenintegrationskurs")]
    [Description("Eltern-bzw. Frauenintegrationskurs")]
    ElternFrauenintegrationskurs = 3,

    [Display(Name = "Integrationskurs mit Alphabetisierung")]
    [Description("Integrationskurs mit Alphabetisierung")]
    IntegrationskursMitAlphabetisierung = 4,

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

    [Display(Name = "Integrationskurs mit Alphabetisierung")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    IntegrationskursMitAlphabetisierung = 4,

    [Display(Name = "Gehörlosenkurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    Gehörlosenkurs = 5,

    [Display(Name = "Elternintegrationskurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    [ZugelasseneKursbeginn(null, "30.04.2025", null, "31.01.2025", ErrorMessage = "Ein Elternintegrationskurs mit Beginn des ersten Kurssabschnitts ab dem 01.05.2025 ist unzulässig.")]
    Elternintegrationskurs = 6,

    [Display(Name = "Frauenintegrationskurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    [ZugelasseneKursbeginn(null, "30.04.2025", null, "31.01.2025", ErrorMessage = "Ein Frauenintegrationskurs mit Beginn des ersten Kurssabschnitts ab dem 01.05.2025 ist unzulässig.")]
    Frauenintegrationskurs = 7,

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

    [Display(Name = "Wiederholerkurs Alpha")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    WiederholerkursAlpha = 11,

    [Display(Name = "Wiederholerkurs Jugendliche")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    [ZugelasseneKursbeginn(null, "30.04.2025", null, "31.01.2025", ErrorMessage = "Ein Wiederholerkurs für den Jugendintegrationskurs mit Beginn des ersten Kurssabschnitts ab dem 01.05.2025 ist unzulässig.")]
    WiederholerkursJugendliche = 12,

    [Display(Name = "Sonstiger spezieller Kurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    SonstigerSpeziellerKurs = 13,

    [Display(Name = "Wiederholerkurs Frauen")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    [ZugelasseneKursbeginn(null, "30.04.2025", null, "31.01.2025", ErrorMessage = "Ein Wiederholerkurs für den Frauenintegrationskurs mit Beginn des ersten Kurssabschnitts ab dem 01.05.2025 ist unzulässig.")]
    WiederholerkursFrauen = 14,

    [Display(Name = "Wiederholerkurs Eltern")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    [ZugelasseneKursbeginn(null, "30.04.2025", null, "31.01.2025", ErrorMessage = "Ein Wiederholerkurs für den Elternintegrationskurs mit Begin des ersten Kurssabschnittsn ab dem 01.05.2025 ist unzulässig.")]
    WiederholerkursEltern = 15,

    [Display(Name = "Wiederholerkurs Förderkurs")]
    [ZugelasseneKursbeginn(null, "30.04.2025", null, "31.01.2025", ErrorMessage = "Ein Wiederholerkurs für den Förderkurs mit Beginn des ersten Kurssabschnitts ab dem 01.05.2025 ist unzulässig.")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    WiederholerkursFörderkurs = 16,

    [Display(Name = "Wiederholerkurs Gehörlose")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    WiederholerkursGehörlose = 17,

    [Display(Name = "Wiederholerkurs sonstiger spezieller Kurs")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    WiederholerkursSonstigerSpeziellerKurs = 18,

    [Display(Name = "Zweitschriftlernerkurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    Zweitschriftlernerkurs = 19,

    [Display(Name = "Wiederholerkurs Zweitschriftlerner")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    WiederholerkursZweitschriftlerner = 20,

    [Display(Name = "Blindenkurs")]
    [ZugelasseneKursabschnitte(1, 2, 3, 4, 5, 6, 9, 10, 11, 18)]
    Blindenkurs = 21,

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

    [Display(Name = "Wiederholerkurs Geringliteralisiert")]
    [ZugelasseneKursbeginn("15.05.2025", null, "15.02.2025", null, ErrorMessage = "Ein Wiederholerkurs für den Geringliteralisiertenkurs mit Beginn vor dem 15.05.2025 ist unzulässig.")]
    [ZugelasseneKursabschnitte(16, 16, 16)]
    WiederholerkursGeringliteralisiert = 24,
}

/// <summary>
/// Values are codes from the migration office, not a ranking, so do not compare them as levels; the
/// gap between 115 and 140 is part of the code list.
/// </summary>
public enum BamfSprachtestergebnisse
{
    [Display(Name = "unter A2")]
    [Description("unter A2")]
    unterA2 = 113,

    [Display(Name = "A2")]
    [Description("A2")]
    A2 = 114,

    [Display(Name = "B1")]
    [Description("B1")]
    B1 = 115,


    [Display(Name = "unter B1")]
    [Description("unter B1")]
    unterB1 = 140,
}

/// <summary>
/// Fixed code values from the migration office; do not renumber them.
/// </summary>
public enum BamfSprachtestarten
{
    [Display(Name = "A2-Test")]
    [Description("A2-Test")]
    A2Test = 126,

    [Display(Name = "B1-Test")]
    [Description("B1-Test")]
    B1Test = 127,

    [Display(Name = "DTZ")]
    [Description("DTZ")]
    DTZ = 128,
}

/// <summary>
/// Starts at 1 and counts up, so adding a member between existing ones shifts every value after it.
/// </summary>
public enum BamfKursunterbrechungsgründe
{
    [Display(Name = "Ferien")]
    [Description("Ferien")]
    Ferien = 1,

    [Display(Name = "Nicht gesetzliche Feiertage/Brückentage")]
    [Description("Nicht gesetzliche Feiertage/Brückentage")]
    Feiertage,

    [Display(Name = "Erkrankung Kursleiter")]
    [Description("Erkrankung Kursleiter")]
    ErkrankungKursleiter,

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

    [Display(Name = "Unbekannt"), Description("Unbekannt")]
    UBK = 26,

    [Display(Name = "Würzburg"), Description("Würzburg")]
    WUR = 27,

    [Display(Name = "Zirndorf"), Description("Zirndorf")]
    ZIR = 28,
}

/// <summary>
/// Values are not in the order of the codes: Code1b is 10 while Code1b1 is 2. Look members up by
/// name or ShortName, never by position.
/// </summary>
public enum BamfTeilnahmeberechtigungen
{
    [Description("Neuzuwanderer (Berechtigung durch ABH)")]
    [Display2(Name="Neuzuwanderer (Berechtigung durch ABH)", ShortName = "1a")]
    Code1a = 1,

    [Description("Neuzuwanderer (Verpflichtung ABH)")]
    [Display2(Name = "Neuzuwanderer (Verpflichtung ABH)", ShortName = "1b")]
    Code1b = 10,

    [Description("Neuzuwanderer (Verpflichtung durch ABH wegen fehlender einfacher Sprachkenntnisse)")]
    [Display2(Name = "Neuzuwanderer (Verpflichtung durch ABH wegen fehlender einfacher Sprachkenntnisse)", ShortName = "1b1")]
    Code1b1 = 2,

    [Description("Neuzuwanderer (Verpflichtung durch ABH wegen fehlender ausreichender Sprachkenntnisse)")]
    [Display2(Name = "Neuzuwanderer (Verpflichtung durch ABH wegen fehlender ausreichender Sprachkenntnisse)", ShortName = "1b2")]
    Code1b2 = 3,

    [Description("Altzuwanderer (Verpflichtung durch ABH weil in besonderer Weise integrationsbedürftig)")]
    [Display2(Name = "Altzuwanderer (Verpflichtung durch ABH weil in besonderer Weise integrationsbedürftig)", ShortName = "2")]
    Code2 = 4,

    [Description("Altzuwanderer/EU-Bürger/Deutsche/Asylbewerber (Zulassung durch BAMF)")]
    [Display2(Name = "Altzuwanderer/EU-Bürger/Deutsche/Asylbewerber (Zulassung durch BAMF)", ShortName = "3")]
    Code3 = 5,

    [Description("Spätaussiedler (Berechtigung durch BVA)")]
    [Display2(Name = "Spätaussiedler (Berechtigung durch BVA)", ShortName = "4")]
    Code4 = 6,

    [Description("Leistungsbezieher nach SGB II (Verpflichtung durch TGS)")]
    [Display2(Name = "Leistungsbezieher nach SGB II (Verpflichtung durch TGS)", ShortName = "5")]
    Code5 = 7,

    [Description("Kurswiederholer (Zulassung durch BAMF)")]
    [Display2(Name = "Kurswiederholer (Zulassung durch BAMF)", ShortName = "6")]
    Code6 = 8,

    [Description("Leistungsempfänger nach AsylbLG (Verpflichtung durch TLA)")]
    [Display2(Name = "Leistungsempfänger nach AsylbLG (Verpflichtung durch TLA)", ShortName = "7")]
    [ValidityPeriodAttribute(StartDateAb:"01.01.2017", ErrorMessage = "Diese Berechtigung ist erst ab dem 01.01.2017 gültig")]
    Code7 = 9,

    /// <summary>
    /// Shares ShortName "5" with Code5, so the short code alone cannot tell the two apart.
    /// </summary>
    [Description("Leistungsbezieher nach SGB II (Zulassung durch TGS)")]
    [Display2(Name = "Leistungsbezieher nach SGB II (Zulassung durch TGS)", ShortName = "5")]
    Code8 = 11
}

/// <summary>
/// Numbering starts at 175, so the other members are 176 to 178.
/// </summary>
public enum BamfZeitlicheEinschränkungen
{
    [Display(Name = "ganztägig keine Teilnahme möglich", ShortName = "ganztägig")]
    ganztägig = 175,

    [Display(Name = "vormittags keine Teilnahme möglich", ShortName = "vormittags")]
    vormittags,

    [Display(Name = "nachmittags keine Teilnahme möglich", ShortName = "nachmittags")]
    nachmittags,

    [Display(Name = "abends keine Teilnahme möglich", ShortName = "abends")]
    abends,
}

/// <summary>
/// Monday is 1 and Sunday is 7, unlike DayOfWeek, where Sunday is 0; convert explicitly and never
/// cast between the two.
/// </summary>
public enum BamfWochentage
{
    [Display(Name = "Montag", ShortName = "Mo")]
    Montag = 1,
    [Display(Name = "Dienstag", ShortName = "Di")]
    Dienstag,
    [Display(Name = "Mittwoch", ShortName = "Mi")]
    Mittwoch,
    [Display(Name = "Donnerstag", ShortName = "Do")]
    Donnerstag,
    [Display(Name = "Freitag", ShortName = "Fr")]
    Freitag,
    [Display(Name = "Samstag", ShortName = "Sa")]
    Samstag,
    [Display(Name = "Sonntag", ShortName = "So")]
    Sonntag,
}

/// <summary>
/// Reason codes for entering a course plan late; the values are fixed codes.
/// </summary>
public enum BamfKursplanNachträglicheErfassungGründe
{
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
    [Description("Kurs wird nicht durchgeführt")]
    [Display(Name="Kurs wird nicht durchgeführt")]
    Versehentlich = 1352,
}

/// <summary>
/// Values are not in display order; C2 is 8. JobBsk is valid only from 01.03.2024 and Einzelhandel
/// only up to 29.02.2024, so the two never apply on the same date.
/// </summary>
public enum DeuFövKursarten
{
    [Display2(Name = "Berufssprachkurs Ziel A2")]
    BerufssprachkursZielA2 = 0,

    [Display2(Name = "Berufssprachkurs Ziel B1")]
    BerufssprachkursZielB1 = 1,

    [Display2(Name = "Berufssprachkurs Ziel B2")]
    BerufssprachkursZielB2 = 2,

    [Display2(Name = "Berufssprachkurs Ziel C1")]
    BerufssprachkursZielC1 = 3,

    [Display2(Name = "Berufssprachkurs Ziel C2")]
    BerufssprachkursZielC2 = 8,

    [Display2(Name = "Akademische Heilberufe (Anerkennungsverfahren)")]
    AkademischeHeilberufe = 4,

    [Display2(Name = "Gesundheitsfachberufe (Anerkennungsverfahren)")]
    Gesundheitsfachberufe = 5,

    [Display2(Name = "Job-BSK (fachspezifischer Unterricht)")]
    [ValidityPeriod(StartDateAb: "01.03.2024")]
    JobBsk = 9,

    [Display2(Name = "Gewerbe / Technik (fachspezifischer Unterricht)")]
    GewerbeTechnik = 7,

    [Display2(Name = "Einzelhandel (fachspezifischer Unterricht)")]
    [ValidityPeriod(EndDateBis: "29.02.2024")]
    Einzelhandel = 6,
}

public enum DeuFövKursausprägungen
{
    [Display2(Name = "Berufssprachkurs Ziel B2 mit Brückenelement")]
    BerufssprachkursZielB2Brückenelement = 0,

    [Display2(Name = "Beschäftigten- oder Auszubildenden-Berufssprachkurs")]
    BeschäftigtenAuszubildendenBerufssprachkurs = 1,

    [Display2(Name = "Kombi-Maßnahme (z.B. BSK+ Berufsvorbereitende Maßnahme)")]
    KombiMaßnahme = 2,

    [Display2(Name = "Eltern Kind Kurs")]
    ElternKindKurs = 3,

    [Display2(Name = "Kurs für Menschen mit Behinderung")]
    KursMenschenMitBehinderung = 4,
}

public enum DeuFövKursformen
{
    [Display2(Name = "Präsenzunterricht", ShortName = "Präsenz")]
    Präsenzunterricht = 0,

    /// <summary>
    /// EnumExclude keeps this member out of the generated choice lists, but existing value 1 still
    /// deserializes.
    /// </summary>
    [Display2(Name = "Präsenzunterricht und virtuelles Klassenzimmer", ShortName = "Präsenz und Virtuell")]
    [EnumExclude]
    PräsenzunterrichtUndVirtuellesKlassenzimmer = 1,

    [Display2(Name = "Virtuelles Klassenzimmer", ShortName = "Virtuell")]
    VirtuellesKlassenzimmer = 2,
}
