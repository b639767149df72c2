/*
 * Holds the monthly SuF contingent figures and participant tables for export, adding Excel cell
 * mappings to values managed by SufContingentViewModelBase. ReadValues builds TotalTn from group
 * counts summed over all Tn. UpdateVisibleTn later narrows VisibleTn to the participants whose Sbb
 * counterpart is shown in the report, and rebuilds TotalTn's counts from those. CalculateValues
 * then takes TotalTnHours from TotalTn before the base calculation runs. Sheets SuF_I and SuF_II
 * apply to template versions up to 2, and SuF to version 3 and later.
 */
using Raldero.Components.Attributes;
using Priletra.life.Content.Auftrag.AsAflex.Kontingent;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class SufViewModel : SufContingentViewModelBase
    {
        public SufViewModel(SufModelBase OriginalItem, MonthlyTotalHoursContingentViewModel parent) : base(OriginalItem, parent)
        { }

        /// <summary>
        /// Diese Property wird ueber den Abrechnungs-Sbb-Tn-View in der Form gesetzt.
        /// </summary>
        public bool ShowInReport
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        #region Contigent    

        /// <summary>
        /// Hides the base member with new only to attach the cell mappings; the getter returns the
        /// base value unchanged.
        /// </summary>
        [ExcelCell("D13", "Mindeststundenkontingent pro Maßnahmejahr für diesen Bedarfsträger in Prozent.", "SuF_I", VersionTo = 2)]
        [ExcelCell("D13", "Mindeststundenkontingent pro Maßnahmejahr für diesen Bedarfsträger in Prozent.", "SuF_II", VersionTo = 2)]
        [ExcelCell("D13", "Mindeststundenkontingent pro Maßnahmejahr für diesen Bedarfsträger in Prozent.", "SuF", VersionFrom = 3)]
        public new decimal AsaMinQuotaPercent { get => base.AsaMinQuotaPercent; }

        [ExcelCell("F13", "Maximale Gesamtstundenkontingent pro Maßnahmejahr für diesen Bedarfsträger in Prozent.", "SuF_I", VersionTo = 2)]
        [ExcelCell("F13", "Maximale Gesamtstundenkontingent pro Maßnahmejahr für diesen Bedarfsträger in Prozent.", "SuF_II", VersionTo = 2)]
        [ExcelCell("F13", "Maximale Gesamtstundenkontingent pro Maßnahmejahr für diesen Bedarfsträger in Prozent.", "SuF", VersionFrom = 3)]
        public new decimal AsaMaxQuotaPercent { get => base.AsaMaxQuotaPercent; }

        [ExcelCell("S8", "Eingekaufte Stunden im Maßnahmejahr", "SuF_I", VersionTo = 2)]
        [ExcelCell("T8", "Eingekaufte Stunden im Maßnahmejahr", "SuF_II", VersionTo = 2)]
        [ExcelCell("O3", "Eingekaufte Stunden im Maßnahmejahr", "SuF", VersionFrom = 3)]
        public override decimal ContingentPerYear 
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        /// <summary>
        /// In SuF_I the cell sums column W of the Tn table (W18:W517, each row's TotalHours); in
        /// SuF_II it reads S17 of the sum row. There is no mapping from version 3 on.
        /// </summary>
        [ExcelCell("S9", "∑ geleisteter Stunden für TN", "SuF_I", VersionTo = 2), ExcelCellFormula("SUMME(W18:W517)", "Tn", VersionTo = 2)]
        [ExcelCell("T9", "∑ geleisteter Stunden für TN", "SuF_II", VersionTo = 2), ExcelCellFormula("S17", "Tn", VersionTo = 2)]
        public override decimal TotalTnHours
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public override decimal PreviousMonthTransferBalance
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("S10", "∑ Übertrag nicht abrechenbare Zeiteinheit Vormonat", "SuF_I", VersionTo = 2)]
        [ExcelCell("T10", "∑ Übertrag nicht abrechenbare Zeiteinheit Vormonat", "SuF_II", VersionTo = 2)]
        [ExcelCell("O5", "∑ Übertrag nicht abrechenbare Zeiteinheit Vormonat (Im ersten Nachweismonat des zweiten und dritten Maßnahmejahres sind keine Zeiteinheiten als Übertrag einzutragen)", "SuF", VersionFrom = 3)]
        public override decimal PreviousMonthTransferBalanceDisplayValue
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }    

        /// <summary>
        /// For versions up to 2 the sheet computes this as hours for Tn plus the carried-over
        /// balance, for example 12.5 + 0.75 = 13.25.
        /// </summary>
        [ExcelCell("S11", "∑ Stunden insgesamt", "SuF_I", VersionTo = 2), ExcelCellFormula("S9+S10", "TotalTnHours", "PreviousMonthTransferBalance", VersionTo = 2)]
        [ExcelCell("T11", "∑ Stunden insgesamt", "SuF_II", VersionTo = 2), ExcelCellFormula("T9+T10", "TotalTnHours", "PreviousMonthTransferBalance", VersionTo = 2)]
        public override decimal TotalHours
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("S12", "davon abrechenbar", "SuF_I", VersionTo = 2)]
        [ExcelCell("T12", "∑ Stunden insgesamt", "SuF_II", VersionTo = 2)]
        [ExcelCell("O7", "∑ Stunden insgesamt", "SuF", VersionFrom = 3)]
        public override decimal ChargableHours
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public override decimal NextMonthTransferBalance
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("S13", "Übertrag nicht abrechenbare Zeiteinheit für Folgemonat", "SuF_I", VersionTo = 2)]
        [ExcelCell("T13", "Übertrag nicht abrechenbare Zeiteinheit für Folgemonat", "SuF_II", VersionTo = 2)]
        public override decimal NextMonthTransferBalanceDisplayValue 
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }       

        #endregion

        #region Teilnehmer

        /// <summary>
        /// Holds all participants, shown or not; ReadValues and UpdateVisibleTn both read it, so it
        /// must be filled before either runs.
        /// </summary>
        public override IEnumerable<SufTnViewModel> Tn
        {
            get => GetValue<IEnumerable<SufTnViewModel>>();
            set => SetValue(value);
        }

        [ExcelCellRange("B17:S17", "Tn-Summe-Tabelle", "SuF_II", VersionTo = 2)]
        public SufTnSumViewModel TotalTn
        {
            get => GetValue<SufTnSumViewModel>();
            set => SetValue(value);
        }

        [ExcelCellRange("B18:W517", "Tn-Tabelle", "SuF_I", VersionTo = 2)]
        [ExcelCellRange("B19:O717", "Tn-Tabelle", "SuF", VersionFrom = 3)]
        public IEnumerable<SufTnViewModel> VisibleTn
        {
            get => GetValue<IEnumerable<SufTnViewModel>>();
            set => SetValue(value);
        }

        /// <summary>
        /// Each Sbb participant must match exactly one Tn on TeilnahmeverlaufId, ClientNumber and
        /// the first AbrechnungTn id, and Single throws on no match or on duplicates. Tn without an
        /// Sbb counterpart keep their previous ShowInReport and are left out of VisibleTn.
        /// </summary>
        internal void UpdateVisibleTn(IEnumerable<SbbTnViewModel> SbBVisibleTn)
        {
            var visibleTns = new List<SufTnViewModel>();
            foreach (var sbbTn in SbBVisibleTn)
            {
                // On the Tn side, a null id array compares as null, while an empty one yields
                // Guid.Empty.
                var tn = Tn.Single(x => x.TeilnahmeverlaufId == sbbTn.TeilnahmeverlaufId &&
                                        x.ClientNumber == sbbTn.ClientNumber &&
                                       (x.AbrechnungTnIds?.FirstOrDefault() ?? null) == (sbbTn.AbrechnungTnIds?.FirstOrDefault() ?? null));

                tn.ShowInReport = sbbTn.ShowInReport;

                if (tn.ShowInReport) visibleTns.Add(tn);
            }

            // The sum row's model now receives counts over visible Tn instead of the all-Tn sums
            // set in ReadValues, and RestoreOriginalValues is called only after all eight counts
            // are set. TotalTn must already exist, which ReadValues ensures.
            VisibleTn = visibleTns.ToArray();
            var originalItem = TotalTn.OriginalItem;
            originalItem.SetGroupCount(1, VisibleTn.Sum(x => x.GroupCount1));
            originalItem.SetGroupCount(2, VisibleTn.Sum(x => x.GroupCount2));
            originalItem.SetGroupCount(3, VisibleTn.Sum(x => x.GroupCount3));
            originalItem.SetGroupCount(4, VisibleTn.Sum(x => x.GroupCount4));
            originalItem.SetGroupCount(5, VisibleTn.Sum(x => x.GroupCount5));
            originalItem.SetGroupCount(6, VisibleTn.Sum(x => x.GroupCount6));
            originalItem.SetGroupCount(7, VisibleTn.Sum(x => x.GroupCount7));
            originalItem.SetGroupCount(8, VisibleTn.Sum(x => x.GroupCount8));
            TotalTn.RestoreOriginalValues();
        }

        internal override void CalculateValues()
        {
            // Without TotalTn, for example before ReadValues, TotalTnHours keeps its previous
            // value.
            if (TotalTn != null)
            {
                // This is written by property name before base.CalculateValues, so the base step
                // runs with the sum row's hours.
                SetValue(TotalTn.TotalHours, "TotalTnHours");
            }

            base.CalculateValues();
        }

        internal override decimal CalculateTotalTnHours(IEnumerable<SufTnViewModel> tn)
        {
            // The argument is not used; the result is the sum of TotalHours over VisibleTn, so
            // participants hidden from the report do not count.
            return VisibleTn.Sum(x => x.TotalHours);
        }

        #endregion

        public override void ReadValues(SufModelBase Item)
        {
            base.ReadValues(Item);
            // The sum model starts from all Tn, not only the visible ones; UpdateVisibleTn later
            // replaces these counts.
            var sufTnModel = new SufTnModel();
            sufTnModel.SetGroupCount(1, Tn.Sum(x => x.GroupCount1));
            sufTnModel.SetGroupCount(2, Tn.Sum(x => x.GroupCount2));
            sufTnModel.SetGroupCount(3, Tn.Sum(x => x.GroupCount3));
            sufTnModel.SetGroupCount(4, Tn.Sum(x => x.GroupCount4));
            sufTnModel.SetGroupCount(5, Tn.Sum(x => x.GroupCount5));
            sufTnModel.SetGroupCount(6, Tn.Sum(x => x.GroupCount6));
            sufTnModel.SetGroupCount(7, Tn.Sum(x => x.GroupCount7));
            sufTnModel.SetGroupCount(8, Tn.Sum(x => x.GroupCount8));
            TotalTn = new SufTnSumViewModel(sufTnModel);
        }
    }
}
