/*
 * A bit-flag set of documentation categories in which each named member takes one power of two, so
 * several categories fit in one integer and combine with the bitwise OR operator. For example,
 * EintraegePage | ErgebnissePage gives 1 + 4 = 5. Every category from EintraegePage through
 * Termine carries a Display2 attribute with a short name, a full name and a description. Each also
 * has a System.ComponentModel Description that repeats the full name.
 */
using Raldero.Types.Attributes;
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    [Flags]
    public enum CategoryNutzung
    {
        /// <summary>
        /// None is the empty combination, value 0, and it is marked EnumExclude. Because it is
        /// zero, HasFlag(None) is true for every value, so it cannot be tested with HasFlag.
        /// </summary>
        [EnumExclude]
        None = 0,

        [Display2(ShortName = "D", Name = "Dokumentation", Description = "Die Kategorie Dokumentation")]
        [Description("Dokumentation")]
        EintraegePage = 1,

        [Display2(ShortName = "MS", Name = "Medizinische Stammdaten", Description = "Die Kategorie Medizinische Stammdaten")]
        [Description("Medizinische Stammdaten")]
        MedizinischeDatenPage = 2,

        [Display2(ShortName = "P", Name = "Prüfungsergebnisse", Description = "Die Kategorie Prüfungsergebnisse")]
        [Description("Prüfungsergebnisse")]
        ErgebnissePage = 4,

        [Display2(ShortName = "A", Name = "Ablaufplanung", Description = "Die Kategorie Ablaufplanung")]
        [Description("Ablaufplanung")]
        MassnahmeplanungPage = 8,

        [Display2(ShortName = "U", Name = "Unterrichte", Description = "Die Kategorie Unterrichte")]
        [Description("Unterrichte")]
        TnUnterrichtePage = 16,

        [Display2(ShortName = "M", Name = "Medikation", Description = "Die Kategorie Medikation")]
        [Description("Medikation")]
        MedikationPage = 32,

        [Display2(ShortName = "T", Name = "Testergebnisse", Description = "Die Kategorie Testergebnisse")]
        [Description("Testergebnisse")]
        TestergebnissePage = 64,

        [Display2(ShortName = "Z", Name = "Zeugnisse", Description = "Die Kategorie Zeugnisse")]
        [Description("Zeugnisse")]
        ZeugnisPage = 128,

        [Display2(ShortName = "AU", Name = "AU-Bescheinigungen", Description = "Die Kategorie AU-Bescheinigungen")]
        [Description("AU-Bescheinigungen")]
        TeilnehmerAUBescheinigungenPage = 256,

        [Display2(ShortName = "SS", Name = "Stärken-/Schwächenanalyse", Description = "Die Kategorie Stärken-/Schwächenanalyse")]
        [Description("Stärken-/Schwächenanalyse")]
        StärkenSchwächenanalysePage = 512,

        [Display2(ShortName = "SA", Name = "Sozialanalyse", Description = "Die Kategorie Sozialanalyse")]
        [Description("Sozialanalyse")]
        SozialanalysePage = 1024,

        [Display2(ShortName = "PT", Name = "Praktische Tätigkeiten", Description = "Die Kategorie Praktische Tätigkeiten")]
        [Description("Praktische Tätigkeiten")]
        PraktikaPage = 2048,

        [Display2(ShortName = "F", Name = "Feinziele", Description = "Die Kategorie Feinziele")]
        [Description("Feinziele")]
        FeinzielePage = 4096,

        [Display2(ShortName = "ZK", Name = "Ziele & Kompetenzen", Description = "Die Kategorie Ziele & Kompetenzen")]
        [Description("Ziele & Kompetenzen")]
        ZieleKompetenzenPage = 8192,

        [Display2(ShortName = "KG", Name = "Kontakt - Gesprächsnotizen", Description = "Die Kategorie Kontakt - Gesprächsnotizen")]
        [Description("Kontakt - Gesprächsnotizen")]
        KontaktBearbeitenPage = 16384,

        /// <summary>
        /// Termine has the short name "T", which TestergebnissePage also uses, so a lookup by short
        /// name alone cannot tell these two categories apart.
        /// </summary>
        [Display2(ShortName = "T", Name = "Termine", Description = "Die Kategorie Termine")]
        [Description("Termine")]
        Termine = 32768,
        /// <summary>
        /// psbEM continues the sequence at 2 to the sixteenth power (65536). Unlike the categories
        /// above, it has neither a Display2 nor a Description attribute.
        /// </summary>
        psbEM = 65536
    }
}
