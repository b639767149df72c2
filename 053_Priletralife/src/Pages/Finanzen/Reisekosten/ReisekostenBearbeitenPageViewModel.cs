/*
 * Edits one participant's travel-cost record, held in DbEntry, and exposes its billing period,
 * cost rows, absence entries, computed totals and warning brushes and tooltips for binding.
 * Reading Abrechnungszeitraum keeps FreieTage in step with the period: it loads free days from the
 * database only when the participation changes or the period grows past the cached range. Absences
 * are matched against attendance records either in the background (GenerateFehlzeiten, then
 * GetAwDatesAsyncEnded on the dispatcher) or on the caller's thread (GenerateFehlzeitenSyncron).
 * Both paths use GetAwDatesAsync and GetFehlzeiten, which mark existing entries and build new
 * ones. The totals are computed on every read, so bound views see new values once
 * UpdateSummaryPage raises their change notifications.
 */
using seltania.controlsWPF;
using Priletra.ai.Desktop;
using Priletra.Cloud;
using Priletra.connect.core;
using Priletra.emaw.Core;
using Priletra.life;
using Priletra.life.Aw;
using Priletra.life.Components.ValueEditors;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.DataInterface.Attributes;
using Priletra.life.Infrastructure.Services;
using Priletra.life.Security;
using Priletra.Setup.Helper;
using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Enums;
using Raldero.Types.Attributes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using System.Windows;
using System.Windows.Media;


namespace Priletra.life.Pages.Finanzen.Reisekosten
{
    public partial class ReisekostenBearbeitenPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Raised by GetAwDatesAsyncEnded with the entries built from attendance records that had
        /// no matching day yet; that path does not add them to Fehlzeiten itself, so the subscriber
        /// decides where they go.
        /// </summary>
        public event AddAutoFehlzeitenEventHandler AddAutoFehlzeiten;

        public delegate void AddAutoFehlzeitenEventHandler(IEnumerable<ReisekostenBearbeitenPageFehlzeitViewModel> FehlzeitenToAdd);
        public ReisekostenBearbeitenPage.PageEditModes PageEditMode = default;

		private FahrkostenlistenTn _DbEntry = default;
		/// <summary>
		/// Cache key for FreieTage: the participation ID and the period that the free days were
		/// last loaded or filtered for; the Abrechnungszeitraum getter reads and writes these under
		/// lock(this).
		/// </summary>
		private int _LastFreeDaysTvID = default;
		private ZeitraumType? _LastFreeDaysZeitraum = default;
		public IEnumerable<DateTime>? FreieTage = default;
		private int _TnKostenID = default;
		private ReisekostenBearbeitenPageKostenViewModel? _SelectedVerpflegungskosten = default;
		private bool _IsAbgleichBusy = default;
		private ReisekostenBearbeitenPageFehlzeitViewModel? _SelectedFehlzeit = default;
		private ReisekostenBearbeitenPageKostenViewModel? _SelectedFahrtkosten = default;
		/// <summary>
		/// Travel kinds left out of SonstigeKosten; every row whose kind is not in this list counts
		/// as "other".
		/// </summary>
		private readonly Fahrtkostenarten[] SonstigeExceptions = new Fahrtkostenarten[]
		{
			Fahrtkostenarten.ÖPNP,
			Fahrtkostenarten.Mitfahrt,
			Fahrtkostenarten.KFZ,
			Fahrtkostenarten.KFZ_kWh,
			Fahrtkostenarten.Rad,
			Fahrtkostenarten.Verpflegung,
		};

		public ReisekostenBearbeitenPageViewModel()
        {

            // The command is enabled only when DbEntry, FreieTage and both period dates are set
            // and the stored workday count differs from the inclusive calendar-day span. For
            // example, Monday to the following Friday is 4 days apart, plus 1, giving 5; a stored
            // 5 disables it.
            RecalcWorkdaysCommand = new ConditionCommand(ExecuteRecalcWorkdays, null)
                                    .AddCondition(new BooleanCondition<ReisekostenBearbeitenPageViewModel>(this, (ViewModel, Parameter) => ViewModel != null && ViewModel.DbEntry != null && ViewModel.FreieTage != null && ViewModel.Abrechnungszeitraum.Von != null && ViewModel.Abrechnungszeitraum.Bis != null && ViewModel.DbEntry.AnzahlArbeitstage != (int)((ViewModel.Abrechnungszeitraum.Bis.Value.Date - ViewModel.Abrechnungszeitraum.Von.Value.Date).TotalDays + 1)));

            AutoFehlzeitenCommand = new RelayCommand(ExecuteAutoFehlzeiten, (parameter) => true);
        }

		[DontShowInReport]
		public FahrkostenlistenTn? DbEntry
		{
			get
			{
				return _DbEntry;
			}
			set
			{
				// Notifying Abrechnungszeitraum makes bindings re-read that getter, which
				// refreshes the FreieTage cache for the new record; SetDbEntry skips both
				// notifications.
				_DbEntry = value;
				this.Changed(nameof(DbEntry));
				this.Changed(nameof(Abrechnungszeitraum));
			}
		}
		public Int32 AnzahlArbeitstage
		{
			get
			{
				return DbEntry?.AnzahlArbeitstage ?? 0;
			}
		}

		public ZeitraumType? Abrechnungszeitraum
		{
			get
			{
				// The getter also maintains the FreieTage cache and returns the period unchanged.
				var _Zeitraum = DbEntry?.Zeitraum;

				if(_Zeitraum != null)
				{
					// A non-empty message means the period is incomplete or reversed; then free
					// days are only reset, to an empty array, and only when the participation ID
					// is missing or differs from the cached one.
					if(CheckAbrechnungszeitraum(_Zeitraum) != string.Empty)
					{
						lock(this)
						{
							if(DbEntry?.TeilnahmeverlaufID == null || _LastFreeDaysTvID != DbEntry.TeilnahmeverlaufID.Value)
							{
								_LastFreeDaysTvID = DbEntry?.TeilnahmeverlaufID?? default;

								_LastFreeDaysZeitraum = null;

								FreieTage = Array.Empty<DateTime>();
							}
						}
					}
					else
					{
						if(DbEntry?.TeilnahmeverlaufID != null)
						{
							lock(this)
							{
								// A different participation invalidates the cached period, which
								// forces the database load below.
								if(_LastFreeDaysTvID != DbEntry.TeilnahmeverlaufID!.Value)
								{
									_LastFreeDaysTvID = DbEntry.TeilnahmeverlaufID.Value;

									_LastFreeDaysZeitraum = null;
								}

								// Reload when nothing is cached or the new period starts earlier
								// or ends later than the cached one. For example, with the 1st to
								// the 31st cached, the 5th to the 20th is filtered in memory
								// below, but the 1st to the 25th starts earlier and reloads.
								if(_LastFreeDaysZeitraum == null || _LastFreeDaysZeitraum.Von! > _Zeitraum.Von! || _LastFreeDaysZeitraum.Bis! < _Zeitraum.Bis!)
								{
									using(var _Context = ConnectionManager.NewDataContext("Abrechnungszeitraum", null))
									{
										// The copy becomes the cache key, so later edits to
										// DbEntry.Zeitraum can be compared against it.
										_LastFreeDaysZeitraum = new ZeitraumType(_Zeitraum);

										FreieTage = Anwesenheiten.GetFreeDays(_Context, DbEntry!.TeilnahmeverlaufID!.Value, null, _LastFreeDaysZeitraum, true, true);

										this.Changed(nameof(ArbeitsfreieTage));
									}
								}
								else
								{
									// The period lies inside the cached one; when it differs,
									// FreieTage is narrowed in memory and the cache shrinks to the
									// new period, so widening again later triggers a reload.
									if(_LastFreeDaysZeitraum != _Zeitraum)
									{
										_LastFreeDaysZeitraum = new ZeitraumType(_Zeitraum);

										FreieTage = FreieTage!.Where(x => x >= _Zeitraum.Von!.Value && x <= _Zeitraum.Bis!.Value).ToArray();

										this.Changed(nameof(ArbeitsfreieTage));
									}
								}
							}
						}
					}
				}

				return DbEntry?.Zeitraum;
			}
			set
			{
				DbEntry!.Zeitraum = value;
			
				this.Changed(nameof(Abrechnungszeitraum));
			}
		}
		public ConditionCommand RecalcWorkdaysCommand { get; set; }

		/// <summary>
		/// Collects one message per problem, each ending in a newline; a missing start and a
		/// missing end give two lines, and a reversed range is checked only when both dates are
		/// set. An empty string means valid, which the Abrechnungszeitraum getter relies on.
		/// </summary>
		public static string CheckAbrechnungszeitraum(ZeitraumType value)
		{
			var _r = string.Empty;

			if(value.Bis == null)
			{
				_r = _r + "Das Enddatum fehlt." + Environment.NewLine;
			}

			if(value.Von == null)
			{
				_r = _r + "Das Anfgangsdatum fehlt." + Environment.NewLine;
			}

			if(value.Von != null)
			{
				if(value.Bis != null)
				{
					if(value.Von.Value > value.Bis.Value)
					{
						_r = _r + "Das Enddatum liegt vor dem Anfangsdatum." + Environment.NewLine;
					}
				}
			}

			return _r;	
		}

		[DontShowInReport]
		public IEnumerable<DateTime> ArbeitsfreieTage
		{
			get
			{
				// Combines the days of absence entries inside the period (a null bound leaves that
				// side open, and the comparison uses dates only) with FreieTage, and drops
				// duplicate days; reading Abrechnungszeitraum here may itself refresh FreieTage.
				return Fehlzeiten.Where(x => (Abrechnungszeitraum!.Von == null || (Abrechnungszeitraum.Von != null && Abrechnungszeitraum.Von.Value.Date <= x.DbEntry.Tag.Date)) && (Abrechnungszeitraum.Bis == null || (Abrechnungszeitraum.Bis != null && Abrechnungszeitraum.Bis.Value.Date >= x.DbEntry.Tag.Date))).Select(x => x.DbEntry.Tag).Concat(FreieTage!).Distinct().ToArray();
			}
		}
		[DontShowInReport]
		public Int32 TnKostenID
		{
			get
			{
				return _TnKostenID;
			}
			set
			{
				_TnKostenID = value;

				this.Changed(nameof(TnKostenID));
			}
		}
		public Decimal GesamtVerpflegungskosten
		{
			get
			{
				return DbEntry?.GesamtVerpflKosten?? default;
			}
		}
		public Decimal GesamtFahrtkostenUngekappt
		{
			get
			{
				// Rows with Berechnungsart 1 count Preis1, falling back to Gesamtpreis and then 0;
				// all other rows count Gesamtpreis or 0. For example, a Berechnungsart 1 row with
				// Preis1 12.50 and Gesamtpreis 10 plus another row with Gesamtpreis 5 sum to
				// 17.50.
				return Fahrtkosten.Where(x => x.DbEntry.Berechnungsart == 1).Select(x => x.DbEntry.Preis1 ?? x.DbEntry.Gesamtpreis ?? 0).Sum() + Fahrtkosten.Where(x => x.DbEntry.Berechnungsart != 1).Select(x => x.DbEntry.Gesamtpreis ?? 0).Sum();
			}
		}
		public Decimal GesamtFahrtkosten
		{
			get
			{
				return DbEntry?.GesamtFahrkosten?? default;
			}
		}
		public Decimal GesamtKostenUngekappt
		{
			get
			{
				return GesamtFahrtkostenUngekappt + GesamtVerpflegungskosten;
			}
		}
		public Decimal GesamtKosten
		{
			get
			{
				return DbEntry?.Gesamtsumme?? default;
			}
		}
		[DontShowInReport]
		public Brush GesamtKraftfahrzeugForeground
		{
			get
			{
				// Shows red when the uncapped sum exceeds the stored total; with no record or no
				// stored total the comparison is against -1, so any non-negative sum shows red.
				if(GesamtFahrtkostenUngekappt > (DbEntry?.GesamtFahrkosten ?? -1))
				{
					return App.GetBrush("QlRedDark");
				}
				
				return App.GetBrush("Theme.Foreground");
			}
		}
		[DontShowInReport]
		public string? GesamtKraftfahrzeugToolTip
		{
			get
			{
				if(GesamtFahrtkostenUngekappt > (DbEntry?.GesamtFahrkosten ?? -1))
				{
					return "Die gesamten Fahrkosten von " + GesamtFahrtkostenUngekappt.ToString("C2") + " wurden aufgrund der Tages- bzw. Abrechnungsobergrenzen gekappt.";
				}

				return null;
			}
		}
		[DontShowInReport]
		public Fahrkostenlisten? KostenListe { get; set; } = default;
		public ObservableCollection<ReisekostenBearbeitenPageKostenViewModel> Verpflegungskosten { get; set; } = new ObservableCollection<ReisekostenBearbeitenPageKostenViewModel>();

		[DontShowInReport]
		public ReisekostenBearbeitenPageKostenViewModel? SelectedVerpflegungskosten
		{
			get
			{
				return _SelectedVerpflegungskosten;
			}
			set
			{
				_SelectedVerpflegungskosten = value;

				this.Changed(nameof(SelectedVerpflegungskosten));
			}
		}
		[DontShowInReport]
		public ObservableCollection<ReisekostenBearbeitenPageKostenViewModel> SelectedVerpflegungskostenList { get; set; } = new ObservableCollection<ReisekostenBearbeitenPageKostenViewModel>();

        /// <summary>
        /// The overview getter builds a new grouping on every read, so raising its change is enough
        /// to refresh it after Fehlzeiten changes.
        /// </summary>
        public void DetectChangesFehlzeiten()
        {
            this.Changed(nameof(FehlzeitenOverview));
		}

		[DontShowInReport]
		/// <summary>
		/// One group of the absence overview: its kind and its entries.
		/// </summary>
		private class FehlzeitenGroup<T1, T2>(T1 Key, T2 Items)
		{
			public T1 Key { get; } = Key;
			public T2 Items { get; } = Items;
		}

		public List<Object> FehlzeitenOverview
		{
			get
			{
				// Groups absence entries by Art, sorts each group by day and casts the groups to
				// Object so the list can be bound without exposing the private group type.
				return Fehlzeiten.GroupBy(x => x.Art).Select(Group => new FehlzeitenGroup<string, ReisekostenBearbeitenPageFehlzeitViewModel[]>(Group.Key, Group.OrderBy(y => y.DbEntry.Tag).ToArray())).Cast<Object>().ToList();
			}
		}
		public ObservableCollection<ReisekostenBearbeitenPageFehlzeitViewModel> Fehlzeiten { get; set; } = new ObservableCollection<ReisekostenBearbeitenPageFehlzeitViewModel>();

		[DontShowInReport]
		public bool IsAbgleichBusy
		{
			get
			{
				return _IsAbgleichBusy;
			}
			set
			{
				_IsAbgleichBusy = value;

				this.Changed(nameof(IsAbgleichBusy));
			}
		}
		[DontShowInReport]
		public ReisekostenBearbeitenPageFehlzeitViewModel? SelectedFehlzeit
		{
			get
			{
				return _SelectedFehlzeit;
			}
			set
			{
				_SelectedFehlzeit = value;

				this.Changed(nameof(SelectedFehlzeit));
			}
		}
		[DontShowInReport]
		public ObservableCollection<ReisekostenBearbeitenPageFehlzeitViewModel> SelectedFehlzeiten { get; set; } = new ObservableCollection<ReisekostenBearbeitenPageFehlzeitViewModel>();

		[DontShowInReport]
		public ObservableCollection<ReisekostenBearbeitenPageFehlzeitArtViewModel> FehlzeitArten { get; set; } = new ObservableCollection<ReisekostenBearbeitenPageFehlzeitArtViewModel>();
		public ObservableCollection<ReisekostenBearbeitenPageKostenViewModel> Fahrtkosten { get; set; } = new ObservableCollection<ReisekostenBearbeitenPageKostenViewModel>();

		[DontShowInReport]
		public ReisekostenBearbeitenPageKostenViewModel? SelectedFahrtkosten
		{
			get
			{
				return _SelectedFahrtkosten;
			}
			set
			{
				_SelectedFahrtkosten = value;

				this.Changed(nameof(SelectedFahrtkosten));
			}
		}
		[DontShowInReport]
		public ObservableCollection<ReisekostenBearbeitenPageKostenViewModel> SelectedFahrtkostenList { get; set; } = new ObservableCollection<ReisekostenBearbeitenPageKostenViewModel>();

		[DontShowInReport]
		public Brush KraftfahrzeugForeground
		{
			get
			{
				if(ValidateKilometerGrenze() == false)
				{
					return App.GetBrush("QlRedDark");
				}
				
				return App.GetBrush("Theme.Foreground");
			}
		}
		[DontShowInReport]
		public string KraftfahrzeugToolTip
		{
			get
			{
				if(ValidateKilometerGrenze() == false)
				{
					return "Die Abrechnungsgrenze von insg. " + KostenListe!.KmPreisMaxAbrechnung.ToString() + " pro Abrechnung (für km-abhängige Fahrtkosten) wurde überschritten.";
				}
				
				return string.Empty;
			}
		}

        /// <summary>
        /// Returns false only when a cost list exists, its limit is set and non-zero, and the
        /// vehicle costs exceed it; a limit of 0 or null means no limit.
        /// </summary>
        private bool ValidateKilometerGrenze()
        {
            if((KostenListe != null) && (KostenListe.KmPreisMaxAbrechnung != null) && (KostenListe.KmPreisMaxAbrechnung != 0) && KraftfahrzeugKosten > (Double?)KostenListe.KmPreisMaxAbrechnung)
            {
				return false;
			}

            return true;
		}

        public Double KraftfahrzeugKosten
		{
			get
			{
				// Sums Gesamtpreis of the rows whose kind converts to 0; null prices are skipped
				// by the nullable Sum, and an empty selection gives 0. The ÖPNV and bicycle totals
				// below work the same way for kinds 1 and 2.
				return (Double)Fahrtkosten.Where(x => x.Beförderungsmittel != null && (int)x.Beförderungsmittel == 0).Select(x => x.DbEntry.Gesamtpreis).Sum();
			}
		}
		public Double ÖffentlicheVerkehrsmittelKosten
		{
			get
			{
				return (Double)Fahrtkosten.Where(x => x.Beförderungsmittel != null && (int)x.Beförderungsmittel == 1).Select(x => x.DbEntry.Gesamtpreis).Sum();
			}
		}
		public Double FahrradKosten
		{
			get
			{
				return (Double)Fahrtkosten.Where(x => x.Beförderungsmittel != null && (int)x.Beförderungsmittel == 2).Select(x => x.DbEntry.Gesamtpreis).Sum();
			}
		}
		public Double SonstigeKosten
		{
			get
			{
				return (Double)Fahrtkosten.Where(x => x.Beförderungsmittel != null && !SonstigeExceptions.Contains((Fahrtkostenarten)x.Beförderungsmittel!)).Select(x => x.DbEntry.Gesamtpreis).Sum();
			}
		}

		/// <summary>
		/// Replaces both collections with the caller's, without raising change notifications, then
		/// loads attendance on the calling thread and appends the new entries. Unlike the
		/// background path, it neither marks unmatched entries nor shows messages.
		/// </summary>
		public IEnumerable<ReisekostenBearbeitenPageFehlzeitViewModel> GenerateFehlzeitenSyncron(ReisekostenTnPageItemViewModel.FehlzeitenData Data)
		{
			FehlzeitArten = Data.Arten;
			Fehlzeiten = Data.Fehlzeiten;

			var r = GetFehlzeiten((Anwesenheitsschluessel[])GetAwDatesAsync(null));

			foreach(var item in r)
			{
				Fehlzeiten.Add(item);
			}

			return r;
		}

		public void GenerateFehlzeiten()
		{
			IsAbgleichBusy = true;
			// BusyContent and IsAbgleichBusy stay set until GetAwDatesAsyncEnded resets the flag
			// on the dispatcher thread.
			BusyContent = "Fehlzeiten werden angefordert...";

			ThreadHelper.BeginAsyncThenDispatcher(GetAwDatesAsync, GetAwDatesAsyncEnded, null);
		}

		private IEnumerable<ReisekostenBearbeitenPageFehlzeitViewModel> GetFehlzeiten(Anwesenheitsschluessel[] Result)
		{
			var KeyData = Result;

			var NewItems = new List<ReisekostenBearbeitenPageFehlzeitViewModel>();

			// Clearing the marks first lets GetAwDatesAsyncEnded treat every entry still unmarked
			// afterwards as absent from the attendance list.
			foreach(var item in Fehlzeiten)
			{
				item.CheckResult = null;
			}

			foreach(var item in FehlzeitArten)
			{
				// Single requires that the loaded key rows contain the type's key exactly once;
				// GetAwDatesAsync loads the rows for exactly these keys.
				var Key = KeyData.Single(x => x.ID == item.Schlüssel);

				foreach(var AwDate in item.LoadedAwEntries)
				{
					// Days outside DbEntry.Zeitraum are skipped; a missing bound leaves that side
					// open, and the full DateTime values are compared, time included.
					if(DbEntry!.Zeitraum.Von != null)
					{
						if(AwDate < DbEntry.Zeitraum.Von.Value)
						{
							continue;
						}
					}

					if(DbEntry!.Zeitraum.Bis != null)
					{
						if(AwDate > DbEntry.Zeitraum.Bis.Value)
						{
							continue;
						}
					}

					// Only entries already in Fehlzeiten are checked, not NewItems, so a day
					// loaded under two types yields two new entries.
					if(Fehlzeiten.Where(x => x.DbEntry.Tag == AwDate).Any() == false)
					{
						NewItems.Add(new ReisekostenBearbeitenPageFehlzeitViewModel()
						{
							Parent = this,
							DbEntry = new FahrkostenlistenTnFehlzeiten()
							{
								Schlüssel = Key.ID,
								FahrkostenlistenTnID = TnKostenID,
								Tag = AwDate
							},
							CheckResult = FehlzeitenCheckResult.FromAwList
						});
					}
					else
					{
						Fehlzeiten.First(x => x.DbEntry.Tag == AwDate).CheckResult = FehlzeitenCheckResult.FromAwList;
					}
				}
			}

			return NewItems;
		}

		/// <summary>
		/// Loads, for the participation of this entry, the attendance days of each absence type
		/// (FehlzeitArten[].LoadedAwEntries) and returns the keys of those types; an error is
		/// returned as the Exception, which GetAwDatesAsyncEnded reports.
		/// </summary>
		private Object GetAwDatesAsync(Object Parameter)
		{
			try
			{
				using(var _Context = ConnectionManager.NewDataContext("GetAwDatesAsync", null))
				{
					int? tvID = DbEntry?.TeilnahmeverlaufID;
					// One query for all types: attendance rows of this participation whose key
					// belongs to any loaded type, split per type below.
					var keyIDs = FehlzeitArten.Select(x => x.Schlüssel).Distinct().ToArray();
					// Without a participation ID there is no query, and every type's
					// LoadedAwEntries becomes empty.
					var days = tvID == null ? []
						: _Context.AnwesenheitTn.Where(x => x.TeilnahmeverlaufID == tvID.Value && x.AnwesenheitsschluesselID != null && keyIDs.Contains(x.AnwesenheitsschluesselID.Value))
							.Select(x => new { Key = x.AnwesenheitsschluesselID.Value, x.Datum }).ToArray();
					foreach(var art in FehlzeitArten)
					{
						art.LoadedAwEntries = days.Where(x => x.Key == art.Schlüssel).Select(x => x.Datum).OrderBy(x => x).ToArray();
					}
					return _Context.Anwesenheitsschluessel.Where(x => keyIDs.Contains(x.ID)).ToArray();
				}
			}
			catch(Exception ex)
			{
				// Returning the exception instead of throwing lets the dispatcher callback show it
				// in a message.
				return ex;
			}
		}

		private void GetAwDatesAsyncEnded(Object Result)
		{
			if(Result is Exception)
			{
				Msg.Show("Fehlzeiten-Abgleich", "Abgleich der Fehlzeiten",  "Beim Laden der Anwesenheiten ist ein Fehler aufgetreten. Der Abgleich der Fehlzeiten kann daher nicht durchgeführt werden. Details hierzu finden Sie in der Fehleranalyse", MsgButtons.ok, MsgIcons.error, MsgResult.none, Result as Exception);
			
			}
			else
			{
				var KeyData = (Anwesenheitsschluessel[])Result;

				// GetFehlzeiten marks matched existing entries as FromAwList and returns new ones
				// already marked, so after the event the remaining unmarked entries are exactly
				// those with no attendance record.
				var NewItems = GetFehlzeiten(KeyData);

				AddAutoFehlzeiten?.Invoke(NewItems);

				// ToArray takes a snapshot first, so changing the items does not interfere with
				// the enumeration.
				foreach(var item in Fehlzeiten.Where(x => x.CheckResult == null).ToArray())
				{
					item.CheckResult = FehlzeitenCheckResult.NotInAwList;
				}

				if(Fehlzeiten.Any(x => x.CheckResult! == FehlzeitenCheckResult.NotInAwList))
				{
					Msg.Show("Fehlzeiten-Abgleich", "Abgleich der Fehlzeiten", "Beim Abgleich der Fehlzeiten mit der Anwesenheitsliste sind Unstimmigkeiten aufgetreten. Es gibt Fehlzeiteneinträge, die in der Anwesenheitsliste nicht vorhanden sind. Prüfen Sie dies und löschen Sie ggfs. die Einträge mit dem roten X in der Spalte \"S\". Wenn Sie die Anwesenheitsliste nicht verwenden, kann diese Meldung ignoriert werden.", MsgButtons.ok, MsgIcons.warning, MsgResult.none);
				}
			}

			// Runs after both the error branch and the normal branch, so the busy flag is always
			// cleared and the summary is always refreshed.
			IsAbgleichBusy = false;

			UpdateSummaryPage();
		}

		[DontShowInReport]
		public RelayCommand AutoFehlzeitenCommand { get; set; }

		private void ExecuteAutoFehlzeiten(object parameter)
		{
			GenerateFehlzeiten();
		}

		public void UpdateSummaryPage()
		{
			// Only raises notifications for computed properties, whose getters recompute on read;
			// UpdateFehltage then rebuilds the per-type summary.
			this.Changed(nameof(GesamtKraftfahrzeugForeground));
			this.Changed(nameof(GesamtKraftfahrzeugToolTip));

			this.Changed(nameof(KraftfahrzeugKosten));
			this.Changed(nameof(KraftfahrzeugForeground));
			this.Changed(nameof(KraftfahrzeugToolTip));

			this.Changed(nameof(ÖffentlicheVerkehrsmittelKosten));

			this.Changed(nameof(FahrradKosten));

			this.Changed(nameof(SonstigeKosten));

			this.Changed(nameof(ArbeitsfreieTage));

			this.Changed(nameof(UrlaubsVisibility));
			this.Changed(nameof(KrankheitsVisibility));
			this.Changed(nameof(EntschuldigteVisibility));
			this.Changed(nameof(UnentschuldigteVisibility));
			this.Changed(nameof(SonstigeVisibility));

			this.Changed(nameof(Urlaubstage));
			this.Changed(nameof(Krankheitstage));
			this.Changed(nameof(EntschuldigteFehltage));
			this.Changed(nameof(UnentschuldigteFehltage));
			this.Changed(nameof(SonstigeFehltage));

			UpdateFehltage();
		}

		public ObservableCollection<FehlzeitViewModelBase> Fehltage { get; set; } = new ObservableCollection<FehlzeitViewModelBase>();

		public IEnumerable<FehlzeitUrlaubstageViewModel> Urlaubstage
        {
			get
            {
				return Fehltage.OfType<FehlzeitUrlaubstageViewModel>();
            }
        }

		public IEnumerable<FehlzeitKrankViewModel> Krankheitstage
		{
			get
			{
				return Fehltage.OfType<FehlzeitKrankViewModel>();
			}
		}

		public IEnumerable<FehlzeitEntschuldigtViewModel> EntschuldigteFehltage
		{
			get
			{
				return Fehltage.OfType<FehlzeitEntschuldigtViewModel>();
			}
		}

		public IEnumerable<FehlzeitUnentschuldigtViewModel> UnentschuldigteFehltage
		{
			get
			{
				return Fehltage.OfType<FehlzeitUnentschuldigtViewModel>();
			}
		}

		public IEnumerable<FehlzeitSonstigeViewModel> SonstigeFehltage
		{
			get
			{
				return Fehltage.OfType<FehlzeitSonstigeViewModel>();
			}
		}

		public Visibility UrlaubsVisibility
		{
			get
			{
				// A section is collapsed when no absence type of its kind is loaded; the four
				// properties below apply the same rule to their kinds.
				if(!FehlzeitArten.Any(x => x.Art == Fehlzeitenarten.UrlaubFerien))
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}
		public Visibility KrankheitsVisibility
		{
			get
			{
				if(!FehlzeitArten.Any(x => x.Art == Fehlzeitenarten.Krank))
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}
		public Visibility EntschuldigteVisibility
		{
			get
			{
				if(!FehlzeitArten.Any(x => x.Art == Fehlzeitenarten.Entschuldigt))
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}
		public Visibility UnentschuldigteVisibility
		{
			get
			{
				if(!FehlzeitArten.Any(x => x.Art == Fehlzeitenarten.Unentschuldigt))
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}
		public Visibility SonstigeVisibility
		{
			get
			{
				if(!FehlzeitArten.Any(x => x.Art == Fehlzeitenarten.Sonstige))
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		/// <summary>
		/// Rebuilds the summary with exactly five items, always in the order sick, vacation,
		/// excused, unexcused and other.
		/// </summary>
		public void UpdateFehltage()
		{
			Fehltage.Clear();

			// An entry belongs to a category when its key is the key of any loaded type of that
			// kind.
			var Krankheit = Fehlzeiten.Where(x => FehlzeitArten.Where(y => y.Art == Fehlzeitenarten.Krank).Select(z => z.Schlüssel).Contains(x.DbEntry.Schlüssel)).ToArray();
			var Urlaub = Fehlzeiten.Where(x => FehlzeitArten.Where(y => y.Art == Fehlzeitenarten.UrlaubFerien).Select(z => z.Schlüssel).Contains(x.DbEntry.Schlüssel)).ToArray();

			var Entschuldigt = Fehlzeiten.Where(x => FehlzeitArten.Where(y => y.Art == Fehlzeitenarten.Entschuldigt).Select(z => z.Schlüssel).Contains(x.DbEntry.Schlüssel)).ToArray();
			var Unentschuldigt = Fehlzeiten.Where(x => FehlzeitArten.Where(y => y.Art == Fehlzeitenarten.Unentschuldigt).Select(z => z.Schlüssel).Contains(x.DbEntry.Schlüssel)).ToArray();

			var Sonstige = Fehlzeiten.Where(x => FehlzeitArten.Where(y => y.Art == Fehlzeitenarten.Sonstige).Select(z => z.Schlüssel).Contains(x.DbEntry.Schlüssel)).ToArray();

			if(Krankheit.Any())
			{
				// Zeitraum spans the first to the last day and Tage counts entries, not the span.
				// For example, sick days on the 3rd, 4th and 10th give the 3rd to the 10th with
				// Tage 3; an empty category gets a null Zeitraum and leaves Tage unset.
				Fehltage.Add(new FehlzeitKrankViewModel() { Zeitraum = new ZeitraumType(Krankheit.Min(x => x.DbEntry.Tag), Krankheit.Max(x => x.DbEntry.Tag)), Grund = "", Tage = Krankheit.Length });
			}
			else
			{
				Fehltage.Add(new FehlzeitKrankViewModel() { Zeitraum = null, Grund = "" });
			}

			if(Urlaub.Any())
			{
				Fehltage.Add(new FehlzeitUrlaubstageViewModel() { Zeitraum = new ZeitraumType(Urlaub.Min(x => x.DbEntry.Tag), Urlaub.Max(x => x.DbEntry.Tag)), Grund = "", Tage = Urlaub.Length });
			}
			else
			{
				Fehltage.Add(new FehlzeitUrlaubstageViewModel() { Zeitraum = null, Grund = "" });
			}

			if(Entschuldigt.Any())
			{
				Fehltage.Add(new FehlzeitEntschuldigtViewModel() { Zeitraum = new ZeitraumType(Entschuldigt.Min(x => x.DbEntry.Tag), Entschuldigt.Max(x => x.DbEntry.Tag)), Grund = "", Tage = Entschuldigt.Length });
			}
			else
			{
				Fehltage.Add(new FehlzeitEntschuldigtViewModel() { Zeitraum = null, Grund = "" });
			}
			
			if(Unentschuldigt.Any())
			{
				Fehltage.Add(new FehlzeitUnentschuldigtViewModel() { Zeitraum = new ZeitraumType(Unentschuldigt.Min(x => x.DbEntry.Tag), Unentschuldigt.Max(x => x.DbEntry.Tag)), Grund = "", Tage = Unentschuldigt.Length });
			}
			else
			{
				Fehltage.Add(new FehlzeitUnentschuldigtViewModel() { Zeitraum = null, Grund = "" });
			}

			if(Sonstige.Any())
			{
				Fehltage.Add(new FehlzeitSonstigeViewModel() { Zeitraum = new ZeitraumType(Sonstige.Min(x => x.DbEntry.Tag), Sonstige.Max(x => x.DbEntry.Tag)), Grund = "", Tage = Sonstige.Length });
			}
			else
			{
				Fehltage.Add(new FehlzeitSonstigeViewModel() { Zeitraum = null, Grund = "" });
			}

			this.Changed(nameof(Krankheitstage));
			this.Changed(nameof(Urlaubstage));
			this.Changed(nameof(EntschuldigteFehltage));
			this.Changed(nameof(SonstigeFehltage));
		}

		internal void InsertOrderedFehlzeit(ReisekostenBearbeitenPageFehlzeitViewModel NewItem)
		{
			// The new item goes right after the last entry, in collection order, whose day is
			// earlier. If there is none, it is appended.
			if(Fehlzeiten.Any() && Fehlzeiten.Any(x => x.DbEntry.Tag < NewItem.DbEntry.Tag))
			{
				// For example, with days 2, 5 and 9, a new day 6 finds 5 at index 1 and is
				// inserted at index 2, giving 2, 5, 6, 9; when the found entry is the last one it
				// is appended instead.
				var InsertPosition = Fehlzeiten.IndexOf(Fehlzeiten.Last(x => x.DbEntry.Tag < NewItem.DbEntry.Tag));

				if(InsertPosition < Fehlzeiten.Count - 1)
				{
					Fehlzeiten.Insert(InsertPosition + 1, NewItem);
				}
				else
				{
					Fehlzeiten.Add(NewItem);
				}
			}
			else
			{
				Fehlzeiten.Add(NewItem);
			}

			// The new day may fall inside the period, so bindings must re-read the combined free
			// days.
			this.Changed(nameof(ArbeitsfreieTage));
		}

		internal void SetDbEntry(FahrkostenlistenTn DbEntryParameter)
		{
			_DbEntry = DbEntryParameter;
		}

		protected override Boolean ChangeTrackingEnabled => false;

		private void ExecuteRecalcWorkdays(Object Parameter)
		{
			// Counts every calendar day of the period, both ends included, without subtracting
			// free days; the command's condition ensures both dates are set before this runs.
			DbEntry!.AnzahlArbeitstage = (Int32)(Abrechnungszeitraum!.Bis!.Value.Date - Abrechnungszeitraum.Von!.Value.Date).TotalDays + 1;
		}
	}
}
