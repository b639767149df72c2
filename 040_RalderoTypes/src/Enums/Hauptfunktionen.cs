using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

/// <summary>
/// Haupt- und Kontofunktionstypen
/// </summary>
public enum Hauptfunktionen {
    ///<summary>
    /// <para>
    ///  <strong>Geldkonto</strong><br/>
    ///</para>
    /// </summary>
    [Description("Geldkonto"), Display(ShortName = "F10", Name = "Geldkonto")]
    F10 = 10,

    ///<summary>
    /// <para>
    /// <strong>Sachkonto Debitor</strong><br/>
    /// </para>
    /// </summary>
    [Description("Sachkonto Debitor"), Display(ShortName = "F11", Name = "Sachkonto Debitor")]
    F11 = 11,

    ///<summary>
    /// <para>
    /// <strong>Buchungssperre</strong><br/>
    /// </para>
    /// </summary>
    [Description("Buchungssperre"), Display(ShortName = "F12", Name = "Buchungssperre")]
    F12 = 12,

    ///<summary>
    /// <para>
    /// <strong>Sachkonto Kreditor</strong><br/>
    /// </para>
    /// </summary>
    [Description("Sachkonto Kreditor"), Display(ShortName = "F13", Name = "Sachkonto Kreditor")]
    F13 = 13,

    ///<summary>
    /// <para>
    /// <strong>Skonto Leistungsempfänger mit Vorsteuer</strong><br/>
    /// </para>
    /// </summary>
    [Description("Skonto Leistungsempfänger mit Vorsteuer"), Display(ShortName = "F14", Name = "Skonto Leistungsempfänger mit Vorsteuer")]
    F14 = 14,

    ///<summary>
    /// <para>
    /// <strong>Skonto Leistungsempfänger ohne Vorsteuer</strong><br/>
    /// </para>
    /// </summary>
    [Description("Skonto Leistungsempfänger ohne Vorsteuer"), Display(ShortName = "F15", Name = "Skonto Leistungsempfänger ohne Vorsteuer")]
    F15 = 15,

    ///<summary>
    /// <para>
    /// <strong>Skonto Leistungserbringer</strong><br/>
    /// </para>
    /// </summary>
    [Description("Skonto Leistungserbringer"), Display(ShortName = "F16", Name = "Skonto Leistungserbringer")]
    F16 = 16,

    ///<summary>
    /// <para>
    /// <strong>Lieferantenskonto EU-Erwerb 17</strong><br/>
    /// </para>
    /// </summary>
    [Description("Lieferantenskonto EU-Erwerb 17"), Display(ShortName = "F17", Name = "Lieferantenskonto EU-Erwerb 17")]
    F17 = 17,

    ///<summary>
    /// <para>
    /// <strong>statistische Mengeneinheit</strong><br/>
    /// </para>
    /// </summary>
    [Description("statistische Mengeneinheit"), Display(ShortName = "F18", Name = "statistische Mengeneinheit")]
    F18 = 18,

    ///<summary>
    /// <para>
    /// <strong>Passive Lohnveredelung</strong><br/>
    /// </para>
    /// </summary>
    [Description("Passive Lohnveredelung"), Display(ShortName = "F19", Name = "Passive Lohnveredelung")]
    F19 = 19,

    ///<summary>
    /// <para>
    /// <strong>Lieferantenskonto EU-Erwerb 20</strong><br/>
    /// </para>
    /// </summary>
    [Description("Lieferantenskonto EU-Erwerb 20"), Display(ShortName = "F20", Name = "Lieferantenskonto EU-Erwerb 20")]
    F20 = 20,

    ///<summary>
    /// <para>
    /// <strong>Kundenskonto</strong><br/>
    /// </para>
    /// </summary>
    [Description("Kundenskonto"), Display(ShortName = "F21", Name = "Kundenskonto")]
    F21 = 21,

    ///<summary>
    /// <para>
    /// <strong>§13b sonstige EU-Leistung mit Vorsteuer</strong><br/>
    /// </para>
    /// </summary>
    [Description("§13b sonstige EU-Leistung mit Vorsteuer"), Display(ShortName = "F24", Name = "§13b sonstige EU-Leistung mit Vorsteuer")]
    F24 = 24,

    ///<summary>
    /// <para>
    /// <strong>§13b sonstige EU-Leistung ohne Vorsteuer</strong><br/>
    /// </para>
    /// </summary>
    [Description("§13b sonstige EU-Leistung ohne Vorsteuer"), Display(ShortName = "F25", Name = "§13b sonstige EU-Leistung ohne Vorsteuer")]
    F25 = 25,

    ///<summary>
    /// <para>
    /// <strong>Umsatzsteuervorauszahlung und 1/11</strong><br/>
    /// </para>
    /// </summary>
    [Description("Umsatzsteuervorauszahlung und 1/11"), Display(ShortName = "F26", Name = "Umsatzsteuervorauszahlung und 1/11")]
    F26 = 26,

    ///<summary>
    /// <para>
    /// <strong>Lieferantenskonto EU-Erwerb RHB</strong><br/>
    /// </para>
    /// </summary>
    [Description("Lieferantenskonto EU-Erwerb RHB"), Display(ShortName = "F27", Name = "Lieferantenskonto EU-Erwerb RHB")]
    F27 = 27,

    ///<summary>
    /// <para>
    /// <strong>Bemessungsgrundlage BFG 28</strong><br/>
    /// </para>
    /// </summary>
    [Description("Bemessungsgrundlage BFG 28"), Display(ShortName = "F28", Name = "Bemessungsgrundlage BFG 28")]
    F28 = 28,

    ///<summary>
    /// <para>
    /// <strong>Bemessungsgrundlage BFG 29</strong><br/>
    /// </para>
    /// </summary>
    [Description("Bemessungsgrundlage BFG 29"), Display(ShortName = "F29", Name = "Bemessungsgrundlage BFG 29")]
    F29 = 29,

    ///<summary>
    /// <para>
    /// <strong>Vorsteuer</strong><br/>
    /// </para>
    /// </summary>
    [Description("Vorsteuer"), Display(ShortName = "F30", Name = "Vorsteuer")]
    F30 = 30,

    ///<summary>
    /// <para>
    /// <strong>Kürzung §§ 1, 2 BFG</strong><br/>
    /// </para>
    /// </summary>
    [Description("Kürzung §§ 1, 2 BFG"), Display(ShortName = "F31", Name = "Kürzung §§ 1, 2 BFG")]
    F31 = 31,

    ///<summary>
    /// <para>
    /// <strong>Kundenskonto nicht steuerbare sonstige Leistungen</strong><br/>
    /// </para>
    /// </summary>
    [Description("Kundenskonto nicht steuerbare sonstige Leistungen"), Display(ShortName = "F33", Name = "Kundenskonto nicht steuerbare sonstige Leistungen")]
    F33 = 33,

    ///<summary>
    /// <para>
    /// <strong>aufzuteilende Vorsteuer</strong><br/>
    /// </para>
    /// </summary>
    [Description("aufzuteilende Vorsteuer"), Display(ShortName = "F34", Name = "aufzuteilende Vorsteuer")]
    F34 = 34,

    ///<summary>
    /// <para>
    /// <strong>bezahlte Einfuhr-Umsatzstsuer</strong><br/>
    /// </para>
    /// </summary>
    [Description("bezahlte Einfuhr-Umsatzstsuer"), Display(ShortName = "F35", Name = "bezahlte Einfuhr-Umsatzstsuer")]
    F35 = 35,

    ///<summary>
    /// <para>
    /// <strong>Lieferungen und Leistungen §13b (II) Nr. 1 UStG mit Vorsteuer</strong><br/>
    /// </para>
    /// </summary>
    [Description("Lieferungen und Leistungen §13b (II) Nr. 1 UStG mit Vorsteuer"), Display(ShortName = "F36", Name = "Lieferungen und Leistungen §13b (II) Nr. 1 UStG mit Vorsteuer")]
    F36 = 36,

    ///<summary>
    /// <para>
    /// <strong>Lieferungen und Leistungen §13b (II) Nr. 1 UStG ohne Vorsteuer</strong><br/>
    /// </para>
    /// </summary>
    [Description("Lieferungen und Leistungen §13b (II) Nr. 1 UStG ohne Vorsteuer"), Display(ShortName = "F37", Name = "Lieferungen und Leistungen §13b (II) Nr. 1 UStG ohne Vorsteuer")]
    F37 = 37,

    ///<summary>
    /// <para>
    /// <strong>Kürzung § 1 Abs. 7 BFG</strong><br/>
    /// </para>
    /// </summary>
    [Description("Kürzung § 1 Abs. 7 BFG"), Display(ShortName = "F38", Name = "Kürzung § 1 Abs. 7 BFG")]
    F38 = 38,

    ///<summary>
    /// <para>
    /// <strong>Kürzung § 1 Abs. 2 BFG</strong><br/>
    /// </para>
    /// </summary>
    [Description("Kürzung § 1 Abs. 2 BFG"), Display(ShortName = "F39", Name = "Kürzung § 1 Abs. 2 BFG")]
    F39 = 39,

    ///<summary>
    /// <para>
    /// <strong>Vorsteuer allg. Durchschnitts-S.</strong><br/>
    /// </para>
    /// </summary>
    [Description("Vorsteuer allg. Durchschnitts-S."), Display(ShortName = "F41", Name = "Vorsteuer allg. Durchschnitts-S.")]
    F41 = 41,

    ///<summary>
    /// <para>
    /// <strong>Berichtigung Vorsteuer § 15a</strong><br/>
    /// </para>
    /// </summary>
    [Description("Berichtigung Vorsteuer § 15a"), Display(ShortName = "F42", Name = "Berichtigung Vorsteuer § 15a")]
    F42 = 42,

    ///<summary>
    /// <para>
    /// <strong>aufzuteilende Vorsteuer §13b</strong><br/>
    /// </para>
    /// </summary>
    [Description("aufzuteilende Vorsteuer §13b"), Display(ShortName = "F43", Name = "aufzuteilende Vorsteuer §13b")]
    F43 = 43,

    ///<summary>
    /// <para>
    /// <strong>abziehbare Vorsteuer § 13b</strong><br/>
    /// </para>
    /// </summary>
    [Description("abziehbare Vorsteuer § 13b"), Display(ShortName = "F46", Name = "abziehbare Vorsteuer § 13b")]
    F46 = 46,

    ///<summary>
    /// <para>
    /// <strong>abziehbare Vorsteuer EU-Erwerb</strong><br/>
    /// </para>
    /// </summary>
    [Description("abziehbare Vorsteuer EU-Erwerb"), Display(ShortName = "F47", Name = "abziehbare Vorsteuer EU-Erwerb")]
    F47 = 47,

    ///<summary>
    /// <para>
    /// <strong>abziehbare Vorsteuer § 13a</strong><br/>
    /// </para>
    /// </summary>
    [Description("abziehbare Vorsteuer § 13a"), Display(ShortName = "F48", Name = "abziehbare Vorsteuer § 13a")]
    F48 = 48,

    ///<summary>
    /// <para>
    /// <strong>aufzuteilende Vorsteuer EG-Erwerb</strong><br/>
    /// </para>
    /// </summary>
    [Description("aufzuteilende Vorsteuer EG-Erwerb"), Display(ShortName = "F52", Name = "aufzuteilende Vorsteuer EG-Erwerb")]
    F52 = 52,

    ///<summary>
    /// <para>
    /// <strong>Vorsteuer EG-Erwerb Neufahrzeuge</strong><br/>
    /// </para>
    /// </summary>
    [Description("Vorsteuer EG-Erwerb Neufahrzeuge"), Display(ShortName = "F53", Name = "Vorsteuer EG-Erwerb Neufahrzeuge")]
    F53 = 53,

    ///<summary>
    /// <para>
    /// <strong>abziehbare Vorsteuer EG-Erwerb</strong><br/>
    /// </para>
    /// </summary>
    [Description("abziehbare Vorsteuer EG-Erwerb"), Display(ShortName = "F54", Name = "abziehbare Vorsteuer EG-Erwerb")]
    F54 = 54,

    ///<summary>
    /// <para>
    /// <strong>Stpfl. innergem. Erwerb ohne VSt.</strong><br/>
    /// </para>
    /// </summary>
    [Description("Stpfl. innergem. Erwerb ohne VSt."), Display(ShortName = "F58", Name = "Stpfl. innergem. Erwerb ohne VSt.")]
    F58 = 58,

    ///<summary>
    /// <para>
    /// <strong>Umsatzsteuer fällig EG-Lief.</strong><br/>
    /// </para>
    /// </summary>
    [Description("Umsatzsteuer fällig EG-Lief."), Display(ShortName = "F60", Name = "Umsatzsteuer fällig EG-Lief.")]
    F60 = 60,

    ///<summary>
    /// <para>
    /// <strong>Umsatzsteuer nicht fällig EG-Lief.</strong><br/>
    /// </para>
    /// </summary>
    [Description("Umsatzsteuer nicht fällig EG-Lief."), Display(ShortName = "F61", Name = "Umsatzsteuer nicht fällig EG-Lief.")]
    F61 = 61,

    ///<summary>
    /// <para>
    /// <strong>Umsatzsteuer aus EG-Land Lief.</strong><br/>
    /// </para>
    /// </summary>
    [Description("Umsatzsteuer aus EG-Land Lief."), Display(ShortName = "F62", Name = "Umsatzsteuer aus EG-Land Lief.")]
    F62 = 62,

    ///<summary>
    /// <para>
    /// <strong>Umsatzsteuer aus EG-Land Leist.</strong><br/>
    /// </para>
    /// </summary>
    [Description("Umsatzsteuer aus EG-Land Leist."), Display(ShortName = "F64", Name = "Umsatzsteuer aus EG-Land Leist.")]
    F64 = 64,

    ///<summary>
    /// <para>
    /// <strong>Kundenskonto stfr. EU-Lieferung</strong><br/>
    /// </para>
    /// </summary>
    [Description("Kundenskonto stfr. EU-Lieferung"), Display(ShortName = "F65", Name = "Kundenskonto stfr. EU-Lieferung")]
    F65 = 65,

    ///<summary>
    /// <para>
    /// <strong>Umsatzsteuer § 13b</strong><br/>
    /// </para>
    /// </summary>
    [Description("Umsatzsteuer § 13b"), Display(ShortName = "F66", Name = "Umsatzsteuer § 13b")]
    F66 = 66,

    ///<summary>
    /// <para>
    /// <strong>Umsatzsteuer EU-Erwerb</strong><br/>
    /// </para>
    /// </summary>
    [Description("Umsatzsteuer EU-Erwerb"), Display(ShortName = "F67", Name = "Umsatzsteuer EU-Erwerb")]
    F67 = 67,

    ///<summary>
    /// <para>
    /// <strong>Innergemeins. Dreieck 1. Abnehmer</strong><br/>
    /// </para>
    /// </summary>
    [Description("Innergemeins. Dreieck 1. Abnehmer"), Display(ShortName = "F68", Name = "Innergemeins. Dreieck 1. Abnehmer")]
    F68 = 68,

    ///<summary>
    /// <para>
    /// <strong>Erbrachte Leistungen §13b UStG</strong><br/>
    /// </para>
    /// </summary>
    [Description("Erbrachte Leistungen §13b UStG"), Display(ShortName = "F72", Name = "Erbrachte Leistungen §13b UStG")]
    F72 = 72,

    ///<summary>
    /// <para>
    /// <strong>Umsatzsteuer EG-Erwerb Neufahrzeuge</strong><br/>
    /// </para>
    /// </summary>
    [Description("Umsatzsteuer EG-Erwerb Neufahrzeuge"), Display(ShortName = "F73", Name = "Umsatzsteuer EG-Erwerb Neufahrzeuge")]
    F73 = 73,

    ///<summary>
    /// <para>
    /// <strong>Umsatzsteuer EG-Erwerb</strong><br/>
    /// </para>
    /// </summary>
    [Description("Umsatzsteuer EG-Erwerb"), Display(ShortName = "F74", Name = "Umsatzsteuer EG-Erwerb")]
    F74 = 74,

    ///<summary>
    /// <para>
    /// <strong>Steuerfrei innergemeinschaftlich Lieferung Neufahrzeuge</strong><br/>
    /// </para>
    /// </summary>
    [Description("Steuerfrei innergemeinschaftlich Lieferung Neufahrzeuge"), Display(ShortName = "F76", Name = "Steuerfrei innergemeinschaftlich Lieferung Neufahrzeuge")]
    F76 = 76,

    ///<summary>
    /// <para>
    /// <strong>Umsatzsteuer EG-Erwerb o. Vorst.</strong><br/>
    /// </para>
    /// </summary>
    [Description("Umsatzsteuer EG-Erwerb o. Vorst."), Display(ShortName = "F78", Name = "Umsatzsteuer EG-Erwerb o. Vorst.")]
    F78 = 78,

    ///<summary>
    /// <para>
    /// <strong>USt. § 13b</strong><br/>
    /// </para>
    /// </summary>
    [Description("USt. § 13b"), Display(ShortName = "F80", Name = "USt. § 13b")]
    F80 = 80,

    ///<summary>
    /// <para>
    /// <strong>USt. nicht fällig</strong><br/>
    /// </para>
    /// </summary>
    [Description("USt. nicht fällig"), Display(ShortName = "F81", Name = "USt. nicht fällig")]
    F81 = 81,

    ///<summary>
    /// <para>
    /// <strong>USt.-frei mit Vorsteuerabzug n. EU</strong><br/>
    /// </para>
    /// </summary>
    [Description("USt.-frei mit Vorsteuerabzug n. EU"), Display(ShortName = "F82", Name = "USt.-frei mit Vorsteuerabzug n. EU")]
    F82 = 82,

    ///<summary>
    /// <para>
    /// <strong>USt.-frei ohne Vorsteuerabzug n. EU</strong><br/>
    /// </para>
    /// </summary>
    [Description("USt.-frei ohne Vorsteuerabzug n. EU"), Display(ShortName = "F83", Name = "USt.-frei ohne Vorsteuerabzug n. EU")]
    F83 = 83,

    ///<summary>
    /// <para>
    /// <strong>USt § 13a</strong><br/>
    /// </para>
    /// </summary>
    [Description("USt § 13a"), Display(ShortName = "F84", Name = "USt § 13a")]
    F84 = 84,

    ///<summary>
    /// <para>
    /// <strong>UStVA Kennzeichen 65</strong><br/>
    /// </para>
    /// </summary>
    [Description("UStVA Kennzeichen 65"), Display(ShortName = "F85", Name = "UStVA Kennzeichen 65")]
    F85 = 85,

    ///<summary>
    /// <para>
    /// <strong>Umsatzsteuer unentg. Wertabgabe</strong><br/>
    /// </para>
    /// </summary>
    [Description("Umsatzsteuer unentg. Wertabgabe"), Display(ShortName = "F86", Name = "Umsatzsteuer unentg. Wertabgabe")]
    F86 = 86,

    ///<summary>
    /// <para>
    /// <strong>UStVA Kennzeichen 69</strong><br/>
    /// </para>
    /// </summary>
    [Description("UStVA Kennzeichen 69"), Display(ShortName = "F87", Name = "UStVA Kennzeichen 69")]
    F87 = 87,

    ///<summary>
    /// <para>
    /// <strong>USt.-Abzugsverf. / USt. nach § 13b</strong><br/>
    /// </para>
    /// </summary>
    [Description("USt.-Abzugsverf. / USt. nach § 13b"), Display(ShortName = "F88", Name = "USt.-Abzugsverf. / USt. nach § 13b")]
    F88 = 88,

    ///<summary>
    /// <para>
    /// <strong>Kundenskonto stpfl. EU-Lieferungen</strong><br/>
    /// </para>
    /// </summary>
    [Description("Kundenskonto stpfl. EU-Lieferungen"), Display(ShortName = "F89", Name = "Kundenskonto stpfl. EU-Lieferungen")]
    F89 = 89,

    ///<summary>
    /// <para>
    /// <strong>Sammelkonto Debitor</strong><br/>
    /// </para>
    /// </summary>
    [Description("Sammelkonto Debitor"), Display(ShortName = "F90", Name = "Sammelkonto Debitor")]
    F90 = 90,

    ///<summary>
    /// <para>
    /// <strong>Sammelkonto Kreditor</strong><br/>
    /// </para>
    /// </summary>
    [Description("Sammelkonto Kreditor"), Display(ShortName = "F91", Name = "Sammelkonto Kreditor")]
    F91 = 91,

    ///<summary>
    /// <para>
    /// <strong>Saldovortrag</strong><br/>
    /// </para>
    /// </summary>
    [Description("Saldovortrag"), Display(ShortName = "F92", Name = "Saldovortrag")]
    F92 = 92,

    ///<summary>
    /// <para>
    /// <strong>Saldovortrag Debitor</strong><br/>
    /// </para>
    /// </summary>
    [Description("Saldovortrag Debitor"), Display(ShortName = "F93", Name = "Saldovortrag Debitor")]
    F93 = 93,

    ///<summary>
    /// <para>
    /// <strong>Saldovortrag Kreditor</strong><br/>
    /// </para>
    /// </summary>
    [Description("Saldovortrag Kreditor"), Display(ShortName = "F94", Name = "Saldovortrag Kreditor")]
    F94 = 94,

    ///<summary>
    /// <para>
    /// <strong>Vortrag offene Posten</strong><br/>
    /// </para>
    /// </summary>
    [Description("Vortrag offene Posten"), Display(ShortName = "F95", Name = "Vortrag offene Posten")]
    F95 = 95,

    ///<summary>
    /// <para>
    /// <strong>Summenvortrag</strong><br/>
    /// </para>
    /// </summary>
    [Description("Summenvortrag"), Display(ShortName = "F96", Name = "Summenvortrag")]
    F96 = 96,

    ///<summary>
    /// <para>
    /// <strong>Saldovortrag Sachkonten</strong><br/>
    /// </para>
    /// </summary>
    [Description("Saldovortrag Sachkonten"), Display(ShortName = "F97", Name = "Saldovortrag Sachkonten")]
    F97 = 97
}
