/*
 * Holds one participant's row of a monthly hours report. The row has SuF hours and SbB hours, the
 * SbB hours split into a training-support (SbB-Ab) and a social-education (SbB-sB) column, each
 * with an AG-contact subset. ExcelCell attributes map these properties to spreadsheet cells by
 * template version. ReadValues copies the model into bindable properties, and the carry-over
 * properties, which it does not fill, are set separately before Calculate. Calculate adds each
 * carry-over, rounds every column down to a quarter hour and keeps the cut-off as next month's
 * remainder, or fills it up to a full quarter when settling the last month. It then builds
 * step-by-step detail lists and the Comment text; UpdateShowInReport decides export visibility and
 * WriteValues copies changed values back.
 */
using System.Runtime.CompilerServices;
using DevExpress.Mvvm.DataAnnotations;
using Raldero.Components.Attributes;
using Raldero.Components.BaseClasses;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Classes;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data.ValueTypeClasses;
using Priletra.common;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public class SbbTnViewModel : SingleDataItemViewModel<SbbTnModel>
{
    /// <summary>
    /// Template version. Its UseSecondLineDoppelbetreuung flag selects the older calculation and
    /// detail layout in Calculate, and it suppresses the joint-care note in GenerateComments.
    /// </summary>
    private TemplateVersion Version;
    /// <summary>
    /// When true, SufHoursCalculated shows the quarter-rounded SuF total and SuF detail rows are
    /// built. When false, it shows the SuF hours as entered, without carry-over.
    /// </summary>
    private bool RoundSufHours;

    public SbbTnViewModel(SbbTnModel item
      , TemplateVersion version, bool roundSufHours) : base(item)
    {
        Version = version;
        RoundSufHours = roundSufHours;
    }

    #region Merge Models

    /// <summary>
    /// Ist nur bei derartigen Mentoren Einträgen vorhanden
    /// </summary>
    public bool IsExtern
    {
        get
        {
            // An entry counts as external only when it carries billing references but no
            // participation record id. Without references it is never external.
            if (HasAnforderung)
            {
                return TeilnahmeverlaufId is null;
            }
            return false;
        }
    }

    /// <summary>
    /// Referenzliste zu den Anforderungspositionen der/vom Teilnehmenden
    /// </summary>
    public bool HasAnforderung
    {
        get
        {
            // A null array and an empty array both count as having no reference.
            return AbrechnungTnIds != null && AbrechnungTnIds.Any();
        }
    }

    public Guid[] AbrechnungTnIds
    {
        get => GetValue<Guid[]>();
        set => SetValue(value);
    }

    public Guid? AbrechnungId
    {
        get => GetValue<Guid?>();
        set => SetValue(value);
    }

    /// <summary>
    /// ID des Teilnahmeverlaufs. Die ID ist nur sinnvoll, wenn ein Datenbankeintrag dazu existiert (Teilnahmeverlauf ist nicht 'externMentor')
    /// </summary>
    public int? TeilnahmeverlaufId
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    /// <summary>
    /// Der Teilnahmezeitraum des Teilnehmenden im jeweiligen Monat (anteilig)
    /// </summary>
    public ZeitraumType Teilnahmezeitraum
    {
        get => GetValue<ZeitraumType>();
        set => SetValue(value);
    }

    /// <summary>
    /// Ein Teilnehmender hat im Erfassungszeitraum mind. 15 Minuten als Person 'aktiv' verbracht
    /// </summary>
    public bool IsActiveOnceInPeriod
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public bool IsAdditionalSozPädEntry
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    #endregion

    public bool ShowInReport
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    /// Each rule returns as soon as it decides, so the order matters: additional social-education
    /// entries are decided before the external filter could hide them.
    /// </summary>
    public void UpdateShowInReport(AsaTnExportMode TnExportMode, bool ShowExternalTn)
    {
        // These entries bypass both the external filter and the export mode. They appear only when
        // they end up with SbB hours, so 0.25 shows the row and 0 hides it.
        if (IsAdditionalSozPädEntry)
        {
            ShowInReport = SbbHours > 0M;
            return;
        }

        // External entries are dropped before the mode is consulted, unless the caller asks to
        // show them.
        if (!ShowExternalTn && IsExtern)
        {
            ShowInReport = false;
            return;
        }

        // ExportAllActiveTn is the union of the working test (any SbB or SuF hours) and the
        // activity test. ExportAllTn accepts every entry that got this far.
        switch (TnExportMode)
        {
            case AsaTnExportMode.ExportOnlyWorkingTn:

                ShowInReport = SbbHours > 0M || SufHours > 0M;
                break;

            case AsaTnExportMode.ExportAllActiveTn:

                ShowInReport = IsActiveOnceInPeriod || SbbHours > 0M || SufHours > 0M;
                break;

            case AsaTnExportMode.ExportOnlyActiveTn:

                ShowInReport = IsActiveOnceInPeriod;
                break;

            case AsaTnExportMode.ExportAllTn:

                ShowInReport = true;

                break;

                #region Default Case --> Default Exception

            // Any mode value not listed here throws, rather than showing or hiding the row by
            // default.
            default:

                throw new NotImplementedException(
                    $"ExportMode: {TnExportMode} not implemented");

                #endregion
        }
    }

    #region External Filled Properties

    /// <summary>
    /// Nachname
    /// </summary>
    public NameType Name
    {
        get => GetValue<NameType>();
        set => SetValue(value);
    }

    public string NameDisplayText
    {
        get
        {
            // Built from the Name value, not from Lastname and Firstname, which ReadValues fills
            // separately.
            return Name.ToString(NameType.NameFormat.NachnameVorname);
        }
    }

    /// <summary>
    /// Mapped to the same cell for every template version, while the columns that follow shift left
    /// from version 2 on.
    /// </summary>
    [ExcelCell(ColumnRowName: "B27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "Name")]
    public string Lastname
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// Two attributes select the cell by template version: D27 with VersionTo = 1 and C27 with
    /// VersionFrom = 2. The later columns follow the same pattern.
    /// </summary>
    [ExcelCell(ColumnRowName: "D27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "Vorname", VersionTo = 1)]
    [ExcelCell(ColumnRowName: "C27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "Vorname", VersionFrom = 2)]
    public string Firstname
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public DateTime? Birthday
    {
        get => GetValue<DateTime?>();
        set => SetValue(value);
    }

    [ExcelCell(ColumnRowName: "F27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "Kd-Nr.", VersionTo = 1)]
    [ExcelCell(ColumnRowName: "D27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "Kd-Nr.", VersionFrom = 2)]
    public string ClientNumber
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// Unlike Firstname or the SbB-Ab columns, the second mapping here also sets VersionTo = 2, so
    /// it is bounded on both sides.
    /// </summary>
    [ExcelCell(ColumnRowName: "G27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "Stütz- und Förderunterricht (SuF)", VersionTo = 1)]
    [ExcelCell(ColumnRowName: "E27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "Stütz- und Förderunterricht (SuF)", VersionFrom = 2, VersionTo = 2)]
    public decimal SufHours
    {
        get => GetValue<decimal>();
        // Both SufHours and RawSufHours notify SufHoursCalculated, because that property reads one
        // or the other depending on RoundSufHours.
        set => SetValue(value, RaiseSufHoursCalculatedChanged);
    }

    /// <summary>
    /// SuF raw
    /// </summary>
    public decimal RawSufHours
    {
        get => GetValue<decimal>();
        set => SetValue(value, RaiseSufHoursCalculatedChanged);
    }

    private void RaiseSufHoursCalculatedChanged()
    {
        RaisePropertyChanged(nameof(SufHoursCalculated));
    }

    /// <summary>
    /// SuF calculated (quarter rounded "raw"-sum of prev Transfer + currMonth | round only when needed)
    /// </summary>
    public decimal SufHoursCalculated
    {
        get
        {
            // Example: 2.10 entered with 0.20 carried in gives SufHours 2.25 and RawSufHours 2.10
            // after Calculate. This property then shows 2.25 when rounding is on and 2.10
            // otherwise.
            return RoundSufHours ? SufHours : RawSufHours;
        }
    }

    public IEnumerable<CalculationDetailModel> SufHoursDetails
    {
        get => GetValue<IEnumerable<CalculationDetailModel>>();
        set => SetValue(value);
    }

    public decimal PreviousSufHoursTransferBalance
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public decimal NextSufHoursTransferBalance
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    /// <summary>
    /// After Calculate this holds the rounded SbB total. In the current path it is the sum of the
    /// two main columns only, without the AG-contact columns.
    /// </summary>
    [ExcelCell(ColumnRowName: "H27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "Stabilisierung betriebliche Berufsausbildung (SbB)", VersionTo = 1)]
    [ExcelCell(ColumnRowName: "F27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "Stabilisierung betriebliche Berufsausbildung (SbB)", VersionFrom = 2, VersionTo = 2)]
    public decimal SbbHours
    {
        get => GetValue<decimal>();
        set => SetValue(value, OnSbbHoursChanged);
    }

    /// <summary>
    /// Raises a notification only. The stored ShowInReport value keeps its state until
    /// UpdateShowInReport runs again.
    /// </summary>
    private void OnSbbHoursChanged()
    {
        RaisePropertyChanged(nameof(ShowInReport));
    }

    public IEnumerable<CalculationDetailModel> SbbHoursDetails
    {
        get => GetValue<IEnumerable<CalculationDetailModel>>();
        set => SetValue(value);
    }

    public decimal PreviousSbbHoursTransferBalance
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public decimal NextSbbHoursTransferBalance
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    [ExcelCell(ColumnRowName: "I27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "davon Ausbildungs-begleitung", VersionTo = 1)]
    [ExcelCell(ColumnRowName: "G27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "davon Ausbildungs-begleitung", VersionFrom = 2)]
    public decimal EducationSupportHours
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public IEnumerable<CalculationDetailModel> EducationSupportHoursDetails
    {
        get => GetValue<IEnumerable<CalculationDetailModel>>();
        set => SetValue(value);
    }

    [ExcelCell(ColumnRowName: "J27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "darunter mit AG-Kontakt", VersionTo = 1)]
    [ExcelCell(ColumnRowName: "H27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "darunter mit AG-Kontakt", VersionFrom = 2)]
    public decimal EducationSupportAgContactHours
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public IEnumerable<CalculationDetailModel> EducationSupportAgContactHoursDetails
    {
        get => GetValue<IEnumerable<CalculationDetailModel>>();
        set => SetValue(value);
    }

    [ExcelCell(ColumnRowName: "K27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "davon Sozialpädagoge/in", VersionTo = 1)]
    [ExcelCell(ColumnRowName: "I27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "davon Sozialpädagoge/in", VersionFrom = 2)]
    public decimal SocialEducationHours
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public IEnumerable<CalculationDetailModel> SocialEducationHoursDetails
    {
        get => GetValue<IEnumerable<CalculationDetailModel>>();
        set => SetValue(value);
    }

    [ExcelCell(ColumnRowName: "L27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "darunter mit AG-Kontakt", VersionTo = 1)]
    [ExcelCell(ColumnRowName: "J27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "darunter mit AG-Kontakt", VersionFrom = 2)]
    public decimal SocialEducationAgContactHours
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public IEnumerable<CalculationDetailModel> SocialEducationAgContactHoursDetails
    {
        get => GetValue<IEnumerable<CalculationDetailModel>>();
        set => SetValue(value);
    }

    public decimal IntersectedHours
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public decimal IntersectedHoursRemainder
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public decimal PrevIntersectedHoursRemainder
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public decimal IntersectedAgContactHours
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public decimal IntersectedAgContactHoursRemainder
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public decimal PrevIntersectedAgContactHoursRemainder
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public decimal UnprovidedSbbHours
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    public decimal UnprovidedSufHours
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    /// <summary>
    /// Groups of mentoring entries keyed by a double. GetGroupComments multiplies the key into each
    /// entry's count and prints it as the number of participants. This is a plain property without
    /// change notification.
    /// </summary>
    public IEnumerable<IGrouping<double, LeistungBaseViewModel>> GroupMentoring { get; set; }

    [ExcelCell(ColumnRowName: "M27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "Bemerkung", VersionTo = 1)]
    [ExcelCell(ColumnRowName: "K27", SheetName: "TN-bezogene Stunden_und_SbB", Description: "Bemerkung", VersionFrom = 2)]
    public string Comment
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    #endregion

    #region SbbCalcProperties

    /// <summary>
    /// Sum of the SbB-Ab and SbB-sB hours as read, each rounded to two decimals. It is captured
    /// before Calculate adds carry-overs, so the detail rows can show the starting figure.
    /// </summary>
    private decimal UnmodifiedSbbHours;

    /// <summary>
    /// Soz-päd. HU (ohne AG Kontakt) (rounded, calculated with remainder, before rounding up)
    /// </summary>
    public decimal SocialEducationHoursRemainder
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    /// <summary>
    /// Soz-päd. HU (ohne AG Kontakt) (rounding up remainder)
    /// </summary>
    public decimal SocialEducationHoursRemainderFill
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    /// <summary>
    /// Soz-päd. HU (mit AG Kontakt) (rounded, calculated with remainder, before rounding up)
    /// </summary>
    public decimal SocialEducationAgContactHoursRemainder
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    /// <summary>
    /// Soz-päd. HU (mit AG Kontakt) (rounding up remainder)
    /// </summary>
    public decimal SocialEducationAgContactHoursRemainderFill
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    /// <summary>
    /// Ausb-Begl. HU (ohne AG Kontakt) (rounded, calculated with remainder, before rounding up)
    /// </summary>
    public decimal EducationSupportHoursRemainder
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    /// <summary>
    /// Ausb-Begl. HU (mit AG Kontakt) (rounded, calculated with remainder, before rounding up)
    /// </summary>
    public decimal EducationSupportAgContactHoursRemainder
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    /// <summary>
    /// Ausb-Begl. HU (rounding up remainder)
    /// </summary>
    public decimal EducationSupportHoursRemainderFill
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    /// <summary>
    /// Ausb-Begl. HU (mit AG Kontakt) (rounding up remainder)
    /// </summary>
    public decimal EducationSupportAgContactHoursRemainderFill
    {
        get => GetValue<decimal>();
        set => SetValue(value);
    }

    /// <summary>
    /// Übertrag bei SbB - Soz-päd. (ohne AG Kontakt) from previous month/transfer
    /// </summary>
    public decimal PrevSocialEducationHoursRemainder { get; set; }

    /// <summary>
    /// Übertrag bei SbB - Soz-päd. (mit AG Kontakt) from previous month/transfer
    /// </summary>
    public decimal PrevSocialEducationAgContactHoursRemainder { get; set; }

    /// <summary>
    /// Übertrag bei SbB - AusbBegl (ohne AG Kontakt) from previous month/transfer
    /// </summary>
    public decimal PrevEducationSupportHoursRemainder { get; set; }

    /// <summary>
    /// Übertrag bei SbB - AusbBegl (mit AG Kontakt) from previous month/transfer
    /// </summary>
    public decimal PrevEducationSupportAgContactHoursRemainder { get; set; }

    /// <summary>
    /// Gets the rounded down s quarter portion and sets the value by reference, returns the remainder
    /// </summary>
    private decimal QuarterRoundDown(ref decimal Value)
    {
        // Rounds to two decimals first, so digits beyond cents never enter the remainder. Midpoint
        // values go to the even cent, which is Math.Round's default for decimal.
        var input = Math.Round(Value, 2);
        // Example: 3.678 becomes 3.68, and 3.68 / 0.25 = 14.72, floored to 14, times 0.25 gives
        // 3.50. A negative input floors away from zero: -0.10 gives -0.25 with a remainder of
        // 0.15.
        var result = Math.Floor(input / 0.25M) * 0.25M;
        // The remainder therefore lies between 0 and 0.24; in the example, 3.68 - 3.50 = 0.18.
        var remainder = input - result;

        // The rounded-down value goes back through the ref parameter and the remainder through the
        // return value, so callers copy the local back into the property themselves.
        Value = result;

        return Math.Round(remainder, 2);
    }

    /// <summary>
    /// Calculates the value to complete the next quarter from remainder (before rounding)
    /// </summary>
    private decimal QuarterRoundUp(decimal remainder, ref decimal value)
    {
        // A zero remainder needs no fill, returns 0 and leaves value unchanged.
        if (remainder == 0) return 0.0M;

        // The fill is the gap to the next quarter: a remainder of 0.18 gives 0.07.
        var result = 0.25M - remainder;
        // Adds back the remainder plus the fill, which together make a full 0.25. So 3.50 becomes
        // 3.75, the original 3.68 lifted to the next quarter.
        value += remainder + result;
        return result;
    }

    /// <summary>
    /// Calculates the SbB hours templates field data
    /// </summary>
    internal void Calculate(bool settleLastTransferBalance, bool isLastMonthOfYear)
    {
        // Filling up to full quarters happens only when settling is requested and it is the last
        // month of the year. Otherwise remainders are carried forward.
        var roundUpRemainder = settleLastTransferBalance && isLastMonthOfYear;

        // The legacy path ignores roundUpRemainder, so in that path Calculate assigns none of the
        // ...Fill properties.
        if (Version.UseSecondLineDoppelbetreuung)
        {
            CalculateInternalLegacy();
        }
        else
        {
            CalculateInternal(roundUpRemainder, isLastMonthOfYear);
        }

        // Comments run after either path because they read the final rounded hours and remainders.
        // Calculate adds carry-overs to the hour properties in place, so it is meant to run once,
        // after ReadValues and after the carry-over properties have been set.
        GenerateComments(roundUpRemainder);
    }

    /// <summary>
    /// New (corrected) Calculations (moving raw Intersected Hours into AusbBgl, adding the SuF calculation, where we need the result immediately)
    /// </summary>
    private void CalculateInternal(bool roundUpRemainder, bool isLastMonthOfYear)
    {
        #region SuF

        // Keeps the SuF hours as entered, before any carry-over, for SufHoursCalculated when
        // rounding is off.
        RawSufHours = SufHours;

        // SuF is only rounded down here, even when roundUpRemainder is set. Its remainder becomes
        // NextSufHoursTransferBalance, which the details label as going into a compensation
        // payment in the last month. Example: 2.10 + 0.20 = 2.30 gives 2.25, with 0.05 carried.
        SufHours += PreviousSufHoursTransferBalance;
        var sufHours = SufHours;
        NextSufHoursTransferBalance = QuarterRoundDown(ref sufHours);
        SufHours = sufHours;

        #endregion

        // Taken before any column is modified. The detail rows later add the carry-over and twice
        // the joint hours to it.
        UnmodifiedSbbHours = Math.Round(EducationSupportHours, 2) + Math.Round(SocialEducationHours, 2);

        // This path keeps no separate remainder for joint (intersected) hours. A carried joint
        // remainder is therefore folded into the SbB-Ab carry-over, and the AG-contact one
        // likewise.
        PrevEducationSupportHoursRemainder += PrevIntersectedHoursRemainder;
        PrevEducationSupportAgContactHoursRemainder += PrevIntersectedAgContactHoursRemainder;

        // Soz-Päd calculation with AG cols
        SocialEducationHours += PrevSocialEducationHoursRemainder;
        // Joint hours are added to the social-education column here and again to the
        // training-support column below, so they count in both. This is why the detail rows show 2
        // * IntersectedHours.
        SocialEducationHours += IntersectedHours;
        var sumSE = SocialEducationHours;
        // Example: 1.30 entered, 0.05 carried and 0.20 joint give 1.55, rounded down to 1.50 with
        // a remainder of 0.05. With roundUpRemainder, a fill of 0.20 lifts it to 1.75.
        SocialEducationHoursRemainder = QuarterRoundDown(ref sumSE);
        if (roundUpRemainder) SocialEducationHoursRemainderFill = QuarterRoundUp(SocialEducationHoursRemainder, ref sumSE);
        SocialEducationHours = sumSE;

        // Soz-Päd AG Kontakt calculation
        SocialEducationAgContactHours += PrevSocialEducationAgContactHoursRemainder;
        // The joint AG-contact hours likewise go into both AG-contact columns. Their remainders
        // are kept in their own properties but are not part of NextSbbHoursTransferBalance.
        SocialEducationAgContactHours += IntersectedAgContactHours;
        var sumSEC = SocialEducationAgContactHours;

        SocialEducationAgContactHoursRemainder = QuarterRoundDown(ref sumSEC);
        if (roundUpRemainder) SocialEducationAgContactHoursRemainderFill = QuarterRoundUp(SocialEducationAgContactHoursRemainder, ref sumSEC);
        SocialEducationAgContactHours = sumSEC;

        // AusbBegl calculation with AG cols
        EducationSupportHours += PrevEducationSupportHoursRemainder;
        // Example: 2.00 entered, 0 carried and 0.20 joint give 2.20, which becomes 2.00 with a
        // remainder of 0.20, or 2.25 after a 0.05 fill.
        EducationSupportHours += IntersectedHours;
        var sumEB = EducationSupportHours;

        EducationSupportHoursRemainder = QuarterRoundDown(ref sumEB);
        if (roundUpRemainder) EducationSupportHoursRemainderFill = QuarterRoundUp(EducationSupportHoursRemainder, ref sumEB);
        EducationSupportHours = sumEB;

        // AusbBegl AG Kontakt calculation
        EducationSupportAgContactHours += PrevEducationSupportAgContactHoursRemainder;
        EducationSupportAgContactHours += IntersectedAgContactHours;
        var sumEBC = EducationSupportAgContactHours;

        EducationSupportAgContactHoursRemainder = QuarterRoundDown(ref sumEBC);
        if (roundUpRemainder) EducationSupportAgContactHoursRemainderFill = QuarterRoundUp(EducationSupportAgContactHoursRemainder, ref sumEBC);
        EducationSupportAgContactHours = sumEBC;

        // Calculate SbB Summary
        SbbHours = EducationSupportHours + SocialEducationHours;

        // SbbHours, set just above, is the sum of the two rounded main columns: from the examples,
        // 1.50 + 2.00 = 3.50. The carry-over sums their remainders, 0.05 + 0.20 = 0.25. With
        // fills, SbbHours would be 1.75 + 2.25 = 4.00, while this carry-over still holds the
        // unfilled remainders.
        NextSbbHoursTransferBalance = SocialEducationHoursRemainder + EducationSupportHoursRemainder;

        // Details are built last because they print the final rounded values and remainders.
        GenerateHoursDetails(roundUpRemainder, isLastMonthOfYear);
    }

    private void GenerateHoursDetails(bool remainderRoundedUp, bool isLastMonthOfYear)
    {
        // SuF details are built only when rounding is on; otherwise SufHoursDetails is not
        // assigned here.
        if (RoundSufHours)
        {
            // Entered hours are read from OriginalItem because the SufHours property already holds
            // the rounded total. With 0.20 carried and 2.10 entered, the rows run 0.20, +2.10,
            // 2.30, 2.30, -0.05 and end at 2.25.
            SufHoursDetails = new[] {
                new CalculationDetailModel(String.Empty, PreviousSufHoursTransferBalance, "Übertrag aus Vormonat"),
                new CalculationDetailModel("+", OriginalItem.SufHours, "geleistete Stunden (SuF)"),
                new CalculationDetailResultModel(OriginalItem.SufHours + PreviousSufHoursTransferBalance, "Zwischenergebnis (SuF)"),
                new CalculationDetailModel(String.Empty, OriginalItem.SufHours + PreviousSufHoursTransferBalance, "Stunden (SuF)"),
                new CalculationDetailModel("-", NextSufHoursTransferBalance, isLastMonthOfYear ? "Übertrag in Ausgleichszahlung" : "Übertrag in Folgemonat"),
                new CalculationDetailResultModel(SufHours, "Ergebnis"),
            };
        }

        // The first block lists the two per-column carry-overs but shows
        // PreviousSbbHoursTransferBalance as their total, a value Calculate does not assign. The
        // intermediate result adds the unmodified hours and twice the joint hours.
        SbbHoursDetails = new[] {
            new CalculationDetailModel(String.Empty, PrevEducationSupportHoursRemainder, "Übertrag Vormonat (SbB-Ab)"),
            new CalculationDetailModel("+", PrevSocialEducationHoursRemainder, "Übertrag Vormonat (SbB-sB)"),
            new CalculationDetailResultModel(PreviousSbbHoursTransferBalance, "Übertrag aus Vormonat"),

            new CalculationDetailModel(String.Empty, PreviousSbbHoursTransferBalance, "Übertrag aus Vormonat"),
            new CalculationDetailModel("+", OriginalItem.EducationSupportHours + OriginalItem.IntersectedHours, "geleistete Stunden (SbB-Ab)"),
            new CalculationDetailModel("+", OriginalItem.SocialEducationHours + OriginalItem.IntersectedHours, "geleistete Stunden (SbB-sB)"),
            new CalculationDetailResultModel(UnmodifiedSbbHours + PreviousSbbHoursTransferBalance + 2 * OriginalItem.IntersectedHours, "Zwischenergebnis (SbB)"),
        };

        // Without fill-up, the remainders are subtracted as carry-over. In the last month without
        // settling, they are labelled as rest rather than as a next-month transfer.
        if (!remainderRoundedUp)
        {
            SbbHoursDetails = SbbHoursDetails.Concat(
            [
                new CalculationDetailModel(String.Empty, EducationSupportHoursRemainder, isLastMonthOfYear ? "Rest (SbB-Ab)" : "Übertrag Folgemonat (SbB-Ab)"),
                new CalculationDetailModel("+", SocialEducationHoursRemainder, isLastMonthOfYear ? "Rest (SbB-sB)" : "Übertrag Folgemonat (SbB-sB)"),
                new CalculationDetailResultModel(NextSbbHoursTransferBalance, isLastMonthOfYear ? "Summe Rest" : "Übertrag in Folgemonat"),

                new CalculationDetailModel(String.Empty, UnmodifiedSbbHours + PreviousSbbHoursTransferBalance + 2 * OriginalItem.IntersectedHours, "Stunden (SbB)"),
                new CalculationDetailModel("-", NextSbbHoursTransferBalance, isLastMonthOfYear ? "Summe Rest" : "Übertrag in Folgemonat"),
                new CalculationDetailResultModel(SbbHours, "Ergebnis"),
            ]);
        }
        else
        {
            // With fill-up, the remainders are not subtracted. Each column's rest and its fill are
            // listed, and the starting hours plus both fills lead to SbbHours. Fill rows are
            // highlighted with the QlYellowLight brush.
            SbbHoursDetails = SbbHoursDetails.Concat(
            [
                new CalculationDetailModel(String.Empty, EducationSupportHoursRemainder, "Rest (SbB-Ab)"),
                new CalculationDetailModel("+", EducationSupportHoursRemainderFill, "Rundung letzter Monat (SbB-Ab)", App.GetBrush("QlYellowLight")),
                new CalculationDetailModel("+", SocialEducationHoursRemainder, "Rest (SbB-sB)"),
                new CalculationDetailModel("+", SocialEducationHoursRemainderFill, "Rundung letzter Monat (SbB-sB)", App.GetBrush("QlYellowLight")),
                new CalculationDetailResultModel(NextSbbHoursTransferBalance + EducationSupportHoursRemainderFill + SocialEducationHoursRemainderFill, "Summe Rest"),

                new CalculationDetailModel(String.Empty, UnmodifiedSbbHours + PreviousSbbHoursTransferBalance + 2 * OriginalItem.IntersectedHours, "Stunden (SbB)"),
                new CalculationDetailModel("+", EducationSupportHoursRemainderFill + SocialEducationHoursRemainderFill, "Summe Rundung letzter Monat", App.GetBrush("QlYellowLight")),
                new CalculationDetailResultModel(SbbHours, "Ergebnis"),
            ]);
        }

        // Each per-column block follows one pattern: carry-in plus entered plus joint hours, then
        // either minus the remainder or plus the fill, ending at the column's final value.
        EducationSupportHoursDetails = new[] {
            new CalculationDetailModel(String.Empty, PrevEducationSupportHoursRemainder, "Übertrag aus Vormonat"),
            new CalculationDetailModel("+", OriginalItem.EducationSupportHours + OriginalItem.IntersectedHours, "geleistete Stunden (SbB-Ab)"),
            new CalculationDetailResultModel(OriginalItem.EducationSupportHours + PrevEducationSupportHoursRemainder + OriginalItem.IntersectedHours, "Zwischenergebnis (SbB-Ab)"),
            new CalculationDetailModel(String.Empty, OriginalItem.EducationSupportHours + PrevEducationSupportHoursRemainder + OriginalItem.IntersectedHours, "Stunden (SbB-Ab)"),
        };

        if (!remainderRoundedUp)
        {
            EducationSupportHoursDetails = EducationSupportHoursDetails.Concat(
            [
                new CalculationDetailModel("-", EducationSupportHoursRemainder, isLastMonthOfYear ? "Rest" : "Übertrag in Folgemonat"),
                new CalculationDetailResultModel(EducationSupportHours, "Ergebnis")
            ]);
        }
        else
        {
            EducationSupportHoursDetails = EducationSupportHoursDetails.Concat(
            [
                new CalculationDetailModel("+", EducationSupportHoursRemainderFill, "Rundung letzter Monat", App.GetBrush("QlYellowLight")),
                new CalculationDetailResultModel(EducationSupportHours, "Ergebnis")
            ]);
        }

        // AG-contact blocks use the joint AG-contact hours, matching CalculateInternal. These
        // columns do not feed the SbB total.
        EducationSupportAgContactHoursDetails = new[] {
            new CalculationDetailModel(String.Empty, PrevEducationSupportAgContactHoursRemainder, "Übertrag aus Vormonat"),
            new CalculationDetailModel("+", OriginalItem.EducationSupportAgContactHours + OriginalItem.IntersectedAgContactHours, "geleistete Stunden (SbB-Ab mit AG-Kt)"),
            new CalculationDetailResultModel(OriginalItem.EducationSupportAgContactHours + PrevEducationSupportAgContactHoursRemainder + OriginalItem.IntersectedAgContactHours, "Zwischenergebnis (SbB-Ab mit AG-Kt)"),
            new CalculationDetailModel(String.Empty, OriginalItem.EducationSupportAgContactHours + PrevEducationSupportAgContactHoursRemainder + OriginalItem.IntersectedAgContactHours, "Stunden (SbB-Ab mit AG-Kt)"),
        };

        if (!remainderRoundedUp)
        {
            EducationSupportAgContactHoursDetails = EducationSupportAgContactHoursDetails.Concat(
            [
                new CalculationDetailModel("-", EducationSupportAgContactHoursRemainder, isLastMonthOfYear ? "Rest" : "Übertrag in Folgemonat"),
                new CalculationDetailResultModel(EducationSupportAgContactHours, "Ergebnis")
            ]);
        }
        else
        {
            EducationSupportAgContactHoursDetails = EducationSupportAgContactHoursDetails.Concat(
            [
                new CalculationDetailModel("+", EducationSupportAgContactHoursRemainderFill, "Rundung letzter Monat", App.GetBrush("QlYellowLight")),
                new CalculationDetailResultModel(EducationSupportAgContactHours, "Ergebnis")
            ]);
        }

        SocialEducationHoursDetails = new[] {
            new CalculationDetailModel(String.Empty, PrevSocialEducationHoursRemainder, "Übertrag aus Vormonat"),
            new CalculationDetailModel("+", OriginalItem.SocialEducationHours + OriginalItem.IntersectedHours, "geleistete Stunden (SbB-sB)"),
            new CalculationDetailResultModel(OriginalItem.SocialEducationHours + PrevSocialEducationHoursRemainder + OriginalItem.IntersectedHours, "Zwischenergebnis (SbB-sB)"),
            new CalculationDetailModel(String.Empty, OriginalItem.SocialEducationHours + PrevSocialEducationHoursRemainder + OriginalItem.IntersectedHours, "Stunden (SbB-sB)"),
        };

        if (!remainderRoundedUp)
        {
            SocialEducationHoursDetails = SocialEducationHoursDetails.Concat(
            [
                new CalculationDetailModel("-", SocialEducationHoursRemainder, isLastMonthOfYear ? "Rest" : "Übertrag in Folgemonat"),
                new CalculationDetailResultModel(SocialEducationHours, "Ergebnis")
            ]);
        }
        else
        {
            SocialEducationHoursDetails = SocialEducationHoursDetails.Concat(
            [
                new CalculationDetailModel("+", SocialEducationHoursRemainderFill, "Rundung letzter Monat", App.GetBrush("QlYellowLight")),
                new CalculationDetailResultModel(SocialEducationHours, "Ergebnis")
            ]);
        }

        SocialEducationAgContactHoursDetails = new[] {
            new CalculationDetailModel(String.Empty, PrevSocialEducationAgContactHoursRemainder, "Übertrag aus Vormonat"),
            new CalculationDetailModel("+", OriginalItem.SocialEducationAgContactHours + OriginalItem.IntersectedAgContactHours, "geleistete Stunden (SbB-sB mit AG-Kt)"),
            new CalculationDetailResultModel(OriginalItem.SocialEducationAgContactHours + PrevSocialEducationAgContactHoursRemainder + OriginalItem.IntersectedAgContactHours, "Zwischenergebnis (SbB-sB mit AG-Kt)"),
            new CalculationDetailModel(String.Empty, OriginalItem.SocialEducationAgContactHours + PrevSocialEducationAgContactHoursRemainder + OriginalItem.IntersectedAgContactHours, "Stunden (SbB-sB mit AG-Kt)"),
        };

        if (!remainderRoundedUp)
        {
            SocialEducationAgContactHoursDetails = SocialEducationAgContactHoursDetails.Concat(
            [
                new CalculationDetailModel("-", SocialEducationAgContactHoursRemainder, isLastMonthOfYear ? "Rest" : "Übertrag in Folgemonat"),
                new CalculationDetailResultModel(SocialEducationAgContactHours, "Ergebnis")
            ]);
        }
        else
        {
            SocialEducationAgContactHoursDetails = SocialEducationAgContactHoursDetails.Concat(
            [
                new CalculationDetailModel("+", SocialEducationAgContactHoursRemainderFill, "Rundung letzter Monat", App.GetBrush("QlYellowLight")),
                new CalculationDetailResultModel(SocialEducationAgContactHours, "Ergebnis")
            ]);
        }
    }

    private void CalculateInternalLegacy()
    {
        #region SuF

        RawSufHours = SufHours;

        SufHours += PreviousSufHoursTransferBalance;
        var sufHours = SufHours;
        NextSufHoursTransferBalance = QuarterRoundDown(ref sufHours);
        SufHours = sufHours;

        UnmodifiedSbbHours = Math.Round(EducationSupportHours, 2) + Math.Round(SocialEducationHours, 2);

        #endregion

        #region SbB old (incorrect) Calculations

        #region Intersected

        // Here joint hours form their own column with their own carry-over and quarter rounding,
        // instead of being added to both main columns.
        IntersectedHours += PrevIntersectedHoursRemainder;
        var sumIH = IntersectedHours;
        // Example: 0.60 joint hours with 0.10 carried give 0.70, of which 0.50 is kept and 0.20 is
        // carried.
        IntersectedHoursRemainder = QuarterRoundDown(ref sumIH);
        IntersectedHours = sumIH;

        IntersectedAgContactHours += PrevIntersectedAgContactHoursRemainder;
        var sumIHC = IntersectedAgContactHours;
        IntersectedAgContactHoursRemainder = QuarterRoundDown(ref sumIHC);
        IntersectedAgContactHours = sumIHC;

        #endregion



        #region Soz-Päd

        // The main columns are rounded without the joint hours and without any fill-up, even in
        // the last month.
        SocialEducationHours += PrevSocialEducationHoursRemainder;
        var sumSE = SocialEducationHours;
        SocialEducationHoursRemainder = QuarterRoundDown(ref sumSE);
        SocialEducationHours = sumSE;

        SocialEducationAgContactHours += PrevSocialEducationAgContactHoursRemainder;
        var sumSEC = SocialEducationAgContactHours;
        SocialEducationAgContactHoursRemainder = QuarterRoundDown(ref sumSEC);
        SocialEducationAgContactHours = sumSEC;

        #endregion

        #region AusbBegl

        EducationSupportHours += PrevEducationSupportHoursRemainder;
        var sumEB = EducationSupportHours;
        EducationSupportHoursRemainder = QuarterRoundDown(ref sumEB);
        EducationSupportHours = sumEB;

        EducationSupportAgContactHours += PrevEducationSupportAgContactHoursRemainder;
        var sumEBC = EducationSupportAgContactHours;
        EducationSupportAgContactHoursRemainder = QuarterRoundDown(ref sumEBC);
        EducationSupportAgContactHours = sumEBC;

        #endregion

        // Joint hours count once in SbbHours, for example 2.00 + 1.50 + 0.50 = 4.00, whereas the
        // current path counts them in both columns.
        SbbHours = EducationSupportHours + SocialEducationHours + IntersectedHours;

        // Joint hours are added to the training-support columns only after SbbHours is summed. The
        // displayed SbB-Ab value then includes them without counting them twice in the total.
        EducationSupportHours += IntersectedHours;
        EducationSupportAgContactHours += IntersectedAgContactHours;

        // The joint-hours remainder joins the two column remainders in the carry-over.
        NextSbbHoursTransferBalance = SocialEducationHoursRemainder + EducationSupportHoursRemainder + IntersectedHoursRemainder;

        #endregion

        GenerateHoursDetailsLegacy();
    }

    private void GenerateHoursDetailsLegacy()
    {
        if (RoundSufHours)
        {
            // No last-month wording is used here; the SuF transfer is always labelled as a
            // next-month carry-over.
            SufHoursDetails = new[] {
                new CalculationDetailModel(String.Empty, PreviousSufHoursTransferBalance, "Übertrag aus Vormonat"),
                new CalculationDetailModel("+", OriginalItem.SufHours, "geleistete Stunden (SuF)"),
                new CalculationDetailResultModel(OriginalItem.SufHours + PreviousSufHoursTransferBalance, "Zwischenergebnis (SuF)"),
                new CalculationDetailModel(String.Empty, OriginalItem.SufHours + PreviousSufHoursTransferBalance, "Stunden (SuF)"),
                new CalculationDetailModel("-", NextSufHoursTransferBalance, "Übertrag in Folgemonat"),
                new CalculationDetailResultModel(SufHours, "Ergebnis"),
            };
        }

        // Joint hours appear as a third term in each block and are counted once, matching
        // CalculateInternalLegacy.
        SbbHoursDetails = new[] {
            new CalculationDetailModel(String.Empty, PrevEducationSupportHoursRemainder, "Übertrag Vormonat (SbB-Ab)"),
            new CalculationDetailModel ("+", PrevSocialEducationHoursRemainder, "Übertrag Vormonat (SbB-sB)"),
            new CalculationDetailModel ("+", PrevIntersectedHoursRemainder, "Übertrag Vormonat (Doppelbetreuung SbB-Ab/sB)"),

            new CalculationDetailResultModel(PreviousSbbHoursTransferBalance, "Übertrag aus Vormonat"),

            new CalculationDetailModel(String.Empty, PreviousSbbHoursTransferBalance, "Übertrag aus Vormonat"),
            new CalculationDetailModel("+", OriginalItem.EducationSupportHours, "geleistete Stunden (SbB-Ab)"),
            new CalculationDetailModel("+", OriginalItem.SocialEducationHours, "geleistete Stunden (SbB-sB)"),
            new CalculationDetailModel("+", OriginalItem.IntersectedHours, "Doppelbetreuung (SbB-Ab/sB)"),

            new CalculationDetailResultModel(UnmodifiedSbbHours + PreviousSbbHoursTransferBalance + OriginalItem.IntersectedHours, "Zwischenergebnis (SbB)"),

            new CalculationDetailModel(String.Empty, EducationSupportHoursRemainder, "Übertrag Folgemonat (SbB-Ab)"),
            new CalculationDetailModel ("+", SocialEducationHoursRemainder, "Übertrag Folgemonat (SbB-sB)"),
            new CalculationDetailModel ("+", IntersectedHoursRemainder, "Übertrag Folgemonat (Doppelbetreuung SbB-Ab/sB)"),

            new CalculationDetailResultModel(NextSbbHoursTransferBalance, "Übertrag in Folgemonat"),

            new CalculationDetailModel(String.Empty, UnmodifiedSbbHours + PreviousSbbHoursTransferBalance + OriginalItem.IntersectedHours, "Stunden (SbB)"),
            new CalculationDetailModel("-", NextSbbHoursTransferBalance, "Übertrag in Folgemonat"),
            new CalculationDetailResultModel(SbbHours, "Ergebnis"),
        };

        #region Legacy Doppelbetreuung (Sep. - Dez. 24 SL-Format)

        // The SbB-Ab blocks merge joint hours and their carry-over into the column and subtract
        // both remainders, because the legacy calculation added the rounded joint hours to this
        // column after rounding.
        EducationSupportHoursDetails = new[] {
            new CalculationDetailModel(String.Empty, PrevEducationSupportHoursRemainder, "Übertrag Vormonat (SbB-Ab)"),
            new CalculationDetailModel ("+", PrevIntersectedHoursRemainder, "Übertrag Vormonat (Doppelbetreuung)"),
            new CalculationDetailResultModel(PrevEducationSupportHoursRemainder + PrevIntersectedHoursRemainder, "Übertrag aus Vormonat"),

            new CalculationDetailModel(String.Empty, PrevEducationSupportHoursRemainder + PrevIntersectedHoursRemainder, "Übertrag aus Vormonat"),
            new CalculationDetailModel("+", OriginalItem.IntersectedHours, "Doppelbetreuung"),
            new CalculationDetailModel("+", OriginalItem.EducationSupportHours, "geleistete Stunden (SbB-Ab)"),

            new CalculationDetailResultModel(
                (OriginalItem.EducationSupportHours + PrevEducationSupportHoursRemainder
                   + PrevIntersectedHoursRemainder + OriginalItem.IntersectedHours
                ),
                "Zwischenergebnis (SbB-Ab)"),

            new CalculationDetailModel(String.Empty,
                OriginalItem.EducationSupportHours + PrevEducationSupportHoursRemainder
                + PrevIntersectedHoursRemainder + OriginalItem.IntersectedHours, "Stunden (SbB-Ab)"),

            new CalculationDetailModel("-", EducationSupportHoursRemainder, "Übertrag in Folgemonat"),
            new CalculationDetailModel ("-", IntersectedHoursRemainder, "Übertrag Folgemonat (Doppelbetreuung)"),
            new CalculationDetailResultModel(EducationSupportHours, "Ergebnis")
        };
        EducationSupportAgContactHoursDetails = new[] {
            new CalculationDetailModel(String.Empty, PrevEducationSupportAgContactHoursRemainder, "Übertrag Vormonat (SbB-Ab mit AG-Kt)"),
            new CalculationDetailModel ("+", PrevIntersectedAgContactHoursRemainder, "Übertrag Vormonat (Doppelbetreuung)"),
            new CalculationDetailResultModel(PrevEducationSupportAgContactHoursRemainder + PrevIntersectedAgContactHoursRemainder, "Übertrag aus Vormonat"),

            new CalculationDetailModel(String.Empty, PrevEducationSupportAgContactHoursRemainder + PrevIntersectedAgContactHoursRemainder, "Übertrag aus Vormonat"),
            new CalculationDetailModel("+", OriginalItem.IntersectedAgContactHours, "Doppelbetreuung"),
            new CalculationDetailModel("+", OriginalItem.EducationSupportAgContactHours, "geleistete Stunden (SbB-Ab mit AG-Kt)"),

            new CalculationDetailResultModel(
                (OriginalItem.EducationSupportAgContactHours + PrevEducationSupportAgContactHoursRemainder
                   + PrevIntersectedAgContactHoursRemainder + OriginalItem.IntersectedAgContactHours
                ),
                "Zwischenergebnis (SbB-Ab mit AG-Kt)"),

            new CalculationDetailModel(String.Empty,
                OriginalItem.EducationSupportAgContactHours + PrevEducationSupportAgContactHoursRemainder
                + PrevIntersectedAgContactHoursRemainder + OriginalItem.IntersectedAgContactHours, "Stunden (SbB-Ab mit AG-Kt)"),

            new CalculationDetailModel("-", EducationSupportAgContactHoursRemainder, "Übertrag in Folgemonat"),
            new CalculationDetailModel("-", IntersectedAgContactHoursRemainder, "Übertrag Folgemonat (Doppelbetreuung)"),
            new CalculationDetailResultModel(EducationSupportAgContactHours, "Ergebnis")
        };

        // The social-education blocks have no joint-hours terms, because the legacy path never
        // adds joint hours to this column.
        SocialEducationHoursDetails = new[] {
            new CalculationDetailModel(String.Empty, PrevSocialEducationHoursRemainder, "Übertrag Vormonat (SbB-sB)"),
            new CalculationDetailResultModel(PrevSocialEducationHoursRemainder, "Übertrag aus Vormonat"),

            new CalculationDetailModel(String.Empty, PrevSocialEducationHoursRemainder, "Übertrag aus Vormonat"),
            new CalculationDetailModel("+", OriginalItem.SocialEducationHours, "geleistete Stunden (SbB-sB)"),

            new CalculationDetailResultModel(
                (OriginalItem.SocialEducationHours + PrevSocialEducationHoursRemainder),
                "Zwischenergebnis (SbB-sB)"),

            new CalculationDetailModel(String.Empty,
                OriginalItem.SocialEducationHours + PrevSocialEducationHoursRemainder, "Stunden (SbB-sB)"),

            new CalculationDetailModel("-", SocialEducationHoursRemainder, "Übertrag in Folgemonat"),
            new CalculationDetailResultModel(SocialEducationHours, "Ergebnis")
        };
        SocialEducationAgContactHoursDetails = new[] {
            new CalculationDetailModel(String.Empty, PrevSocialEducationAgContactHoursRemainder, "Übertrag Vormonat (SbB-sB mit AG-Kt)"),
            new CalculationDetailResultModel(PrevSocialEducationAgContactHoursRemainder, "Übertrag aus Vormonat"),

            new CalculationDetailModel(String.Empty, PrevSocialEducationAgContactHoursRemainder, "Übertrag aus Vormonat"),
            new CalculationDetailModel("+", OriginalItem.SocialEducationAgContactHours, "geleistete Stunden (SbB-sB mit AG-Kt)"),

            new CalculationDetailResultModel(
                (OriginalItem.SocialEducationAgContactHours + PrevSocialEducationAgContactHoursRemainder),
                "Zwischenergebnis (SbB-sB mit AG-Kt)"),

            new CalculationDetailModel(String.Empty,
                OriginalItem.SocialEducationAgContactHours + PrevSocialEducationAgContactHoursRemainder, "Stunden (SbB-sB mit AG-Kt)"),

            new CalculationDetailModel("-", SocialEducationAgContactHoursRemainder, "Übertrag in Folgemonat"),
            new CalculationDetailResultModel(SocialEducationAgContactHours, "Ergebnis")
        };

        #endregion
    }

    /// <summary>
    /// Generates the comment text of the participant entry
    /// </summary>
    private void GenerateComments(bool roundUpRemainder)
    {
        var comments = new List<string>();

        // The joint-care note is written only in the current path; the legacy layout already lists
        // joint hours in its own detail rows.
        if (!Version.UseSecondLineDoppelbetreuung)
        {
            // Works on a copy and discards the remainder, so IntersectedHours itself stays as
            // read. For example, 0.60 is reported as 0.50 Std.
            var intersectedHours = IntersectedHours;
            QuarterRoundDown(ref intersectedHours);
            if (intersectedHours > 0M) comments.Add($"Doppelbetreuung von {intersectedHours:N2} Std.");
        }

        if (IsAdditionalSozPädEntry)
        {
            // The text form is chosen through SelectCase from
            // OriginalItem.IntersectedSozPädEntryCount. The minutes use SocialEducationHours after
            // rounding, so 0.75 hours gives 45.00 minutes.
            var plural = OriginalItem.IntersectedSozPädEntryCount.SelectCase(["", "{} Gespräch", "{} Gespräche"]);
            comments.Add($"{plural} ({(SocialEducationHours * 60)} Min.) gemeinsam mit Ausbildungsbegl. und Soz-Päd.");
        }

        // Group lines come before the unprovided-hours and carry-over lines, which fixes their
        // order in the final text.
        comments.AddRange(GetGroupComments("sozialpädagogische Betreuung"));

        var unprovidedComment = GetUnprovidedComment();
        if (unprovidedComment != null) comments.Add(unprovidedComment);

        var usedRemainderComment = GetUsedRemainderComment(roundUpRemainder);
        if (usedRemainderComment != null) comments.Add(usedRemainderComment);

        // When there is nothing to say, Comment keeps the value read in ReadValues instead of
        // being cleared.
        if (comments.Any())
        {
            Comment = comments.ConcatString(Environment.NewLine);
        }
    }

    private string GetUsedRemainderComment(bool roundUpRemainder)
    {
        string usedRemainderComment = null;

        // Used carry-over is how much the remainder shrank this month, clamped at zero. For
        // example, 0.20 carried in with 0.05 left gives 0.15 billed, and a remainder that grew
        // gives 0.
        decimal diffUsedEducationSupportRemainder = Math.Max(PrevEducationSupportHoursRemainder - EducationSupportHoursRemainder, 0M);
        decimal diffUsedSocialEducationRemainder = Math.Max(PrevSocialEducationHoursRemainder - SocialEducationHoursRemainder, 0M);

        // Each text stays null unless some carry-over of that column was used; amounts are
        // formatted with two decimals in the current culture.
        var educationSupportRemainderComment = diffUsedEducationSupportRemainder > 0M ? $"SbB-Ab: Übertrag aus Vormonaten: {PrevEducationSupportHoursRemainder:N2} Std. ({diffUsedEducationSupportRemainder:N2} Std. abgerechnet)" : null;
        var socialEducationRemainderComment = diffUsedSocialEducationRemainder > 0M ? $"SbB-sB: Übertrag aus Vormonaten: {PrevSocialEducationHoursRemainder:N2} Std. ({diffUsedSocialEducationRemainder:N2} Std. abgerechnet)" : null;

        // In the settling month, each column also reports its rest and the full quarter it was
        // filled up to, the remainder plus the fill, for example 0.05 + 0.20 = 0.25.
        if (roundUpRemainder)
        {
            if (EducationSupportHoursRemainder > 0M)
            {
                if (educationSupportRemainderComment != null) educationSupportRemainderComment += Environment.NewLine;
                educationSupportRemainderComment += $"SbB-Ab Differenz aus Vormonaten: {EducationSupportHoursRemainder:N2} Std. (mit  {EducationSupportHoursRemainder + EducationSupportHoursRemainderFill:N2} Std. ausgeglichen)";
            }

            if (SocialEducationHoursRemainder > 0M)
            {
                if (socialEducationRemainderComment != null) socialEducationRemainderComment += Environment.NewLine;
                socialEducationRemainderComment += $"SbB-sB Differenz aus Vormonaten: {SocialEducationHoursRemainder:N2} Std. (mit {SocialEducationHoursRemainder + SocialEducationHoursRemainderFill:N2} Std. ausgeglichen)";
            }

            // In the settling month a column is listed whenever it had carry-over in or rest out,
            // not only when carry-over was used. When both columns qualify, their texts are joined
            // by a line break.
            var showEducationSupport = diffUsedEducationSupportRemainder > 0M || PrevEducationSupportHoursRemainder > 0M || EducationSupportHoursRemainder > 0M;
            var showSocialEducation = diffUsedSocialEducationRemainder > 0M || PrevSocialEducationHoursRemainder > 0M || SocialEducationHoursRemainder > 0M;

            if (showEducationSupport && showSocialEducation)
            {
                usedRemainderComment = educationSupportRemainderComment + Environment.NewLine + socialEducationRemainderComment;
            }
            else if (showEducationSupport)
            {
                usedRemainderComment = educationSupportRemainderComment;
            }
            else if (showSocialEducation)
            {
                usedRemainderComment = socialEducationRemainderComment;
            }
        }
        else
        {
            // Outside the settling month, only columns with used carry-over are listed, joined by
            // a line break when both are.
            if (diffUsedEducationSupportRemainder > 0M && diffUsedSocialEducationRemainder > 0M)
            {
                usedRemainderComment = educationSupportRemainderComment + Environment.NewLine + socialEducationRemainderComment;
            }
            else if (diffUsedEducationSupportRemainder > 0M)
            {
                usedRemainderComment = educationSupportRemainderComment;
            }
            else if (diffUsedSocialEducationRemainder > 0M)
            {
                usedRemainderComment = socialEducationRemainderComment;
            }
        }

        return usedRemainderComment;
    }

    /// <summary>
    /// Generates a comment list each listing hourly entries when multiple mentees are part of a group LBR  (group mentoring)
    /// </summary>
    private IEnumerable<string> GetGroupComments(string Type)
    {
        var result = new List<string>();
        // A null grouping and an empty grouping both yield no lines.
        if (GroupMentoring?.Any() == true)
        {
            foreach (var Group in GroupMentoring)
            {
                // For each entry, the key times LbrAnzahl is rounded to a whole number and
                // multiplied by the duration, with a missing duration counting as 0. For example,
                // key 3, LbrAnzahl 0.34 and 1.5 hours give round(1.02) = 1, so 1.5 hours.
                // LbrAnzahl must have a value, since .Value is read unconditionally.
                var hours = Group.Sum(x => Math.Round(Group.Key * x.LbrAnzahl.Value, 0) * (x.DauerStunden ?? 0d));
                result.Add($"{hours:N2} Std. {Type} mit {Group.Key} Teilnehmenden");
            }
        }
        return result;
    }

    private string GetUnprovidedComment()
    {
        string unprovidedComment = null;

        // Unprovided hours count as partial when they differ from the final rounded hours by more
        // than 0.0001. The text then carries the unprovided amount: 2.00 unprovided against 3.50
        // SbB gives 'anteilig 2.00 Std.'.
        var hasUnmodifiedSbbHours = Math.Abs(UnprovidedSbbHours - SbbHours) > 0.0001M;
        var hasUnmodifiedSufHours = Math.Abs(UnprovidedSufHours - SufHours) > 0.0001M;

        var sbbPartly = hasUnmodifiedSbbHours ? $"anteilig {UnprovidedSbbHours:N2} Std. " : "";
        var sufPartly = hasUnmodifiedSufHours ? $"anteilig {UnprovidedSufHours:N2} Std. " : "";

        // Zero means nothing is unprovided for that kind. When both kinds are non-zero, one
        // combined text is built, and its wording depends on which of them is partial.
        if (UnprovidedSbbHours != 0M && UnprovidedSufHours != 0M)
        {
            // When both equal their final hours, the whole amount counts, so no figures are
            // printed.
            if (!hasUnmodifiedSbbHours && !hasUnmodifiedSufHours)
                unprovidedComment = "anrechenbar (Auftragnehmer hat Ausfall nicht zu vertreten)";
            else if (!hasUnmodifiedSbbHours)
                unprovidedComment = "SuF " + sufPartly + "anrechenbar\nSbB anrechenbar\n(Auftragnehmer hat Ausfall nicht zu vertreten)";
            else if (!hasUnmodifiedSufHours)
                unprovidedComment = "SbB " + sbbPartly + "anrechenbar\nSuF anrechenbar\n(Auftragnehmer hat Ausfall nicht zu vertreten)";
            else
                unprovidedComment = $"SuF {sufPartly}und SbB {sbbPartly}anrechenbar (Auftragnehmer hat Ausfall nicht zu vertreten)";
        }
        else if (UnprovidedSbbHours != 0M)
        {
            // When only SbB is unprovided, the text starts with the partial amount if there is
            // one, for example 'anteilig 2.00 Std. anrechenbar (...)'.
            unprovidedComment = sbbPartly + "anrechenbar (Auftragnehmer hat Ausfall nicht zu vertreten)";
        }
        else if (UnprovidedSufHours != 0M)
        {
            unprovidedComment = sufPartly + "anrechenbar (Auftragnehmer hat Ausfall nicht zu vertreten)";
        }
        return unprovidedComment;
    }

    #endregion

    #region Protected abstract Methods

    public override void ReadValues(SbbTnModel Item)
    {
        // A null model leaves every property as it was.
        if (Item == null)
        {
            return;
        }

        // Carry-over inputs, transfer balances and computed remainders are not read here; they are
        // set separately before Calculate.
        AbrechnungTnIds = Item.AbrechnungTnIds;
        AbrechnungId = Item.AbrechnungId;
        TeilnahmeverlaufId = Item.TeilnahmeverlaufId;
        IsAdditionalSozPädEntry = Item.IsAdditionalSozPädEntry;

        Name = Item.Name;
        Teilnahmezeitraum = Item.Teilnahmezeitraum;
        Lastname = Item.Lastname;
        Firstname = Item.Firstname;
        Birthday = Item.Birthday;
        ClientNumber = Item.ClientNumber;
        IsActiveOnceInPeriod = Item.IsActiveOnceInPeriod;
        // Setting SufHours and SbbHours here also raises the derived notifications for
        // SufHoursCalculated and ShowInReport.
        SufHours = Item.SufHours;
        SbbHours = Item.SbbHours;
        EducationSupportHours = Item.EducationSupportHours;
        EducationSupportAgContactHours = Item.EducationSupportAgContactHours;
        SocialEducationHours = Item.SocialEducationHours;
        SocialEducationAgContactHours = Item.SocialEducationAgContactHours;
        IntersectedHours = Item.IntersectedHours;
        IntersectedAgContactHours = Item.IntersectedAgContactHours;
        GroupMentoring = Item.GroupMentoring;
        UnprovidedSbbHours = Item.UnprovidedSbbHours;
        UnprovidedSufHours = Item.UnprovidedSufHours;
        Comment = Item.Comment;
    }

    /// <summary>
    /// Writes back only the names, birthday, client number, hour columns, unprovided hours and
    /// Comment. Ids, flags, Name, the period, joint hours and group data are not written. If
    /// Calculate has run, the hour columns written are the carried and rounded values, not the
    /// hours as read.
    /// </summary>
    public override void WriteValues(SbbTnModel Item)
    {
        // Each assignment is skipped when the values already match, so an unchanged field gets no
        // setter call. Decimals compare by value, so 2.0 and 2.00 count as equal.
        if (!Equals(Lastname, Item.Lastname))
        {
            Item.Lastname = Lastname;
        }

        if (!Equals(Firstname, Item.Firstname))
        {
            Item.Firstname = Firstname;
        }

        if (!Equals(Birthday, Item.Birthday))
        {
            Item.Birthday = Birthday;
        }

        if (!Equals(ClientNumber, Item.ClientNumber))
        {
            Item.ClientNumber = ClientNumber;
        }

        if (!Equals(SufHours, Item.SufHours))
        {
            Item.SufHours = SufHours;
        }

        if (!Equals(SbbHours, Item.SbbHours))
        {
            Item.SbbHours = SbbHours;
        }

        if (!Equals(EducationSupportHours, Item.EducationSupportHours))
        {
            Item.EducationSupportHours = EducationSupportHours;
        }

        if (!Equals(EducationSupportAgContactHours, Item.EducationSupportAgContactHours))
        {
            Item.EducationSupportAgContactHours = EducationSupportAgContactHours;
        }

        if (!Equals(SocialEducationHours, Item.SocialEducationHours))
        {
            Item.SocialEducationHours = SocialEducationHours;
        }

        if (!Equals(SocialEducationAgContactHours, Item.SocialEducationAgContactHours))
        {
            Item.SocialEducationAgContactHours = SocialEducationAgContactHours;
        }

        if (!Equals(UnprovidedSbbHours, Item.UnprovidedSbbHours))
        {
            Item.UnprovidedSbbHours = UnprovidedSbbHours;
        }

        if (!Equals(UnprovidedSufHours, Item.UnprovidedSufHours))
        {
            Item.UnprovidedSufHours = UnprovidedSufHours;
        }

        if (!Equals(Comment, Item.Comment))
        {
            Item.Comment = Comment;
        }
    }

    #endregion
}
