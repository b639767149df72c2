/*
 * Collects master-data enums for an export and evaluation feature: which participants to export,
 * which template version to use, a settlement state and a weekly distribution of working days. The
 * first two carry Display2 texts on their leading members; the rest are plain numbered lists.
 */
using Raldero.Types.Attributes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// The values are explicit and not in declaration order: All is 2 while
    /// OnlyActiveWithoutWaitTnZeroBalances is 3. Three members share ShortName A, so only their
    /// Name or number tells them apart. Members 4 to 11 carry no texts.
    /// </summary>
    public enum AsaTnExportMode
    {
        [Display2(ShortName = "I", Name = "Tn mit Null-Beträgen nicht exportieren", Description = "Es werden keine Tn mit Null-Beträgen exportieren")]
        IgnoreZeroBalances = 0,

        [Display2(ShortName = "A", Name = "Aktive Tn mit Null-Beträgen exportieren", Description = "Es werden nur aktive Tn mit Null-Beträgen exportiert")]
        OnlyActiveTnZeroBalances = 1,

        [Display2(ShortName = "A", Name = "Aktive Tn mit Null-Beträgen exportieren (Warteliste ignorieren)", Description = "Es werden nur aktive Tn mit Null-Beträgen exportiert und die Warteliste wird ignoriert.")]
        OnlyActiveWithoutWaitTnZeroBalances = 3,

        [Display2(ShortName = "A", Name = "Alle Tn exportieren", Description = "Es werden alle Tn inklusive derer mit Null-Beträgen exportiert")]
        All = 2,
        ExportAll = 4,
        ExportAllActiveTn = 5,
        ExportAllTn = 6,
        ExportOnlyActiveThisMonth = 7,
        ExportOnlyActiveTn = 8,
        ExportOnlyWorkingTn = 9,
        ExportWithHoursAndActiveThisMonth = 10,
        ExportWithHoursInPeriod = 11
    }

    /// <summary>
    /// ActualTemplate is 0, which makes it the default for an unset field of this type.
    /// </summary>
    public enum AsaTemplateVersionMode
    {
        [Display2(ShortName = "A", Name = "Die zum Zeitpunkt der Auswertung gültige Vorlage verwenden.",
            Description = "Es wird immer die aktuelle Vorlage verwenden, auch wenn vorangegangene Auswertungen erstellt werden.")]
        ActualTemplate = 0,  

        [Display2(ShortName = "B", Name = "Die im Auswertungsmonat gültige Vorlage verwenden.", 
            Description = "Es wird die zum Auswertungszeitpunkt gültige Vorlage verwendet, abhängig vom Auswertungsmonat.")]
        EvaluationDateTemplate = 1, // Es wird die Vorlage des Auswertungsmonats verwendet
        ExportDate = 2 
       
    }

    /// <summary>
    /// None is its only member, with the value 0.
    /// </summary>
    public enum AsaAbrechnungState
    {
        None,
    }

    /// <summary>
    /// Members take the implicit values 0 to 6, one less than the number of working days they stand
    /// for: FünfTageWoche, the 5-day week, is 4.
    /// </summary>
    public enum ArbeitszeitVerteilung
    {
        [Description("1-Tage-Woche")]
        EinTageWoche,

        [Description("2-Tage-Woche")]
        ZweiTageWoche,

        [Description("3-Tage-Woche")]
        DreiTageWoche,

        [Description("4-Tage-Woche")]
        VierTageWoche,

        [Description("5-Tage-Woche")]
        FünfTageWoche,

        [Description("6-Tage-Woche")]
        SechsTageWoche,

        [Description("7-Tage-Woche")]
        SiebenTageWoche,

    }
}
