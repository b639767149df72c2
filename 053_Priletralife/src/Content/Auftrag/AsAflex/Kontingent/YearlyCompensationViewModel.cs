/*
 * Builds a yearly compensation statement for a project. Header values are copied from the project
 * and the stored model, and Calculate turns each project order into a DebitorCompensationViewModel
 * built from the monthly contingents. When a previous year's compensation exists, each new
 * debitor's carried-over hours are seeded from it. Up to ten debitors fill the fixed slots
 * Debitor1 to Debitor10, and flat pass-through properties expose each slot's name, number,
 * contingent, carry-over and remainder. Every exported value carries ExcelCell or ExcelCellRange
 * attributes for two sheet layouts, one without and one with carry-over rows, and
 * SheetNameToIgnore names the layout to skip.
 */
using Priletra.life.Infrastructure;
using Raldero.Components.Attributes;
using Raldero.Components.BaseClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    // Ausgleichszahlung YearlyCompensationViewModel
    public class YearlyCompensationViewModel : SingleDataItemViewModel<YearlyCompensationModel>, ISupportsYearlyCompensation
    {
        /// <summary>
        /// Compensation of the preceding evaluation year, or null when there is none. Calculate
        /// reads its Debitors by position, so it must already have been calculated over an order
        /// list at least as long as this one.
        /// </summary>
        private readonly YearlyCompensationViewModel PreviousCompensation;
        public YearlyCompensationViewModel(YearlyCompensationModel originalItem, EvaluationYearModel year, ProjectViewModel project, YearlyCompensationViewModel previousCompensation)
        {
            // Project must be assigned before ReadValues, which reads VergabeNr, LosNr, LfdNr and
            // PricePerHour from it. Reversing these lines would throw for any non-null item.
            Project = project;
            EvaluationYear = year;
            PreviousCompensation = previousCompensation;
            OriginalItem = originalItem;        
            // Only header values are loaded here. The debitor slots stay empty until Calculate is
            // called with the monthly contingents.
            ReadValues(originalItem);
        }

        /// <summary>
        /// True as soon as at least one order of the project has TransferYearlyTransferBalance set.
        /// With no orders it is false.
        /// </summary>
        public bool TransferContingentRemainder => Project.Orders.Any(x => x.TransferYearlyTransferBalance);

        /// <summary>
        /// With carry-over this yields the plain Ausgleichszahlung sheet, otherwise the sheet with
        /// Übertrag. Each property below carries one attribute per sheet, so leaving one sheet out
        /// leaves one cell address per property.
        /// </summary>
        public string SheetNameToIgnore => TransferContingentRemainder ? "Ausgleichszahlung" : "Ausgleichszahlung mit Übertrag";

        /// <summary>
        /// Holds the debitors in the order of Project.Orders and is replaced as a whole on each
        /// Calculate. Its index is also the index used to look up the previous year's debitor.
        /// </summary>
        public DebitorCompensationViewModel[] Debitors
        {
            get => GetValue<DebitorCompensationViewModel[]>(nameof(Debitors));
            set => SetValue(value, nameof(Debitors));
        }
        /// <summary>
        /// Set to the first debitor by Calculate. Nothing here keeps it in step with later changes
        /// to Debitors.
        /// </summary>
        public DebitorCompensationViewModel SelectedDebitor
        {
            get => GetValue<DebitorCompensationViewModel>(nameof(SelectedDebitor));
            set => SetValue(value, nameof(SelectedDebitor));
        }

        /// <summary>
        /// Start and end of the period come from the stored model and sit at the same cells, F15
        /// and F16, in both layouts.
        /// </summary>
        [ExcelCell("F15", "Abrechnungszeitraum von", "Ausgleichszahlung")]
        [ExcelCell("F15", "Abrechnungszeitraum von", "Ausgleichszahlung mit Übertrag")]
        public DateTime StartDate
        {
            get => GetValue<DateTime>(nameof(StartDate));
            set => SetValue(value, nameof(StartDate));
        }
        [ExcelCell("F16", "Abrechnungszeitraum bis", "Ausgleichszahlung")]
        [ExcelCell("F16", "Abrechnungszeitraum bis", "Ausgleichszahlung mit Übertrag")]
        public DateTime EndDate
        {
            get => GetValue<DateTime>(nameof(EndDate));
            set => SetValue(value, nameof(EndDate));
        }

        /// <summary>
        /// These three numbers are taken from the project in ReadValues, not from the model, and
        /// share cells E3 to E5 in both layouts.
        /// </summary>
        [ExcelCell("E3", "Vergabe-Nr.", "Ausgleichszahlung")]
        [ExcelCell("E3", "Vergabe-Nr.", "Ausgleichszahlung mit Übertrag")]
        public string VergabeNr
        {
            get => GetValue<string>(nameof(VergabeNr));
            set => SetValue(value, nameof(VergabeNr));
        }

        [ExcelCell("E4", "Los-Nr.", "Ausgleichszahlung")]
        [ExcelCell("E4", "Los-Nr.", "Ausgleichszahlung mit Übertrag")]
        public string LosNr
        {
            get => GetValue<string>(nameof(LosNr));
            set => SetValue(value, nameof(LosNr));
        }

        [ExcelCell("E5", "lfd. Nr.", "Ausgleichszahlung")]
        [ExcelCell("E5", "lfd. Nr.", "Ausgleichszahlung mit Übertrag")]
        public string LaufendeNr
        {
            get => GetValue<string>(nameof(LaufendeNr));
            set => SetValue(value, nameof(LaufendeNr));
        }

        /// <summary>
        /// Sits two rows lower on the carry-over sheet (Q32 against Q30). The first debitor's
        /// contingent shows the same two-row shift, K53 against K51.
        /// </summary>
        [ExcelCell("Q30", "Preis pro Zeitstunde", "Ausgleichszahlung")]
        [ExcelCell("Q32", "Preis pro Zeitstunde", "Ausgleichszahlung mit Übertrag")]
        public decimal? PricePerHour
        {
            get => GetValue<decimal?>(nameof(PricePerHour));
            set => SetValue(value, nameof(PricePerHour));
        }

        #region Bedarfsträger 1
        /// <summary>
        /// Slot 1 is read without a null check, so these values throw until Calculate has assigned
        /// Debitor1, while slots 2 to 10 return null instead. Names of debitors 1 to 4 sit in
        /// column E, rows 6 to 13, with names on even and numbers on odd rows.
        /// </summary>
        [ExcelCell("E6", "Bedarfsträger 1", "Ausgleichszahlung")]
        [ExcelCell("E6", "Bedarfsträger 1", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName1 => Debitor1.DebitorName;

        [ExcelCell("E7", "Maßnahme-Nr. COSACH (BT 1)", "Ausgleichszahlung")]
        [ExcelCell("E7", "Maßnahme-Nr. COSACH (BT 1)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf1 => Debitor1.Mrf;

        /// <summary>
        /// On the plain sheet a debitor block starts every 15 rows (K51, K66, K81 …). On the
        /// carry-over sheet it starts every 16 rows (K53, K69, K85 …), and the extra row holds the
        /// carried-over hours.
        /// </summary>
        [ExcelCell("K51", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 1)", "Ausgleichszahlung")]
        [ExcelCell("K53", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 1)", "Ausgleichszahlung mit Übertrag")]
        public decimal TotalContingentPerYear1 => Debitor1.TotalContingentPerYear;

        /// <summary>
        /// This value is only mapped on the carry-over sheet, at K54. On the plain sheet K54 holds
        /// LastMonthSufRemainder1, so the meaning of that cell depends on which sheet is skipped.
        /// </summary>
        [ExcelCell("K54", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 1)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent1 => Debitor1.TransferHourContingent;

        /// <summary>
        /// The remainder sits three rows below the block start on the plain sheet (51 plus 3 is 54)
        /// and four rows below it with carry-over (53 plus 4 is 57).
        /// </summary>
        [ExcelCell("K54", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 1)", "Ausgleichszahlung")]
        [ExcelCell("K57", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 1)", "Ausgleichszahlung mit Übertrag")]
        public decimal LastMonthSufRemainder1 => Debitor1.LastMonthSufRemainder;

        /// <summary>
        /// The range attribute sits on the whole debitor object. Its month table spans columns D to
        /// P over two rows: D60:P61 on the plain sheet and D63:P64 with carry-over, nine and ten
        /// rows below the contingent cell.
        /// </summary>
        [ExcelCellRange("D60:P61", "Tabelle der Monate (BT 1)", "Ausgleichszahlung")]
        [ExcelCellRange("D63:P64", "Tabelle der Monate (BT 1)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModel Debitor1
        {
            get => GetValue<DebitorCompensationViewModel>(nameof(Debitor1));
            set => SetValue(value, nameof(Debitor1));
        }
        #endregion
        #region Bedarfsträger 2
        /// <summary>
        /// Debitors 2 to 10 use null-conditional access, so these values are null whenever the
        /// project has fewer orders than the slot number.
        /// </summary>
        [ExcelCell("E8", "Bedarfsträger 2", "Ausgleichszahlung")]
        [ExcelCell("E8", "Bedarfsträger 2", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName2 => Debitor2?.DebitorName;

        [ExcelCell("E9", "Maßnahme-Nr. COSACH (BT 2)", "Ausgleichszahlung")]
        [ExcelCell("E9", "Maßnahme-Nr. COSACH (BT 2)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf2 => Debitor2?.Mrf;

        /// <summary>
        /// The contingent is nullable from slot 2 on because the whole debitor may be absent.
        /// </summary>
        [ExcelCell("K66", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 2)", "Ausgleichszahlung")]
        [ExcelCell("K69", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 2)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear2 => Debitor2?.TotalContingentPerYear;

        /// <summary>
        /// Assigned only in Calculate, and only when PreviousCompensation is not null.
        /// </summary>
        [ExcelCell("K70", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 2)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent2 => Debitor2?.TransferHourContingent;

        /// <summary>
        /// Plain-sheet K69 here is the carry-over sheet's contingent cell for the same debitor, so
        /// the two mappings only stay apart while just one sheet is used.
        /// </summary>
        [ExcelCell("K69", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 2)", "Ausgleichszahlung")]
        [ExcelCell("K73", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 2)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder2 => Debitor2?.LastMonthSufRemainder;

        [ExcelCellRange("D75:P76", "Tabelle der Monate (BT 2)", "Ausgleichszahlung")]
        [ExcelCellRange("D79:P80", "Tabelle der Monate (BT 2)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModel Debitor2
        {
            get => GetValue<DebitorCompensationViewModel>(nameof(Debitor2));
            set => SetValue(value, nameof(Debitor2));
        }
        #endregion
        #region Bedarfsträger 3
        [ExcelCell("E10", "Bedarfsträger 3", "Ausgleichszahlung")]
        [ExcelCell("E10", "Bedarfsträger 3", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName3 => Debitor3?.DebitorName;

        [ExcelCell("E11", "Maßnahme-Nr. COSACH (BT 3)", "Ausgleichszahlung")]
        [ExcelCell("E11", "Maßnahme-Nr. COSACH (BT 3)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf3 => Debitor3?.Mrf;

        [ExcelCell("K81", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 3)", "Ausgleichszahlung")]
        [ExcelCell("K85", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 3)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear3 => Debitor3?.TotalContingentPerYear;

        [ExcelCell("K86", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 3)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent3 => Debitor3?.TransferHourContingent;

        [ExcelCell("K84", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 3)", "Ausgleichszahlung")]
        [ExcelCell("K89", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 3)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder3 => Debitor3?.LastMonthSufRemainder;

        [ExcelCellRange("D90:P91", "Tabelle der Monate (BT 3)", "Ausgleichszahlung")]
        [ExcelCellRange("D95:P96", "Tabelle der Monate (BT 3)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModel Debitor3
        {
            get => GetValue<DebitorCompensationViewModel>(nameof(Debitor3));
            set => SetValue(value, nameof(Debitor3));
        }
        #endregion
        #region Bedarfsträger 4
        [ExcelCell("E12", "Bedarfsträger 4", "Ausgleichszahlung")]
        [ExcelCell("E12", "Bedarfsträger 4", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName4 => Debitor4?.DebitorName;

        [ExcelCell("E13", "Maßnahme-Nr. COSACH (BT 4)", "Ausgleichszahlung")]
        [ExcelCell("E13", "Maßnahme-Nr. COSACH (BT 4)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf4 => Debitor4?.Mrf;

        [ExcelCell("K96", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 4)", "Ausgleichszahlung")]
        [ExcelCell("K101", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 4)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear4 => Debitor4?.TotalContingentPerYear;

        [ExcelCell("K102", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 4)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent4 => Debitor4?.TransferHourContingent;

        [ExcelCell("K99", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 4)", "Ausgleichszahlung")]
        [ExcelCell("K105", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 4)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder4 => Debitor4?.LastMonthSufRemainder;

        [ExcelCellRange("D105:P106", "Tabelle der Monate (BT 4)", "Ausgleichszahlung")]
        [ExcelCellRange("D111:P112", "Tabelle der Monate (BT 4)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModel Debitor4
        {
            get => GetValue<DebitorCompensationViewModel>(nameof(Debitor4));
            set => SetValue(value, nameof(Debitor4));
        }
        #endregion
        #region Bedarfsträger 5
        /// <summary>
        /// From debitor 5 on, names and numbers move to column L, rows 8 to 13, for debitors 5 to
        /// 7.
        /// </summary>
        [ExcelCell("L8", "Bedarfsträger 5", "Ausgleichszahlung")]
        [ExcelCell("L8", "Bedarfsträger 5", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName5 => Debitor5?.DebitorName;

        [ExcelCell("L9", "Maßnahme-Nr. COSACH (BT 5)", "Ausgleichszahlung")]
        [ExcelCell("L9", "Maßnahme-Nr. COSACH (BT 5)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf5 => Debitor5?.Mrf;

        [ExcelCell("K111", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 5)", "Ausgleichszahlung")]
        [ExcelCell("K117", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 5)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear5 => Debitor5?.TotalContingentPerYear;

        [ExcelCell("K118", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 5)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent5 => Debitor5?.TransferHourContingent;

        [ExcelCell("K114", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 5)", "Ausgleichszahlung")]
        [ExcelCell("K121", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 5)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder5 => Debitor5?.LastMonthSufRemainder;

        [ExcelCellRange("D120:P121", "Tabelle der Monate (BT 5)", "Ausgleichszahlung")]
        [ExcelCellRange("D127:P128", "Tabelle der Monate (BT 5)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModel Debitor5
        {
            get => GetValue<DebitorCompensationViewModel>(nameof(Debitor5));
            set => SetValue(value, nameof(Debitor5));
        }
        #endregion
        #region Bedarfsträger 6
        [ExcelCell("L10", "Bedarfsträger 6", "Ausgleichszahlung")]
        [ExcelCell("L10", "Bedarfsträger 6", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName6 => Debitor6?.DebitorName;

        [ExcelCell("L11", "Maßnahme-Nr. COSACH (BT 6)", "Ausgleichszahlung")]
        [ExcelCell("L11", "Maßnahme-Nr. COSACH (BT 6)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf6 => Debitor6?.Mrf;

        [ExcelCell("K126", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 6)", "Ausgleichszahlung")]
        [ExcelCell("K133", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 6)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear6 => Debitor6?.TotalContingentPerYear;

        [ExcelCell("K134", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 6)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent6 => Debitor6?.TransferHourContingent;

        [ExcelCell("K129", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 6)", "Ausgleichszahlung")]
        [ExcelCell("K137", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 6)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder6 => Debitor6?.LastMonthSufRemainder;

        [ExcelCellRange("D135:P136", "Tabelle der Monate (BT 6)", "Ausgleichszahlung")]
        [ExcelCellRange("D143:P144", "Tabelle der Monate (BT 6)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModel Debitor6
        {
            get => GetValue<DebitorCompensationViewModel>(nameof(Debitor6));
            set => SetValue(value, nameof(Debitor6));
        }
        #endregion
        #region Bedarfsträger 7
        [ExcelCell("L12", "Bedarfsträger 7", "Ausgleichszahlung")]
        [ExcelCell("L12", "Bedarfsträger 7", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName7 => Debitor7?.DebitorName;

        [ExcelCell("L13", "Maßnahme-Nr. COSACH (BT 7)", "Ausgleichszahlung")]
        [ExcelCell("L13", "Maßnahme-Nr. COSACH (BT 7)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf7 => Debitor7?.Mrf;

        [ExcelCell("K141", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 7)", "Ausgleichszahlung")]
        [ExcelCell("K149", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 7)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear7 => Debitor7?.TotalContingentPerYear;

        [ExcelCell("K150", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 7)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent7 => Debitor7?.TransferHourContingent;

        [ExcelCell("K144", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 7)", "Ausgleichszahlung")]
        [ExcelCell("K153", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 7)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder7 => Debitor7?.LastMonthSufRemainder;

        [ExcelCellRange("D150:P151", "Tabelle der Monate (BT 7)", "Ausgleichszahlung")]
        [ExcelCellRange("D159:P160", "Tabelle der Monate (BT 7)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModel Debitor7
        {
            get => GetValue<DebitorCompensationViewModel>(nameof(Debitor7));
            set => SetValue(value, nameof(Debitor7));
        }
        #endregion
        #region Bedarfsträger 8
        /// <summary>
        /// Column S holds the names and numbers of debitors 8 to 10 at rows 8 to 13.
        /// </summary>
        [ExcelCell("S8", "Bedarfsträger 8", "Ausgleichszahlung")]
        [ExcelCell("S8", "Bedarfsträger 8", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName8 => Debitor8?.DebitorName;

        [ExcelCell("S9", "Maßnahme-Nr. COSACH (BT 8)", "Ausgleichszahlung")]
        [ExcelCell("S9", "Maßnahme-Nr. COSACH (BT 8)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf8 => Debitor8?.Mrf;

        [ExcelCell("K156", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 8)", "Ausgleichszahlung")]
        [ExcelCell("K165", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 8)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear8 => Debitor8?.TotalContingentPerYear;

        [ExcelCell("K166", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 8)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent8 => Debitor8?.TransferHourContingent;

        [ExcelCell("K159", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 8)", "Ausgleichszahlung")]
        [ExcelCell("K169", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 8)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder8 => Debitor8?.LastMonthSufRemainder;

        [ExcelCellRange("D165:P166", "Tabelle der Monate (BT 8)", "Ausgleichszahlung")]
        [ExcelCellRange("D175:P176", "Tabelle der Monate (BT 8)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModel Debitor8
        {
            get => GetValue<DebitorCompensationViewModel>(nameof(Debitor8));
            set => SetValue(value, nameof(Debitor8));
        }
        #endregion
        #region Bedarfsträger 9
        [ExcelCell("S10", "Bedarfsträger 9", "Ausgleichszahlung")]
        [ExcelCell("S10", "Bedarfsträger 9", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName9 => Debitor9?.DebitorName;

        [ExcelCell("S11", "Maßnahme-Nr. COSACH (BT 9)", "Ausgleichszahlung")]
        [ExcelCell("S11", "Maßnahme-Nr. COSACH (BT 9)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf9 => Debitor9?.Mrf;

        [ExcelCell("K171", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 9)", "Ausgleichszahlung")]
        [ExcelCell("K181", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 9)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear9 => Debitor9?.TotalContingentPerYear;

        [ExcelCell("K182", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 9)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent9 => Debitor9?.TransferHourContingent;

        [ExcelCell("K174", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 9)", "Ausgleichszahlung")]
        [ExcelCell("K185", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 9)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder9 => Debitor9?.LastMonthSufRemainder;

        [ExcelCellRange("D180:P181", "Tabelle der Monate (BT 9)", "Ausgleichszahlung")]
        [ExcelCellRange("D191:P192", "Tabelle der Monate (BT 9)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModel Debitor9
        {
            get => GetValue<DebitorCompensationViewModel>(nameof(Debitor9));
            set => SetValue(value, nameof(Debitor9));
        }
        #endregion
        #region Bedarfsträger 10
        /// <summary>
        /// Slot 10 is the last one. Calculate throws for an eleventh order, so the sheet mapping
        /// has no further blocks.
        /// </summary>
        [ExcelCell("S12", "Bedarfsträger 10", "Ausgleichszahlung")]
        [ExcelCell("S12", "Bedarfsträger 10", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName10 => Debitor10?.DebitorName;

        [ExcelCell("S13", "Maßnahme-Nr. COSACH (BT 10)", "Ausgleichszahlung")]
        [ExcelCell("S13", "Maßnahme-Nr. COSACH (BT 10)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf10 => Debitor10?.Mrf;

        [ExcelCell("K186", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 10)", "Ausgleichszahlung")]
        [ExcelCell("K197", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 10)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear10 => Debitor10?.TotalContingentPerYear;

        [ExcelCell("K198", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 10)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent10 => Debitor10?.TransferHourContingent;

        [ExcelCell("K189", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 10)", "Ausgleichszahlung")]
        [ExcelCell("K201", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 10)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder10 => Debitor10?.LastMonthSufRemainder;

        /// <summary>
        /// The last month table starts at row 195 on the plain sheet (60 plus 9 times 15) and at
        /// row 207 with carry-over (63 plus 9 times 16).
        /// </summary>
        [ExcelCellRange("D195:P196", "Tabelle der Monate (BT 10)", "Ausgleichszahlung")]
        [ExcelCellRange("D207:P208", "Tabelle der Monate (BT 10)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModel Debitor10
        {
            get => GetValue<DebitorCompensationViewModel>(nameof(Debitor10));
            set => SetValue(value, nameof(Debitor10));
        }
        #endregion
        /// <summary>
        /// Supplies the orders that Calculate turns into debitors and the header numbers copied in
        /// ReadValues, so it must be set before either runs.
        /// </summary>
        public ProjectViewModel Project
        {
            get => GetValue<ProjectViewModel>(nameof(Project));
            set => SetValue(value, nameof(Project));
        }   
        /// <summary>
        /// Passed unchanged to every DebitorCompensationViewModel created in Calculate.
        /// </summary>
        public EvaluationYearModel EvaluationYear
        {
            get => GetValue<EvaluationYearModel>(nameof(EvaluationYear));
            set => SetValue(value, nameof(EvaluationYear));
        }

        /// <summary>
        /// Keys are months, and each value lists the monthly contingents of every order for that
        /// month. Each call rebuilds all debitors from scratch.
        /// </summary>
        internal void Calculate(Dictionary<EvaluationMonthModel, List<ISupportsMonthlyContingent>> contingents)
        {
            OrderViewModel[] orders = Project.Orders;
            var list = new List<DebitorCompensationViewModel>();
            // Orders is read once, so the loop and IndexOf work on the same array.
            foreach (var order in orders)
            {
                // For each month this picks the one entry belonging to this order and casts it to
                // MonthlyTotalHoursContingentViewModel. Single throws if a month lacks that order
                // or lists it twice, and the cast throws for any other contingent type.
                var contingentsPerOrder = contingents
                    .Select(x => (x.Key, (MonthlyTotalHoursContingentViewModel)x.Value.Single(y => y.Order == order))).ToArray();

                // Position in Project.Orders decides both the slot and the previous-year debitor.
                // IndexOf returns the first match, so an order listed twice gets the slot of its
                // first occurrence.
                var index = Array.IndexOf(orders, order);
                var debitor = new DebitorCompensationViewModel(order, this.EvaluationYear, contingentsPerOrder);
                // The previous year's remaining total contingent becomes this year's transferred
                // hours. If last year's third debitor ended with a TotalContingentRemainder of
                // 12.5, index 2 gives Debitor3 a TransferHourContingent of 12.5, shown at K86 on
                // the carry-over sheet. The previous year must have at least as many debitors.
                if (PreviousCompensation != null) {
                    var prevDebitor = PreviousCompensation.Debitors[index];
                    debitor.TransferHourContingent = prevDebitor.TotalContingentRemainder;
                }
                // The fixed slots feed the per-sheet cell mappings above. Only slots up to the
                // order count are assigned, so slots filled by an earlier call with more orders
                // keep their old debitors.
                switch (index) {
                    case 0: Debitor1 = debitor; break;
                    case 1: Debitor2 = debitor; break;
                    case 2: Debitor3 = debitor; break;
                    case 3: Debitor4 = debitor; break;
                    case 4: Debitor5 = debitor; break;
                    case 5: Debitor6 = debitor; break;
                    case 6: Debitor7 = debitor; break;
                    case 7: Debitor8 = debitor; break;
                    case 8: Debitor9 = debitor; break;
                    case 9: Debitor10 = debitor; break;

                    // Thrown on the eleventh order after slots 1 to 10 have already been replaced,
                    // while Debitors still holds the result of the previous call.
                    default: throw new IndexOutOfRangeException("Die Ausgleichszahlung unterstützt nicht mehr als " + 10 + " Bedarfsträger.");
                }

                // The list follows the slot order, so Debitors[i] is the debitor in slot i plus
                // one.
                list.Add(debitor);
            }

            Debitors = list.ToArray();
            // With no orders the list is empty and First throws, so the project needs at least one
            // order at this point.
            SelectedDebitor = Debitors.First();
        }

        public override void ReadValues(YearlyCompensationModel Item)
        {
            // A null item returns before anything is set, leaving the dates and header numbers at
            // their current values.
            if (Item == null)
            {
                return;
            }
            StartDate = Item.StartDate;
            EndDate = Item.EndDate;
            // These values come from Project rather than Item, so a null Project throws here even
            // when Item is present.
            VergabeNr = Project.VergabeNr;
            LosNr = Project.LosNr;
            LaufendeNr = Project.LfdNr;
            PricePerHour = Project.PricePerHour;
        }
        public override void WriteValues(YearlyCompensationModel Item)
        {
        }
    }
}
