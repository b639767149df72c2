/*
 * Lists sources of service capture. Values 0 to 10 all carry a Description, and those with
 * Display2 also get a two-letter ShortName and a Name. Kursbucheintrag and KurseUnterrichte
 * instead carry only a Description plus EnumExclude. Values 11 to 46 follow as bare members.
 */
using Raldero.Types.Attributes;
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    public enum LeistungserfassungQuellen
    {
        /// <summary>
        /// Display2 is set through named properties. Its Name can differ from the Description, as
        /// here: "Verlaufs- und Erfolgskontrolle" against "Verlaufs-/Erfolgskontrolle".
        /// </summary>
        [Display2(ShortName = "VE", Name = "Verlaufs- und Erfolgskontrolle")]
        [Description("Verlaufs-/Erfolgskontrolle")]
        DokuVerlaufsErfolgskontrolle = 0,

        [Display2(ShortName = "SB", Name = "Sozialpädagogische Betreuung")]
        [Description("Sozialpädagogische Betreuung")]
        DokuSozPädBetreuung = 1,

        [Display2(ShortName = "AU", Name = "Ausbildungsdokumentation")]
        [Description("Ausbildungsdokumentation")]
        DokuAusbildung = 2,

        [Display2(ShortName = "GE", Name = "Gesprächsdokumentation")]
        [Description("Gesprächsdokumentation")]
        DokuGespräche = 3,

        [Display2(ShortName = "AN", Name = "Allgemeine Notizen")]
        [Description("Allgemeine Notizen")]
        DokuNotizen = 4,

        [Display2(ShortName = "PS", Name = "Psychologische Betreuung")]
        [Description("Psychologische Betreuung")]
        DokuPSBetreuung = 5,

        [Display2(ShortName = "TH", Name = "Therapeutische Betreuung")]
        [Description("Therapeutische Betreuung")]
        DokuTHBetreuung = 6,

        /// <summary>
        /// Without Display2, Kursbucheintrag has no ShortName. It is one of the two members marked
        /// EnumExclude.
        /// </summary>
        [Description("Kursbuch")]
        [EnumExclude]
        Kursbucheintrag = 7,

        [Display2(ShortName = "TU", Name = "Tn-Unterrichte")]
        [Description("Tn-Unterrichte")]
        TnUnterricht = 8,

        [Display2(ShortName = "AK", Name = "Kontingente")]
        [Description("Kontingente")]
        AuftragKontingent = 9,

        [Description("Kurse/Unterrichte")]
        [EnumExclude]
        KurseUnterrichte = 10,
        /// <summary>
        /// From AllgemeineAufzeichnungen, the values run 11 to 46 without attributes. Several names
        /// resemble labelled ones in another spelling, such as DokuNotiz beside DokuNotizen.
        /// </summary>
        AllgemeineAufzeichnungen = 11,
        Anwesenheits = 12,
        Ausbildungsdokumentation = 13,
        Ausfall = 14,
        AusLeistungsmappe = 15,
        AusProjektakte = 16,
        Betreuung = 17,
        DokuGespraech = 18,
        DokuMedXPBetreuung = 19,
        DokuMedXTBetreuung = 20,
        DokuNotiz = 21,
        DokuProgramm = 22,
        DokuRuecksprache = 23,
        Duplicate = 24,
        Gesprächsnotiz = 25,
        Gesundheitsereignis = 26,
        Interview = 27,
        Kontingent = 28,
        Kursbuch = 29,
        KursbuchEintragMitLeistung = 30,
        Pausenzeit = 31,
        Prüfungs_abend = 32,
        Psychbetreuung = 33,
        Regulär = 34,
        Sonderbetreuung = 35,
        TeilnahmeUe = 36,
        Teilnehmerleistung = 37,
        Therapie = 38,
        Unknown = 39,
        Unterricht = 40,
        Unterrichte = 41,
        Unterrichtsausfall = 42,
        UnterrichtsdokuSchule = 43,
        Verhinderung = 44,
        VerlaufsErfolgskontrolle = 45,
        VoelligeVerhinderung = 46
    }
}
