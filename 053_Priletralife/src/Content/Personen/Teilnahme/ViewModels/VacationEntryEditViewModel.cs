/*
 * Edits the date range of one VacationEntryViewModel and, for entries whose Richtung is
 * WerktageUmwandeln, recomputes its day count. Setting DateFrom or DateTo rebuilds the entry's
 * Zeitraum and may start a calculation. That calculation counts free days from the database and
 * writes the remaining days to Tage2. It also supplies the preset ranges for a date editor's
 * picker.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System;
using System.Collections.Generic;
using System.Linq;

using Raldero.Components.UI;
using Raldero.Types;
using Raldero.Types.Enums;
using Raldero.Types.DataObjects;
using Raldero.Infrastructure;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Threading.Tasks;
using Priletra.life.Aw;
using Priletra.life.Api;
using System.Security;

namespace Priletra.life.Content.Personen.Teilnahme.ViewModels
{
	public class VacationEntryEditViewModel : ViewModelBase
	{
        public VacationEntryEditViewModel(VacationEntryViewModel entry)
        {
            // The allowed window is fixed when the editor is created and runs from now minus
            // VacationMaxPastYears to now plus VacationMaxFutureYears.
            MaxDate = DateTime.Now.AddYears(App.ClientDbSettings.VacationMaxFutureYears);
            MinDate = DateTime.Now.AddYears(-App.ClientDbSettings.VacationMaxPastYears);

            EditEntry = entry;
            // The named SetValue fills the stored values without the UpdateZeitraum callback that
            // the property setters pass. Opening the editor therefore neither rebuilds Zeitraum
            // nor starts a calculation.
            SetValue(entry.Zeitraum?.Von, nameof(DateFrom));
            SetValue(entry.Zeitraum?.Bis, nameof(DateTo));
        }

        public DateTime MinDate { get; private set; }
        public DateTime MaxDate { get; private set; }

        public VacationEntryViewModel EditEntry { get; set; }

		/// <summary>
		/// IsCalculating blocks a second start while one is running. Because CalculationAsync
		/// finishes synchronously, the flag is already reset by the time the await returns.
		/// </summary>
		private async void StartCalculating()
		{
			if (!IsCalculating)
			{
				IsCalculating = true;

				await CalculationAsync(CalculationEnded);
			}
		}

		/// <summary>
		/// All work happens synchronously inside the using block, including the callback, before a
		/// completed task is returned. GetFreeDays is called with the entry's TnId, AuftragId and a
		/// copy of its range, and only the length of the returned array is used.
		/// </summary>
		private Task CalculationAsync(Action<int> Callback)
		{
            using (var db = ConnectionManager.NewDataContext(nameof(CalculationAsync)))
            {
                Callback?.Invoke(Priletra.life.Aw.Anwesenheiten.GetFreeDays(db, EditEntry.TnId, EditEntry.AuftragId, new ZeitraumType(EditEntry.Zeitraum), true, true).Length);
            }
            return Task.CompletedTask;
        }

		private void CalculationEnded(int freedays)
		{
			// Counts the days of the range inclusively and subtracts the free days. For example,
			// Bis nine days after Von gives 9 + 1 = 10 days, and with 4 free days Tage2 becomes 6.
			// A result of zero or less leaves Tage2 unchanged.
			double t = (EditEntry.Zeitraum.Bis.GetValueOrDefault() - EditEntry.Zeitraum.Von.GetValueOrDefault()).TotalDays + 1 - freedays;
			if (t > 0) EditEntry.Tage2 = t;

			IsCalculating = false;
		}

		public bool IsCalculating
		{
			get => GetValue<bool>();
			private set => SetValue(value);
		}

		public DateTime? DateFrom
		{
			get => GetValue<DateTime?>();
			set => SetValue(value, UpdateZeitraum);
		}

		public DateTime? DateTo
		{
			get => GetValue<DateTime?>();
			set => SetValue(value, UpdateZeitraum);
		}

		/// <summary>
		/// Runs on every DateFrom or DateTo change, so Zeitraum is replaced even while one end is
		/// still null. The calculation is only started once the range is a valid timespan and the
		/// entry's Richtung is WerktageUmwandeln.
		/// </summary>
		private void UpdateZeitraum()
		{
			EditEntry.Zeitraum = new ZeitraumType(DateFrom, DateTo);

			if (EditEntry.Zeitraum.IsValidTimespan && EditEntry.Richtung == Urlaubsanspruch.WerktageUmwandeln)
            {
				StartCalculating();
            }
		}

		protected override bool ChangeTrackingEnabled => false;

		/// <summary>
		/// Uses DateFrom as the reference date, or today when it is null. The eight ranges are
		/// rebuilt only when the list is empty, does not hold eight entries, or does not start at
		/// the reference date. Otherwise the existing list stays as it is. The week ranges count
		/// from the Monday of the reference week, so "Nächste 2 Wochen" covers Monday+7 through
		/// Monday+20, which is 14 days.
		/// </summary>
		public void RequestPredefinedDateRanges(DevExpress.Xpf.Editors.PredefinedRangeEventArgs e)
		{
			DateTime refdate = DateFrom ?? DateTime.Now.Date;
			DateTime monday = DateTimeHelper.GetMondayDate(refdate);

			if (!e.Ranges.Any() || e.Ranges.Count != 8 || e.Ranges.First().Start != refdate)
			{
				e.Ranges.Clear();
				e.Ranges.Add(new DevExpress.Xpf.Editors.PredefinedDateRange("Heute", refdate, refdate));
				e.Ranges.Add(new DevExpress.Xpf.Editors.PredefinedDateRange("Morgen", refdate.AddDays(1), refdate.AddDays(1)));
				e.Ranges.Add(new DevExpress.Xpf.Editors.PredefinedDateRange("Übermorgen", refdate.AddDays(2), refdate.AddDays(2)));
				e.Ranges.Add(new DevExpress.Xpf.Editors.PredefinedDateRange("Diese Woche", monday, monday.AddDays(6)));
				e.Ranges.Add(new DevExpress.Xpf.Editors.PredefinedDateRange("Nächste Woche", monday.AddDays(7), monday.AddDays(13)));
				e.Ranges.Add(new DevExpress.Xpf.Editors.PredefinedDateRange("Nächste 2 Wochen", monday.AddDays(7), monday.AddDays(20)));
				e.Ranges.Add(new DevExpress.Xpf.Editors.PredefinedDateRange($"{refdate.Year}", new DateTime(refdate.Year, 1, 1), new DateTime(refdate.Year, 12, 31)));
				e.Ranges.Add(new DevExpress.Xpf.Editors.PredefinedDateRange($"{refdate.Year+1}", new DateTime(refdate.Year+1, 1, 1), new DateTime(refdate.Year+1, 12, 31)));
			}
		}
	}
}
