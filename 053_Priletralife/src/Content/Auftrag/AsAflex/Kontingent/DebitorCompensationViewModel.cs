/*
 * Builds a one-year compensation summary for an order's debtor from a list of month and
 * hour-contingent pairs. The constructor stores the order and the pairs, then
 * ApplyContingentDetails fetches that year's ContingentDetailViewModel from
 * Order.ContingentDetailYears and zeroes its used totals. CalculateMonths then walks the pairs and
 * spreads each month's SuF and SbB hours over three places: the used totals, the MonthN
 * properties, and a two-row DataTable. The month properties carry ExcelCell attributes that tie
 * each value to two worksheet cells, one per sheet label.
 */
using System;
using System.Data;
using Raldero.Components.Attributes;
using Raldero.Components.UI;
using Priletra.life.Erfassung.Ausgabe;
using Priletra.life.Managers.Kontingente;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
	public class DebitorCompensationViewModel : ViewModelBase
	{
		protected override bool ChangeTrackingEnabled => false;

		public DebitorCompensationViewModel(OrderViewModel order,
											EvaluationYearModel year,
											(EvaluationMonthModel Month, MonthlyTotalHoursContingentViewModel Contingents)[] contingents)
		{
			// Order and Contingents must be set before the two calls below, because both methods
			// read them.
			Order = order;
			Contingents = contingents;
			// Must run before CalculateMonths: CalculateMonths adds into ContingentDetails, which
			// is still unset until this call assigns it.
			ApplyContingentDetails(year);
			CalculateMonths();
		}

		public string Mrf => Order.MRF;
		public string DebitorName => Order.Debitor;

		public decimal TotalContingentPerYear => ContingentDetails.Contingent;
		/// <summary>
		/// UsedContingent is zeroed in ApplyContingentDetails, and CalculateMonths adds only to the
		/// Sbb and Suf used totals. So with Contingent 500, this returns 500 right after
		/// construction.
		/// </summary>
		public decimal TotalContingentRemainder => ContingentDetails.Contingent - ContingentDetails.UsedContingent;
		/// <summary>
		/// Overwritten on every loop pass in CalculateMonths, so it ends up holding the
		/// NextMonthTransferBalance of the last entry in Contingents.
		/// </summary>
		public decimal LastMonthSufRemainder { get { return GetValue<decimal>(); } set { SetValue(value); } }
		public decimal? TransferHourContingent { get { return GetValue<decimal?>(); } set { SetValue(value); } }


		public OrderViewModel Order { get { return GetValue<OrderViewModel>(); } set { SetValue(value); } }
		public ContingentDetailViewModel ContingentDetails { get { return GetValue<ContingentDetailViewModel>(); } set { SetValue(value); } }
		/// <summary>
		/// The array order decides the column order in Data and which entry supplies
		/// LastMonthSufRemainder.
		/// </summary>
		public (EvaluationMonthModel Month, MonthlyTotalHoursContingentViewModel Contingents)[] Contingents
		{ get { return GetValue<(EvaluationMonthModel, MonthlyTotalHoursContingentViewModel)[]>(); } set { SetValue(value); } }

		/// <summary>
		/// Every month property has two cells in the same column: rows 60/61 for the
		/// "Ausgleichszahlung" label and rows 63/64 for "Ausgleichszahlung mit Übertrag", with SuF
		/// in the upper row of each pair. Columns run from D for month 1 to O for month 12.
		/// </summary>
		[ExcelCell("D60", "Tn-Stunden SuF im 1. Monat", "Ausgleichszahlung")]
		[ExcelCell("D63", "Tn-Stunden SuF im 1. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month1SufHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("D61", "Tn-Stunden SbB im 1. Monat", "Ausgleichszahlung")]
		[ExcelCell("D64", "Tn-Stunden SbB im 1. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month1SbbHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("E60", "Tn-Stunden SuF im 2. Monat", "Ausgleichszahlung")]
		[ExcelCell("E63", "Tn-Stunden SuF im 2. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month2SufHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("E61", "Tn-Stunden SbB im 2. Monat", "Ausgleichszahlung")]
		[ExcelCell("E64", "Tn-Stunden SbB im 2. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month2SbbHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("F60", "Tn-Stunden SuF im 3. Monat", "Ausgleichszahlung")]
		[ExcelCell("F63", "Tn-Stunden SuF im 3. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month3SufHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("F61", "Tn-Stunden SbB im 3. Monat", "Ausgleichszahlung")]
		[ExcelCell("F64", "Tn-Stunden SbB im 3. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month3SbbHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("G60", "Tn-Stunden SuF im 4. Monat", "Ausgleichszahlung")]
		[ExcelCell("G63", "Tn-Stunden SuF im 4. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month4SufHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("G61", "Tn-Stunden SbB im 4. Monat", "Ausgleichszahlung")]
		[ExcelCell("G64", "Tn-Stunden SbB im 4. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month4SbbHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("H60", "Tn-Stunden SuF im 5. Monat", "Ausgleichszahlung")]
		[ExcelCell("H63", "Tn-Stunden SuF im 5. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month5SufHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("H61", "Tn-Stunden SbB im 5. Monat", "Ausgleichszahlung")]
		[ExcelCell("H64", "Tn-Stunden SbB im 5. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month5SbbHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("I60", "Tn-Stunden SuF im 6. Monat", "Ausgleichszahlung")]
		[ExcelCell("I63", "Tn-Stunden SuF im 6. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month6SufHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("I61", "Tn-Stunden SbB im 6. Monat", "Ausgleichszahlung")]
		[ExcelCell("I64", "Tn-Stunden SbB im 6. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month6SbbHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("J60", "Tn-Stunden SuF im 7. Monat", "Ausgleichszahlung")]
		[ExcelCell("J63", "Tn-Stunden SuF im 7. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month7SufHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("J61", "Tn-Stunden SbB im 7. Monat", "Ausgleichszahlung")]
		[ExcelCell("J64", "Tn-Stunden SbB im 7. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month7SbbHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("K60", "Tn-Stunden SuF im 8. Monat", "Ausgleichszahlung")]
		[ExcelCell("K63", "Tn-Stunden SuF im 8. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month8SufHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("K61", "Tn-Stunden SbB im 8. Monat", "Ausgleichszahlung")]
		[ExcelCell("K64", "Tn-Stunden SbB im 8. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month8SbbHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("L60", "Tn-Stunden SuF im 9. Monat", "Ausgleichszahlung")]
		[ExcelCell("L63", "Tn-Stunden SuF im 9. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month9SufHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("L61", "Tn-Stunden SbB im 9. Monat", "Ausgleichszahlung")]
		[ExcelCell("L64", "Tn-Stunden SbB im 9. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month9SbbHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("M60", "Tn-Stunden SuF im 10. Monat", "Ausgleichszahlung")]
		[ExcelCell("M63", "Tn-Stunden SuF im 10. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month10SufHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("M61", "Tn-Stunden SbB im 10. Monat", "Ausgleichszahlung")]
		[ExcelCell("M64", "Tn-Stunden SbB im 10. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month10SbbHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("N60", "Tn-Stunden SuF im 11. Monat", "Ausgleichszahlung")]
		[ExcelCell("N63", "Tn-Stunden SuF im 11. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month11SufHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("N61", "Tn-Stunden SbB im 11. Monat", "Ausgleichszahlung")]
		[ExcelCell("N64", "Tn-Stunden SbB im 11. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month11SbbHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("O60", "Tn-Stunden SuF im 12. Monat", "Ausgleichszahlung")]
		[ExcelCell("O63", "Tn-Stunden SuF im 12. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month12SufHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		[ExcelCell("O61", "Tn-Stunden SbB im 12. Monat", "Ausgleichszahlung")]
		[ExcelCell("O64", "Tn-Stunden SbB im 12. Monat", "Ausgleichszahlung mit Übertrag")]
		public decimal Month12SbbHours { get { return GetValue<decimal>(); } set { SetValue(value); } }

		/// <summary>
		/// These two properties are nullable and are set only when a partial second month appears
		/// (month number 13). They go to column P.
		/// </summary>
		[ExcelCell("P60", "Tn-Stunden SuF im 2. Teilmonat", "Ausgleichszahlung")]
		[ExcelCell("P63", "Tn-Stunden SuF im 2. Teilmonat", "Ausgleichszahlung mit Übertrag")]
		public decimal? MonthRemainderSufHours { get { return GetValue<decimal?>(); } set { SetValue(value); } }

		[ExcelCell("P61", "Tn-Stunden SbB im 2. Teilmonat", "Ausgleichszahlung")]
		[ExcelCell("P64", "Tn-Stunden SbB im 2. Teilmonat", "Ausgleichszahlung mit Übertrag")]
		public decimal? MonthRemainderSbbHours { get { return GetValue<decimal?>(); } set { SetValue(value); } }


		/// <summary>
		/// Holds a "Source" text column plus one decimal column "MonthN" per processed entry, with
		/// one SuF row and one SbB row.
		/// </summary>
		public DataTable Data { get { return GetValue<DataTable>(); } set { SetValue(value); } }


		/// <summary>
		/// The used totals are reset because CalculateMonths accumulates into them with +=. Without
		/// the reset, values already stored on the fetched details would be added to.
		/// </summary>
		private void ApplyContingentDetails(EvaluationYearModel year)
		{
			ContingentDetails = Order.ContingentDetailYears[year];
			ContingentDetails.UsedContingent = 0.0m;
			ContingentDetails.UsedContingentSbb = 0.0m;
			ContingentDetails.UsedContingentSuf = 0.0m;
		}

		/// <summary>
		/// Each entry yields a SuF value (SuF.ChargableHours) and a SbB value (SbB.TotalTnHours).
		/// These go into the used totals, a DataTable column and the matching month properties.
		/// After the loop, the last entry's SuF transfer balance is added to UsedContingentSuf.
		/// </summary>
		private void CalculateMonths()
		{
			DataTable dataTable = new DataTable();
			DataRow sufDataRow = dataTable.NewRow();
			DataRow sbbDataRow = dataTable.NewRow();
			dataTable.Columns.Add("Source");
			sufDataRow["Source"] = "Stunden SuF";
			sbbDataRow["Source"] = "Stunden SbB";

			foreach (var dataItem in Contingents)
			{
				int monthNumber = dataItem.Month.Number;

				// An entry with Number 2 and IsFullMonth false is routed to slot 13, that is,
				// column Month13 and the MonthRemainder properties. Number 2 with IsFullMonth true
				// stays in Month2, and a partial month with any other number keeps its number.
				if (dataItem.Month.IsFullMonth is false && dataItem.Month.Number == 2)
					monthNumber = 13; //dataItem 2 = second part of their month

				var hourConsumption = dataItem.Contingents;

				// SuF counts chargeable hours while SbB counts total Tn hours; the "Minutes"
				// variables are stored in the hour properties unchanged.
				var sufChargeMinutes = hourConsumption.SuF.ChargableHours;
				var sbbChargeMinutes = hourConsumption.SbB.TotalTnHours;

				ContingentDetails.UsedContingentSbb += sbbChargeMinutes;
				ContingentDetails.UsedContingentSuf += sufChargeMinutes;

				string dataColumn = $"Month{monthNumber}";

				// If two entries map to the same month number, the second Columns.Add throws a
				// DuplicateNameException, so each slot may occur at most once.
				dataTable.Columns.Add(dataColumn, typeof(decimal));
				sufDataRow[dataColumn] = sufChargeMinutes;
				sbbDataRow[dataColumn] = sbbChargeMinutes;
				LastMonthSufRemainder = hourConsumption.SuF.NextMonthTransferBalance;

				// Only slots 1 to 13 are accepted. For example, Number 0 or 14 reaches the default
				// branch and throws an IndexOutOfRangeException after the totals and table for
				// that entry were already updated.
				switch (monthNumber)
				{
					case 1:
						Month1SufHours = sufChargeMinutes;
						Month1SbbHours = sbbChargeMinutes;
						break;
					case 2:
						Month2SufHours = sufChargeMinutes;
						Month2SbbHours = sbbChargeMinutes;
						break;
					case 3:
						Month3SufHours = sufChargeMinutes;
						Month3SbbHours = sbbChargeMinutes;
						break;
					case 4:
						Month4SufHours = sufChargeMinutes;
						Month4SbbHours = sbbChargeMinutes;
						break;
					case 5:
						Month5SufHours = sufChargeMinutes;
						Month5SbbHours = sbbChargeMinutes;
						break;
					case 6:
						Month6SufHours = sufChargeMinutes;
						Month6SbbHours = sbbChargeMinutes;
						break;
					case 7:
						Month7SufHours = sufChargeMinutes;
						Month7SbbHours = sbbChargeMinutes;
						break;
					case 8:
						Month8SufHours = sufChargeMinutes;
						Month8SbbHours = sbbChargeMinutes;
						break;
					case 9:
						Month9SufHours = sufChargeMinutes;
						Month9SbbHours = sbbChargeMinutes;
						break;
					case 10:
						Month10SufHours = sufChargeMinutes;
						Month10SbbHours = sbbChargeMinutes;
						break;
					case 11:
						Month11SufHours = sufChargeMinutes;
						Month11SbbHours = sbbChargeMinutes;
						break;
					case 12:
						Month12SufHours = sufChargeMinutes;
						Month12SbbHours = sbbChargeMinutes;
						break;
					case 13:
						MonthRemainderSufHours = sufChargeMinutes;
						MonthRemainderSbbHours = sbbChargeMinutes;
						break;
					default:
						throw new IndexOutOfRangeException();
				}
			}

			// The final transfer balance counts as used SuF. For example, chargeable SuF of 10 and
			// 12 with a last balance of 3 gives UsedContingentSuf 25.
			ContingentDetails.UsedContingentSuf += LastMonthSufRemainder;
			// The rows are added only after the loop, once every month column exists.
			dataTable.Rows.Add(sufDataRow);
			dataTable.Rows.Add(sbbDataRow);
			Data = dataTable;
		}
	}
}
