/*
 * Entry focus modes configurable by an administrator. GrobZiel, Ziel, Feinziel and Dokumentation
 * (0 to 3) carry a Display2 short and long name and a Description. The members from Alle on run
 * without gaps from 4 to 18 and have no attributes.
 */
using Raldero.Types.Attributes;
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Administratorkonfigurierbarer Eintrag-Fokus-Modus
    /// </summary>
    public enum DokuModus
    {
        /// <summary>
        /// Grobziel
        /// </summary>
        [Display2(ShortName = "P", Name = "Planungsschritt (Ablaufplanung / Ziele)")]
        [Description("Planungsschritt")]
        GrobZiel = 0,

        /// <summary>
        /// Ziel
        /// </summary>
        [Display2(ShortName = "ZV", Name = "Zielvereinbarung (Ziele und Kompetenzen)")]
        [Description("Zielvereinbarung")]
        Ziel = 1,

        /// <summary>
        /// Feinziel
        /// </summary>
        [Display2(ShortName = "FZ", Name = "Feinziel")]
        [Description("Feinziel")]
        Feinziel = 2,

        /// <summary>
        /// Dokumentation
        /// </summary>
        [Display2(ShortName = "D", Name = "Dokumentation")]
        [Description("Dokumentation")]
        Dokumentation = 3,
        Alle = 4,
        EditUnterricht = 5,
        /// <summary>
        /// Feinziele (6) is a different value from Feinziel (2), just as Ziele (16) and
        /// Zielvereinbarung (17) differ from Ziel (1), so similar names do not mean equal modes.
        /// </summary>
        Feinziele = 6,
        Massnahmeplanung = 7,
        None = 8,
        Plan = 9,
        Planung = 10,
        Planungsschritt = 11,
        Programmplanung = 12,
        Standard = 13,
        Teilnahmeverlauf = 14,
        Tn = 15,
        Ziele = 16,
        Zielvereinbarung = 17,
        // a planned lesson documents goals of the participant's section (053's GeplanterUnterrichtViewModel)
        ZielDokumentierenTnAbz = 18
    }
}
