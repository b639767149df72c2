/*
 * Builds the yearly compensation view for one evaluation year of a project. The constructor copies
 * the period from the stored item and the header numbers from the project. Calculate later splits
 * the year's monthly contingents by order into up to ten per-debitor compensation view models.
 * Each debitor sits both in the Debitors array and in a fixed slot, Debitor1 to Debitor10, and
 * flat read-through properties expose each slot's values so each can carry its own ExcelCell or
 * ExcelCellRange mapping for two sheet layouts. When a previous year's compensation is given, each
 * debitor's leftover contingent from it becomes the carried-over hours of the debitor at the same
 * order position.
 */
using DevExpress.Mvvm.POCO;
using Raldero.Components.Attributes;
using Raldero.Components.BaseClasses;
using Raldero.Components.Extensions;
using Raldero.Components.ViewHelpers;
using Raldero.Components.ViewModelHelper;
using Raldero.Components.Wizard;
using Ql.life.Components.ViewHelpers;
using Priletra.life.Content.Auftrag;
using Priletra.life.Content.Factories;
using Priletra.life.Content.TemplateHelper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    /// <summary>
    /// Keeps all values through the base class GetValue/SetValue accessors, keyed by property,
    /// instead of in backing fields.
    /// </summary>
    public class YearlyCompensationViewModelV2 : SingleDataItemViewModel<YearlyCompensationModel>, ISupportsYearlyCompensation
    {
        /// <summary>
        /// The preceding evaluation year's compensation, or null for the first year. Calculate
        /// indexes its Debitors by order position, so it must already have been calculated and must
        /// hold the orders in the same sequence as this project.
        /// </summary>
        private readonly YearlyCompensationViewModelV2 PreviousCompensation;

        public YearlyCompensationViewModelV2(YearlyCompensationModel originalItem, EvaluationYearModel year, ProjectViewModel project, YearlyCompensationViewModelV2 previousCompensation)
        {
            // Project and EvaluationYear are assigned before ReadValues runs, because ReadValues
            // copies the award, lot and running numbers and the hourly price from Project.
            // Swapping the order would dereference a null project.
            Project = project;
            EvaluationYear = year;
            PreviousCompensation = previousCompensation;

            // ReadValues returns early for a null item, so a view model built without a stored
            // item keeps default dates and empty header numbers.
            OriginalItem = originalItem;
            ReadValues(originalItem);

        }

        /// <summary>
        /// True as soon as one order carries its yearly balance over, and false for a project
        /// without orders. It is evaluated on every read, so it follows the current orders without
        /// caching.
        /// </summary>
        public bool TransferContingentRemainder { get => Project.Orders.Any(x => x.TransferYearlyTransferBalance); }
        /// <summary>
        /// Every mapped property has one attribute per sheet name, and this returns the sheet whose
        /// mappings do not apply. With carry-over the plain "Ausgleichszahlung" sheet is skipped,
        /// otherwise the "mit Übertrag" sheet is.
        /// </summary>
        public string SheetNameToIgnore { get => TransferContingentRemainder ? "Ausgleichszahlung" : "Ausgleichszahlung mit Übertrag"; }

        #region Properties

        // Debitors

        public DebitorCompensationViewModelV2[] Debitors
        {
            // All debitor compensations in project order, replaced as a whole by Calculate.
            // Position i holds the same object as slot Debitor(i+1).
            get => GetValue<DebitorCompensationViewModelV2[]>();
            set => SetValue(value);
        }
        public DebitorCompensationViewModelV2 SelectedDebitor
        {
            // Calculate resets this to the first debitor after each successful run.
            get => GetValue<DebitorCompensationViewModelV2>();
            set => SetValue(value);
        }


        /// <summary>
        /// The header cells up to row 16 share one address on both sheets, e.g. F15 for the period
        /// start. Only the cells further down move on the transfer sheet.
        /// </summary>
        [ExcelCell("F15", "Abrechnungszeitraum von", "Ausgleichszahlung")]
        [ExcelCell("F15", "Abrechnungszeitraum von", "Ausgleichszahlung mit Übertrag")]
        public DateTime StartDate
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }


        /// <summary>
        /// Like StartDate, this is copied from the stored item in ReadValues and not derived from
        /// EvaluationYear.
        /// </summary>
        [ExcelCell("F16", "Abrechnungszeitraum bis", "Ausgleichszahlung")]
        [ExcelCell("F16", "Abrechnungszeitraum bis", "Ausgleichszahlung mit Übertrag")]
        public DateTime EndDate
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }

        /// <summary>
        /// The award, lot and running numbers are copied from Project once per ReadValues call, not
        /// read live from it.
        /// </summary>
        [ExcelCell("E3", "Vergabe-Nr.", "Ausgleichszahlung")]
        [ExcelCell("E3", "Vergabe-Nr.", "Ausgleichszahlung mit Übertrag")]
        public string VergabeNr
        {
            get => GetValue<string>();
            set => SetValue(value);
        }


        [ExcelCell("E4", "Los-Nr.", "Ausgleichszahlung")]
        [ExcelCell("E4", "Los-Nr.", "Ausgleichszahlung mit Übertrag")]
        public string LosNr
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        [ExcelCell("E5", "lfd. Nr.", "Ausgleichszahlung")]
        [ExcelCell("E5", "lfd. Nr.", "Ausgleichszahlung mit Übertrag")]
        public string LaufendeNr
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Unlike the header cells above it, the hourly price moves two rows down on the transfer
        /// sheet: Q30 becomes Q32.
        /// </summary>
        [ExcelCell("Q30", "Preis pro Zeitstunde", "Ausgleichszahlung")]
        [ExcelCell("Q32", "Preis pro Zeitstunde", "Ausgleichszahlung mit Übertrag")]
        public decimal? PricePerHour
        {
            get => GetValue<decimal?>();
            set => SetValue(value);
        }

        /// <summary>
        /// Debitor 1's values read Debitor1 without a null check, unlike slots 2 to 10. Reading
        /// them before Calculate has assigned Debitor1 throws a NullReferenceException.
        /// </summary>
        [ExcelCell("E6", "Bedarfsträger 1", "Ausgleichszahlung")]
        [ExcelCell("E6", "Bedarfsträger 1", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName1 { get => Debitor1.DebitorName; }

        [ExcelCell("E7", "Maßnahme-Nr. COSACH (BT 1)", "Ausgleichszahlung")] [ExcelCell("E7", "Maßnahme-Nr. COSACH (BT 1)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf1 { get => Debitor1.Mrf; }

        /// <summary>
        /// This is a non-nullable decimal, while TotalContingentPerYear2 to 10 are nullable and
        /// turn null when their slot is empty.
        /// </summary>
        [ExcelCell("K51", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 1)", "Ausgleichszahlung")]
        [ExcelCell("K53", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 1)", "Ausgleichszahlung mit Übertrag")]
        public decimal TotalContingentPerYear1 { get => Debitor1.TotalContingentPerYear; }

        /// <summary>
        /// Only the transfer sheet has a row for carried-over hours, so this value has a single
        /// attribute. That extra row is also why the transfer sheet's later cells for this debitor
        /// sit lower. Calculate fills the value from the previous year's remainder when there is
        /// one.
        /// </summary>
        [ExcelCell("K54", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 1)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent1 { get => Debitor1.TransferHourContingent; }

        /// <summary>
        /// On the plain sheet the remainder row is three rows below the contingent (K51 to K54).
        /// The transfer sheet inserts the 1.a row between them, giving four rows (K53 to K57).
        /// </summary>
        [ExcelCell("K54", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 1)", "Ausgleichszahlung")]
        [ExcelCell("K57", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 1)", "Ausgleichszahlung mit Übertrag")]
        public decimal LastMonthSufRemainder1 { get => Debitor1.LastMonthRemainder; }

        /// <summary>
        /// The month table is a single-row range from column D to P, 13 cells wide. It sits in row
        /// 59 on the plain sheet and row 62 on the transfer sheet.
        /// </summary>
        [ExcelCellRange("D59:P59", "Tabelle der Monate (BT 1)", "Ausgleichszahlung")]
        [ExcelCellRange("D62:P62", "Tabelle der Monate (BT 1)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModelV2 Debitor1
        {
            get => GetValue<DebitorCompensationViewModelV2>();
            set => SetValue(value);
        }


        // Debitor Nr. 2
        [ExcelCell("E8", "Bedarfsträger 2", "Ausgleichszahlung")] [ExcelCell("E8", "Bedarfsträger 2", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName2 { get => Debitor2?.DebitorName; }

        [ExcelCell("E9", "Maßnahme-Nr. COSACH (BT 2)", "Ausgleichszahlung")] [ExcelCell("E9", "Maßnahme-Nr. COSACH (BT 2)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf2 { get => Debitor2?.Mrf; }
        /// <summary>
        /// Each debitor block sits 13 rows below the previous one on the plain sheet and 14 on the
        /// transfer sheet. For example, the contingent moves from K51 to K64 (+13) and from K53 to
        /// K67 (+14).
        /// </summary>
        [ExcelCell("K64", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 2)", "Ausgleichszahlung")]
        [ExcelCell("K67", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 2)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear2 { get => Debitor2?.TotalContingentPerYear; }

        /// <summary>
        /// As for debitor 1, only the transfer sheet maps this value, one row below that sheet's
        /// contingent cell K67.
        /// </summary>
        [ExcelCell("K68", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 2)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent2 { get => Debitor2?.TransferHourContingent; }

        /// <summary>
        /// K67 appears twice in this block, but on different sheets: here it is the plain sheet's
        /// remainder cell, while on the transfer sheet it holds the contingent.
        /// </summary>
        [ExcelCell("K67", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 2)", "Ausgleichszahlung")]
        [ExcelCell("K71", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 2)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder2 { get => Debitor2?.LastMonthRemainder; }

        /// <summary>
        /// Null until Calculate assigns a second order. The flat properties for slot 2 then yield
        /// null instead of throwing.
        /// </summary>
        [ExcelCellRange("D72:P72", "Tabelle der Monate (BT 2)", "Ausgleichszahlung")]
        [ExcelCellRange("D76:P76", "Tabelle der Monate (BT 2)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModelV2 Debitor2
        {
            get => GetValue<DebitorCompensationViewModelV2>();
            set => SetValue(value);
        }


        // Debitor Nr. 3
        [ExcelCell("E10", "Bedarfsträger 3", "Ausgleichszahlung")]
        [ExcelCell("E10", "Bedarfsträger 3", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName3 { get => Debitor3?.DebitorName; }

        [ExcelCell("E11", "Maßnahme-Nr. COSACH (BT 3)", "Ausgleichszahlung")]
        [ExcelCell("E11", "Maßnahme-Nr. COSACH (BT 3)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf3 { get => Debitor3?.Mrf; }
        /// <summary>
        /// The step pattern continues: K77 is 64+13 on the plain sheet and K81 is 67+14 on the
        /// transfer sheet.
        /// </summary>
        [ExcelCell("K77", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 3)", "Ausgleichszahlung")]
        [ExcelCell("K81", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 3)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear3 { get => Debitor3?.TotalContingentPerYear; }

        [ExcelCell("K82", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 3)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent3 { get => Debitor3?.TransferHourContingent; }
        /// <summary>
        /// The remainder again sits three rows (K80) and four rows (K85) below the respective
        /// contingent cells.
        /// </summary>
        [ExcelCell("K80", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 3)", "Ausgleichszahlung")]
        [ExcelCell("K85", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 3)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder3 { get => Debitor3?.LastMonthRemainder; }

        /// <summary>
        /// Month tables follow the same steps: row 85 is 72+13, and row 90 is 76+14.
        /// </summary>
        [ExcelCellRange("D85:P85", "Tabelle der Monate (BT 3)", "Ausgleichszahlung")]
        [ExcelCellRange("D90:P90", "Tabelle der Monate (BT 3)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModelV2 Debitor3
        {
            get => GetValue<DebitorCompensationViewModelV2>();
            set => SetValue(value);
        }


        // Debitor Nr. 4
        [ExcelCell("E12", "Bedarfsträger 4", "Ausgleichszahlung")] [ExcelCell("E12", "Bedarfsträger 4", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName4 { get => Debitor4?.DebitorName; }

        /// <summary>
        /// Debitors 1 to 4 put their name and measure number in column E, rows 6 to 13. Later
        /// debitors continue in other columns, shown below.
        /// </summary>
        [ExcelCell("E13", "Maßnahme-Nr. COSACH (BT 4)", "Ausgleichszahlung")] [ExcelCell("E13", "Maßnahme-Nr. COSACH (BT 4)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf4 { get => Debitor4?.Mrf; }

        [ExcelCell("K90", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 4)", "Ausgleichszahlung")]
        [ExcelCell("K95", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 4)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear4 { get => Debitor4?.TotalContingentPerYear; }

        [ExcelCell("K96", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 4)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent4 { get => Debitor4?.TransferHourContingent; }

        [ExcelCell("K93", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 4)", "Ausgleichszahlung")]
        [ExcelCell("K99", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 4)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder4 { get => Debitor4?.LastMonthRemainder; }

        [ExcelCellRange("D98:P98", "Tabelle der Monate (BT 4)", "Ausgleichszahlung")]
        [ExcelCellRange("D104:P104", "Tabelle der Monate (BT 4)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModelV2 Debitor4
        {
            get => GetValue<DebitorCompensationViewModelV2>();
            set => SetValue(value);
        }


        // Debitor Nr. 5
        [ExcelCell("L8", "Bedarfsträger 5", "Ausgleichszahlung")] [ExcelCell("L8", "Bedarfsträger 5", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName5 { get => Debitor5?.DebitorName; }

        /// <summary>
        /// From debitor 5 the name and measure number move to column L, rows 8 to 13 for debitors 5
        /// to 7. The K-column blocks keep stepping by 13 or 14 rows.
        /// </summary>
        [ExcelCell("L9", "Maßnahme-Nr. COSACH (BT 5)", "Ausgleichszahlung")] [ExcelCell("L9", "Maßnahme-Nr. COSACH (BT 5)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf5 { get => Debitor5?.Mrf; }
        /// <summary>
        /// K103 is 90+13 and K109 is 95+14, continuing the per-debitor offsets.
        /// </summary>
        [ExcelCell("K103", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 5)", "Ausgleichszahlung")]
        [ExcelCell("K109", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 5)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear5 { get => Debitor5?.TotalContingentPerYear; }

        [ExcelCell("K110", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 5)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent5 { get => Debitor5?.TransferHourContingent; }

        [ExcelCell("K106", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 5)", "Ausgleichszahlung")]
        [ExcelCell("K113", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 5)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder5 { get => Debitor5?.LastMonthRemainder; }

        /// <summary>
        /// Row 111 is 98+13 and row 118 is 104+14.
        /// </summary>
        [ExcelCellRange("D111:P111", "Tabelle der Monate (BT 5)", "Ausgleichszahlung")]
        [ExcelCellRange("D118:P118", "Tabelle der Monate (BT 5)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModelV2 Debitor5
        {
            get => GetValue<DebitorCompensationViewModelV2>();
            set => SetValue(value);
        }


        // Debitor Nr. 6
        [ExcelCell("L10", "Bedarfsträger 6", "Ausgleichszahlung")] [ExcelCell("L10", "Bedarfsträger 6", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName6 { get => Debitor6?.DebitorName; }

        [ExcelCell("L11", "Maßnahme-Nr. COSACH (BT 6)", "Ausgleichszahlung")] [ExcelCell("L11", "Maßnahme-Nr. COSACH (BT 6)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf6 { get => Debitor6?.Mrf; }

        [ExcelCell("K116", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 6)", "Ausgleichszahlung")]
        [ExcelCell("K123", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 6)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear6 { get => Debitor6?.TotalContingentPerYear; }

        [ExcelCell("K124", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 6)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent6 { get => Debitor6?.TransferHourContingent; }

        [ExcelCell("K119", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 6)", "Ausgleichszahlung")]
        [ExcelCell("K127", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 6)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder6 { get => Debitor6?.LastMonthRemainder; }

        [ExcelCellRange("D124:P124", "Tabelle der Monate (BT 6)", "Ausgleichszahlung")]
        [ExcelCellRange("D132:P132", "Tabelle der Monate (BT 6)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModelV2 Debitor6
        {
            get => GetValue<DebitorCompensationViewModelV2>();
            set => SetValue(value);
        }


        // Debitor Nr. 7
        [ExcelCell("L12", "Bedarfsträger 7", "Ausgleichszahlung")] [ExcelCell("L12", "Bedarfsträger 7", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName7 { get => Debitor7?.DebitorName; }

        [ExcelCell("L13", "Maßnahme-Nr. COSACH (BT 7)", "Ausgleichszahlung")] [ExcelCell("L13", "Maßnahme-Nr. COSACH (BT 7)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf7 { get => Debitor7?.Mrf; }

        [ExcelCell("K129", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 7)", "Ausgleichszahlung")]
        [ExcelCell("K137", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 7)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear7 { get => Debitor7?.TotalContingentPerYear; }

        [ExcelCell("K138", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 7)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent7 { get => Debitor7?.TransferHourContingent; }

        [ExcelCell("K132", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 7)", "Ausgleichszahlung")]
        [ExcelCell("K141", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 7)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder7 { get => Debitor7?.LastMonthRemainder; }

        [ExcelCellRange("D137:P137", "Tabelle der Monate (BT 7)", "Ausgleichszahlung")]
        [ExcelCellRange("D146:P146", "Tabelle der Monate (BT 7)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModelV2 Debitor7
        {
            get => GetValue<DebitorCompensationViewModelV2>();
            set => SetValue(value);
        }


        // Debitor Nr. 8
        [ExcelCell("S8", "Bedarfsträger 8", "Ausgleichszahlung")]
        [ExcelCell("S8", "Bedarfsträger 8", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName8 { get => Debitor8?.DebitorName; }

        /// <summary>
        /// Debitors 8 to 10 put their name and measure number in column S, rows 8 to 13, mirroring
        /// the layout of column L.
        /// </summary>
        [ExcelCell("S9", "Maßnahme-Nr. COSACH (BT 8)", "Ausgleichszahlung")] [ExcelCell("S9", "Maßnahme-Nr. COSACH (BT 8)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf8 { get => Debitor8?.Mrf; }

        /// <summary>
        /// K142 is 129+13 on the plain sheet and K151 is 137+14 on the transfer sheet.
        /// </summary>
        [ExcelCell("K142", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 8)", "Ausgleichszahlung")]
        [ExcelCell("K151", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 8)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear8 { get => Debitor8?.TotalContingentPerYear; }

        [ExcelCell("K152", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 8)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent8 { get => Debitor8?.TransferHourContingent; }

        [ExcelCell("K145", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 8)", "Ausgleichszahlung")]
        [ExcelCell("K155", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 8)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder8 { get => Debitor8?.LastMonthRemainder; }

        [ExcelCellRange("D150:P150", "Tabelle der Monate (BT 8)", "Ausgleichszahlung")]
        [ExcelCellRange("D160:P160", "Tabelle der Monate (BT 8)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModelV2 Debitor8
        {
            get => GetValue<DebitorCompensationViewModelV2>();
            set => SetValue(value);
        }


        // Debitor Nr. 9
        [ExcelCell("S10", "Bedarfsträger 9", "Ausgleichszahlung")] [ExcelCell("S10", "Bedarfsträger 9", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName9 { get => Debitor9?.DebitorName; }

        [ExcelCell("S11", "Maßnahme-Nr. COSACH (BT 9)", "Ausgleichszahlung")] [ExcelCell("S11", "Maßnahme-Nr. COSACH (BT 9)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf9 { get => Debitor9?.Mrf; }

        /// <summary>
        /// K155 on the plain sheet is the same address as debitor 8's remainder on the transfer
        /// sheet. The shared address is harmless because the two values are mapped to different
        /// sheets.
        /// </summary>
        [ExcelCell("K155", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 9)", "Ausgleichszahlung")]
        [ExcelCell("K165", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 9)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear9 { get => Debitor9?.TotalContingentPerYear; }

        [ExcelCell("K166", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 9)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent9 { get => Debitor9?.TransferHourContingent; }

        [ExcelCell("K158", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 9)", "Ausgleichszahlung")]
        [ExcelCell("K169", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 9)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder9 { get => Debitor9?.LastMonthRemainder; }

        [ExcelCellRange("D163:P163", "Tabelle der Monate (BT 9)", "Ausgleichszahlung")]
        [ExcelCellRange("D174:P174", "Tabelle der Monate (BT 9)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModelV2 Debitor9
        {
            get => GetValue<DebitorCompensationViewModelV2>();
            set => SetValue(value);
        }


        // Debitor Nr. 10
        [ExcelCell("S12", "Bedarfsträger 10", "Ausgleichszahlung")] [ExcelCell("S12", "Bedarfsträger 10", "Ausgleichszahlung mit Übertrag")]
        public string DebitorName10 { get => Debitor10?.DebitorName; }

        [ExcelCell("S13", "Maßnahme-Nr. COSACH (BT 10)", "Ausgleichszahlung")] [ExcelCell("S13", "Maßnahme-Nr. COSACH (BT 10)", "Ausgleichszahlung mit Übertrag")]
        public string Mrf10 { get => Debitor10?.Mrf; }

        [ExcelCell("K168", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 10)", "Ausgleichszahlung")]
        [ExcelCell("K179", "1. Eingekauftes Stundenkontingent pro Maßnahmejahr (BT 10)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TotalContingentPerYear10 { get => Debitor10?.TotalContingentPerYear; }

        [ExcelCell("K180", "1.a Übertrag Stundenkontingent aus Vorjahr (BT 10)", "Ausgleichszahlung mit Übertrag")]
        public decimal? TransferHourContingent10 { get => Debitor10?.TransferHourContingent; }

        [ExcelCell("K171", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 10)", "Ausgleichszahlung")]
        [ExcelCell("K183", "3a. Rest aus letztem abzurechnendem Monat im Maßnahmejahr (BT 10)", "Ausgleichszahlung mit Übertrag")]
        public decimal? LastMonthSufRemainder10 { get => Debitor10?.LastMonthRemainder; }

        /// <summary>
        /// This is the last mapped month table, at row 176 (163+13) and row 188 (174+14). An
        /// eleventh order has no slot, and Calculate throws for it.
        /// </summary>
        [ExcelCellRange("D176:P176", "Tabelle der Monate (BT 10)", "Ausgleichszahlung")]
        [ExcelCellRange("D188:P188", "Tabelle der Monate (BT 10)", "Ausgleichszahlung mit Übertrag")]
        public DebitorCompensationViewModelV2 Debitor10
        {
            get => GetValue<DebitorCompensationViewModelV2>();
            set => SetValue(value);
        }

        /// <summary>
        /// Supplies the orders that Calculate splits by and the header numbers that ReadValues
        /// copies. The constructor sets it first.
        /// </summary>
        public ProjectViewModel Project
        {
            get => GetValue<ProjectViewModel>();
            set => SetValue(value);
        }
        /// <summary>
        /// Passed unchanged to every debitor compensation that Calculate builds.
        /// </summary>
        public EvaluationYearModel EvaluationYear
        {
            get => GetValue<EvaluationYearModel>();
            set => SetValue(value);
        }

        #endregion

        /// <summary>
        /// Each month's list must hold exactly one MonthlyContingentViewModelV2 per order, matched
        /// by reference. Single throws when an order has none or several in any month, and the cast
        /// throws for any other ISupportsMonthlyContingent type. Example: two orders over twelve
        /// month keys give each order twelve (month, contingent) pairs, and the two results go to
        /// Debitor1 and Debitor2.
        /// </summary>
        internal void Calculate(Dictionary<EvaluationMonthModel, List<ISupportsMonthlyContingent>> contingents)
        {
            var orders = Project.Orders;
            // Results are collected in order position, so Debitors lines up with the orders array
            // and with the previous year's Debitors.
            var debitorCompensations = new List<DebitorCompensationViewModelV2>();

            foreach (var order in orders)
            {
                // Pairs each month key with this order's own contingent. Because the match uses
                // ReferenceEquals, an equal but separate order object does not match.
                var values = contingents.Select(x => (x.Key, (MonthlyContingentViewModelV2)x.Value.Single(y => ReferenceEquals(y.Order, order)))).ToArray();
                // The position in the orders array selects both the slot and the previous year's
                // debitor. If the same reference appears twice, IndexOf returns its first position
                // both times.
                var index = Array.IndexOf(orders, order);
                var debitorCompensation = new DebitorCompensationViewModelV2(order, EvaluationYear, values);
                // Carried-over hours are set only when a previous year exists. Example: if last
                // year's second debitor ended with 12.5 hours remaining, this year's second
                // debitor gets TransferHourContingent 12.5. If the previous year has fewer
                // debitors than this project has orders, the indexing throws
                // IndexOutOfRangeException.
                if (PreviousCompensation is not null)
                {
                    var lastMonthsDebitorCompensation = PreviousCompensation.Debitors[index];
                    debitorCompensation.TransferHourContingent = lastMonthsDebitorCompensation.TotalContingentRemainder;
                }

                // Positions 0 to 9 map to slots Debitor1 to Debitor10. Slots beyond the current
                // order count are left as they were.
                switch (index)
                {
                    case 0:
                        Debitor1 = debitorCompensation;
                        break;
                    case 1:
                        Debitor2 = debitorCompensation;
                        break;
                    case 2:
                        Debitor3 = debitorCompensation;
                        break;
                    case 3:
                        Debitor4 = debitorCompensation;
                        break;
                    case 4:
                        Debitor5 = debitorCompensation;
                        break;
                    case 5:
                        Debitor6 = debitorCompensation;
                        break;
                    case 6:
                        Debitor7 = debitorCompensation;
                        break;
                    case 7:
                        Debitor8 = debitorCompensation;
                        break;
                    case 8:
                        Debitor9 = debitorCompensation;
                        break;
                    case 9:
                        Debitor10 = debitorCompensation;
                        break;
                    default:
                        // An eleventh order stops the run here after slots 1 to 10 have already
                        // been replaced. Debitors and SelectedDebitor keep the values they had
                        // before the call.
                        throw new IndexOutOfRangeException("Die Ausgleichszahlung unterstützt nicht mehr als 10 Bedarfsträger.");
                }

                debitorCompensations.Add(debitorCompensation);
            }

            // Assigned once after the loop, so the array is replaced in one step rather than item
            // by item.
            Debitors = debitorCompensations.ToArray();
            // First throws InvalidOperationException when the project has no orders, because
            // Debitors is then empty.
            SelectedDebitor = Debitors.First();
        }

        /// <summary>
        /// Copies the period from the stored item and the award numbers and hourly price from
        /// Project. Debitor values are not read here; Calculate builds them.
        /// </summary>
        public override void ReadValues(YearlyCompensationModel Item)
        {

            // A null item leaves every value untouched, including those that would come from
            // Project.
            if (Item is null) { return; }

            StartDate = Item.StartDate;
            EndDate = Item.EndDate;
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
