/*
 * Documentation entry types configurable by an administrator. The first eight members, 0 to 7,
 * each carry an EnumIcon key, a Display2 short and long name and a Description equal to the long
 * name. The members from All on continue the numbering up to 47 without gaps and carry no
 * attributes. Many of these later names resemble earlier ones but hold their own values, so code
 * that compares entry types must match the exact member.
 */
using Raldero.Types.Attributes;
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Administratorkonfigurierbare Dokumentationseintragstypen
    /// </summary>
    public enum Eintragstypen
    {
        /// <summary>
        /// Verlaufs- und Erfolgskontrolle
        /// </summary>
        [EnumIcon("DokuVeIcon")]
        [Display2(ShortName = "V/E-Kontrolle", Name = "Verlaufs- und Erfolgskontrolle")]
        [Description("Verlaufs- und Erfolgskontrolle")]
        VerlaufsErfolgskontrolle = 0,

        /// <summary>
        /// Notizen
        /// </summary>
        [EnumIcon("DokuAnIcon")]
        [Display2(ShortName = "Notizen", Name = "Allgemeine Notizen")]
        [Description("Allgemeine Notizen")]
        Notizen = 1,

        /// <summary>
        /// Gesprächsnotizen
        /// </summary>
        [EnumIcon("DokuGeIcon")]
        [Display2(ShortName = "Gespräche", Name = "Gesprächsdokumentation")]
        [Description("Gesprächsdokumentation")]
        Gesprächsnotizen = 2,

        /// <summary>
        /// Ausbildungsdokumentation
        /// </summary>
        [EnumIcon("DokuAuIcon")]
        [Display2(ShortName = "Ausbildung", Name = "Ausbildungsdokumentation")]
        [Description("Ausbildungsdokumentation")]
        Ausbildungsdokumentation = 3,

        /// <summary>
        /// Sozialpädagogische Betreuung
        /// </summary>
        [EnumIcon("DokuSbIcon")]
        [Display2(ShortName = "Soz.päd.-Betreuung", Name = "Sozialpädagogische Betreuung")]
        [Description("Sozialpädagogische Betreuung")]
        Sozpädbetreuung = 4,

        /// <summary>
        /// Psychologische Betreuung
        /// </summary>
        [EnumIcon("DokuPsIcon")]
        [Display2(ShortName = "Ps. Betreuung", Name = "Psychologische Betreuung")]
        [Description("Psychologische Betreuung")]
        PsychologischeBetreuung = 5,

        /// <summary>
        /// Therapeutische Betreuung
        /// </summary>
        [EnumIcon("DokuThIcon")]
        [Display2(ShortName = "Th. Betreuung", Name = "Therapeutische Betreuung")]
        [Description("Therapeutische Betreuung")]
        TherapeutischeBetreuung = 6,

        /// <summary>
        /// Doku-Logbuch
        /// </summary>
        [EnumIcon("DokuLogIcon")]
        [Display2(ShortName = "Doku-Logbuch", Name = "Doku-Logbuch")]
        [Description("Doku-Logbuch")]
        [EnumExclude]
        DokuLog = 7,
        /// <summary>
        /// All is the plain value 8, not a combination of the other types, since the enum has no
        /// Flags attribute and the members are consecutive integers.
        /// </summary>
        All = 8,
        Allgemein = 9,
        Ausbildung = 10,
        AusbildungOderLerndokumentation = 11,
        Ausbildungsdoku = 12,
        Betreuung = 13,
        Doku = 14,
        Dokumentation = 15,
        Ereigniseintrag = 16,
        Erfolgskontrolle = 17,
        ErfolgskontrollOderVerlaufsdokumentation = 18,
        Gespräch = 19,
        /// <summary>
        /// Gespräche (20), Gesprächsnotiz (21), Gespraech (22) and Gespraechsnotiz (23) are
        /// distinct from each other and from Gesprächsnotizen (2).
        /// </summary>
        Gespräche = 20,
        Gesprächsnotiz = 21,
        Gespraech = 22,
        Gespraechsnotiz = 23,
        Haltung = 24,
        Historie = 25,
        JuBe = 26,
        MedDatPBetreuung = 27,
        MedDatTBetreuung = 28,
        Nachricht = 29,
        /// <summary>
        /// None is 30, not 0. The zero value, and therefore the default of an uninitialized
        /// Eintragstypen field, is VerlaufsErfolgskontrolle.
        /// </summary>
        None = 30,
        Notiz = 31,
        Problem = 32,
        /// <summary>
        /// Psychbetreuung (33) and RehaPsychologischeBetreuung (34) are separate values from
        /// PsychologischeBetreuung (5).
        /// </summary>
        Psychbetreuung = 33,
        RehaPsychologischeBetreuung = 34,
        RehaSozialpädiadogischeBetreuung = 35,
        RehaTherapeutischeBetreuung = 36,
        RuecksprachenichtEembBetreuung = 37,
        Rueckstandsanzeige = 38,
        Soziales = 39,
        Sozpädagogisch = 40,
        /// <summary>
        /// SozPaedBetreuung (41) differs from both Sozpädbetreuung (4) and Sozpädagogisch (40).
        /// </summary>
        SozPaedBetreuung = 41,
        Stichwort = 42,
        Therapeutisches = 43,
        Therapie = 44,
        Übersicht = 45,
        Ungespeciert = 46,
        Verlauf = 47
    }
}
