/*
 * Drives a customer statistics page: it loads a statistics data model in stages, turns it into one
 * view model per day within the chosen display range, and builds detail lists for the selected
 * day. Load picks the load stages that the selected statistics still need, cancels any running
 * load and starts StartLoad. StartLoad clamps the display range to the loaded data and then calls
 * ChangedZeitraum, which runs Generate on a background task to add, drop and refresh day view
 * models. SelectTag computes the detail lists for the selected day on a chain of tasks. Work runs
 * off the UI thread and notifies bindings through ChangedAsync, and IsLoading blocks day
 * generation and day selection during a load.
 */
using Priletra.Components.UI.Controls;
using Priletra.life.Resources;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;

namespace Priletra.life
{
    public class KundenStatistikPageViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Loaded data model. Each StartLoad passes the current one to LadeStatistik and replaces
        /// it with the result; SelectTag and Generate read it.
        /// </summary>
        private KundenStatistikDataModel Statistik;
        /// <summary>
        /// True from the start of a load until that load ends without cancellation; while it is
        /// true, SelectTag and ChangedZeitraum do nothing.
        /// </summary>
        private bool IsLoading;

        public bool ShowProgress { get; set; }
        public string ProgressText { get; set; }

		public IEnumerable<KundenStatistikTagViewModel> StatistikTage { get; set; }
		private KundenStatistikTagViewModel _SelectedTag;

		public KundenStatistikTagViewModel SelectedTag
		{
			get { return _SelectedTag; }
			set
			{
				// A null value keeps the previous day selected, but both notifications are still
				// raised.
				if (value != null)
				{
					_SelectedTag = value;
					SelectTag();
				}
				Changed(nameof(SelectedTag));
				Changed(nameof(WerteNachweisVisibility));
			}
		}
		public Visibility WerteNachweisVisibility
		{
			get
			{
				if (_SelectedTag == null)
					return Visibility.Collapsed;
				return Visibility.Visible;
			}
		}

		public IEnumerable<KundenStatistikAuftragViewModel> SelectedTagAufträge { get; set; }
		public IEnumerable<KundenStatistikStandortViewModel> SelectedTagStandorte { get; set; }
		public IEnumerable<KundenStatistikDatenbankViewModel> SelectedTagDatenbanken { get; set; }
		public IEnumerable<KundenStatistikFehlerViewModel> SelectedTagFehlermeldungen { get; set; }


		private double _MapScaleXPos;
		public double MapScaleXPos
		{
			get
			{
				return _MapScaleXPos;
			}
			set
			{
				_MapScaleXPos = value;
				Changed(nameof(MapScaleXPos));
			}
		}
		private double _MapScaleYPos;
		public double MapScaleYPos
		{
			get
			{
				return _MapScaleYPos;
			}
			set
			{
				_MapScaleYPos = value;
				Changed(nameof(MapScaleYPos));
			}
		}
		private double _MapScale = 1;
		public double MapScale
		{
			get
			{
				return _MapScale;
			}
			set
			{
				_MapScale = value;
				Changed(nameof(MapScale));
				Changed(nameof(MapScaleBack));
			}
		}
		public double MapScaleBack
		{
			get
			{
				// Inverse of MapScale, so a MapScale of 2 gives 0.5; the MapScale setter raises
				// this change too.
				return 1 / _MapScale;
			}
		}

		public IEnumerable<KundenStatistikStandortPinViewModel> StandortPins { get; set; }
		/// <summary>
		/// Full data range; it stays at the type's extremes until a load computes it from the data.
		/// </summary>
		public DateTime MinDate { get; set; } = DateTime.MinValue;
		public DateTime MaxDate { get; set; } = DateTime.MaxValue;

		/// <summary>
		/// The display range defaults to the year up to today, and StartLoad clamps it into
		/// MinDate..MaxDate.
		/// </summary>
		private DateTime _MinShowDate = DateTime.Today.AddYears(-1);
		public DateTime MinShowDate
		{
			get
			{
				return _MinShowDate;
			}
			set
			{
				_MinShowDate = value;
				Changed(nameof(MinShowDate));
			}
		}
		private DateTime _MaxShowDate = DateTime.Today;
		public DateTime MaxShowDate
		{
			get
			{
				return _MaxShowDate;
			}
			set
			{
				_MaxShowDate = value;
				Changed(nameof(MaxShowDate));
			}
		}
		private bool _StandortSelected;
		public bool StandortSelected
		{
			get
			{
				return _StandortSelected;
			}
			set
			{
				_StandortSelected = value;
				// The map shows only when pins exist and a site view is selected; SelectTag
				// recomputes this after it builds pins.
				MapVisibility = StandortPins?.Any() == true && StandortSelected ? Visibility.Visible : Visibility.Collapsed;
				Changed(nameof(MapVisibility));
			}
		}
		public Visibility MapVisibility { get; set; } = Visibility.Collapsed;

		/// <summary>
		/// Count of pending ChangedZeitraum requests. Only the call that raises it from 0 to 1
		/// starts a run, and the run lowers it once it has begun, so calls that arrive before then
		/// are folded into that run.
		/// </summary>
		private int IsWaitingToGenerate;
		/// <summary>
		/// Raised by each generation run; a run whose ID is no longer current stops reporting
		/// progress and its result is dropped.
		/// </summary>
		private int GenerateTaskID = 0;
		/// <summary>
		/// Tail of the chain of SelectTag computations, so they run one after another in call
		/// order.
		/// </summary>
		private Task LastSelectTask = Task.CompletedTask;
		public void SelectTag()
		{
			if (!IsLoading)
			{
				// Orders and sites are cleared at once, so stale lists disappear while new ones
				// are computed; the database and error lists keep their old values until they are
				// replaced.
				SelectedTagAufträge = null;
				SelectedTagStandorte = null;
				Changed(nameof(SelectedTagAufträge));
				Changed(nameof(SelectedTagStandorte));

				// Each queued run reads SelectedTag when it starts, so several quick selections
				// all compute the latest day. Unwrap makes the chain wait for the whole async
				// body, not just its start.
				LastSelectTask = LastSelectTask.ContinueWith(_ => Task.Run(async () =>
				{
					if (SelectedTag != null)
					{
						DateTime tag = SelectedTag.Tag;

						// Only orders with participants on that day are kept, most participants
						// first.
						SelectedTagAufträge = Statistik.Aufträge.Select((KundenStatistikAuftragDataModel a) =>
						{
							return new KundenStatistikAuftragViewModel(a, tag);
						}).Where((KundenStatistikAuftragViewModel a) => a.AnzahlTn > 0).OrderByDescending((KundenStatistikAuftragViewModel a) => a.AnzahlTn).ToArray();

						SelectedTagStandorte = Statistik.Standorte.Where((KundenStatistikStandortDataModel a) =>
						{
							return a.GültigAm(tag);
						}).OrderBy((KundenStatistikStandortDataModel a) => a.Kunde).ThenBy((KundenStatistikStandortDataModel a) => a.Ort).ThenBy((KundenStatistikStandortDataModel a) => a.Plz).ThenBy((KundenStatistikStandortDataModel a) => a.Strasse).ThenBy((KundenStatistikStandortDataModel a) => a.HausNr).Select((KundenStatistikStandortDataModel s) =>
						{
							return new KundenStatistikStandortViewModel(s);
						}).ToArray();

						// Users logged in that day, grouped by database in name order. This stays
						// a lazy query and is evaluated only when enumerated.
						SelectedTagDatenbanken = Statistik.Benutzer.Where((KundenStatistikBenutzerDataModel b) => b.LoggedInAm(tag)).GroupBy(b => b.Datenbank).OrderBy((IGrouping<string, KundenStatistikBenutzerDataModel> b) => b.Key).Select((IGrouping<string, KundenStatistikBenutzerDataModel> b) => new KundenStatistikDatenbankViewModel(b, tag));

						// One entry per distinct type and message on that day, ordered by type,
						// then by highest count, then by message.
						SelectedTagFehlermeldungen = Statistik.Fehler
							.Where(f => f.Datum == tag)
							.GroupBy(f => new
							{
								f.Art,
								f.Fehlermeldung,
							})
							.Select(g => new KundenStatistikFehlerViewModel(g))
							.OrderBy(g => g.Art)
							.ThenByDescending(g => g.FehlerAnzahl)
							.ThenBy(g => g.Fehlermeldung)
							.ToArray();

						// Without Onlineprüfung, the pins from an earlier run are kept.
						if (Onlineprüfung)
						{
							StandortPins = Statistik.Standorte.Where(s => s.GültigAm(tag) && s.Position != null).Select(s => new KundenStatistikStandortPinViewModel(s.Position.Value, s.ToString())).ToArray();
						}

						MapVisibility = StandortPins?.Any() == true && StandortSelected ? Visibility.Visible : Visibility.Collapsed;

						// Notifications go through the dispatcher because this code runs on a pool
						// thread.
						await ChangedAsync(nameof(MapVisibility));
						await ChangedAsync(nameof(StandortPins));
						await ChangedAsync(nameof(SelectedTagAufträge));
						await ChangedAsync(nameof(SelectedTagStandorte));
						await ChangedAsync(nameof(SelectedTagDatenbanken));
						await ChangedAsync(nameof(SelectedTagFehlermeldungen));
					}
				}), TaskScheduler.Default).Unwrap();
			}
		}
		/// <summary>
		/// Brings the day list to start..end, limited to the span the data covers, and returns the
		/// same list instance it was given. Days outside the range are removed, kept days are
		/// refreshed with Update, and missing days before the first or after the last kept day are
		/// created in parallel. When ReportProgress returns false, the run is marked cancelled.
		/// </summary>
		private static async Task<IEnumerable<KundenStatistikTagViewModel>> Generate(KundenStatistikDataModel Statistik, DateTime start, DateTime end, List<KundenStatistikTagViewModel> _StatistikTage, string[] SelectedStatistics, Func<string, Task<bool>> ReportProgress)
		{
			#region Datenbereich prüfen
			// Earliest and latest dates in any part of the data, with today when there are none;
			// start and end are narrowed to this span.
			DateTime MinDate = Statistik.Aufträge.SelectMany(x => x.GetImportantDates())
							.Concat(Statistik.Standorte.SelectMany(x => x.GetImportantDates()))
							.Concat(Statistik.Benutzer.SelectMany(x => x.GetImportantDates()))
							.Concat(Statistik.Fehler.Select(x => x.Datum))
							.Concat(Statistik.Datenbanken.Select(d => d.AnschaltDatum))
							.DefaultIfEmpty(DateTime.Today).Min();

			DateTime MaxDate = Statistik.Aufträge.SelectMany(x => x.GetImportantDates())
						.Concat(Statistik.Standorte.SelectMany(x => x.GetImportantDates()))
						.Concat(Statistik.Benutzer.SelectMany(x => x.GetImportantDates()))
						.Concat(Statistik.Fehler.Select(x => x.Datum))
						.Concat(Statistik.Datenbanken.Where(d => d.AbschaltDatum != null).Select(d => d.AbschaltDatum.Value))
						.DefaultIfEmpty(DateTime.Today).Max();

			if (MinDate > start)
				start = MinDate;

			if (MaxDate < end)
				end = MaxDate;
			#endregion

			DateTime minLoaded = DateTime.MaxValue;
			DateTime maxLoaded = DateTime.MinValue;

			//Entferne Daten außerhalb des Zeitraums
			foreach (KundenStatistikTagViewModel d in _StatistikTage.Where(x => x.Tag < start || x.Tag > end).ToArray())
				_StatistikTage.Remove(d);

			// Bounds of the kept days. With none kept, minLoaded is MaxValue and maxLoaded is
			// MinValue, so every day in the range counts as missing.
			maxLoaded = _StatistikTage.Select(t => t.Tag).DefaultIfEmpty(DateTime.MinValue).Max();
			minLoaded = _StatistikTage.Select(t => t.Tag).DefaultIfEmpty(DateTime.MaxValue).Min();

            //aktualisiere vorhandene Daten
            foreach (var Item in _StatistikTage)
				Item.Update(Statistik, SelectedStatistics);

			#region Benötigte Daten populieren
			// Only days outside minLoaded..maxLoaded are created; a gap inside the kept range is
			// not filled.
			if (start < minLoaded || end > maxLoaded)
			{
				int i = _StatistikTage.Count;
				// Days in the range, inclusive: start and end nine days apart give 10. The counter
				// i starts at the number of kept days, so with days 10..20 kept and a range of
				// 5..25, the ten new days report 12/21 through 21/21.
				int daysToProzess = Math.Max(0, (int)Math.Round((end - start).TotalDays) + 1);
				bool cancel = false;
				// At most eight day view models are built at a time.
				SemaphoreSlim MaxTaskParallel = new SemaphoreSlim(8);

				// Task.WhenAll keeps the query order, so new days are appended in ascending date
				// order after the kept ones.
				_StatistikTage.AddRange((await Task.WhenAll(from d in Enumerable.Range(0, daysToProzess)
															 let tag = start.AddDays(d)
															 where tag < minLoaded || tag > maxLoaded
															 select Task.Run(async () =>
															 {
																 await MaxTaskParallel.WaitAsync();
																 KundenStatistikTagViewModel Data;
																 try
																 {
																	 // Once a newer run has taken over, days still
																	 // waiting for the semaphore are skipped and give
																	 // null, which is filtered out below; days already
																	 // past this check are still built.
																	 if (cancel)
																		 return null;
																	 Data = new KundenStatistikTagViewModel(tag, Statistik, SelectedStatistics);
																 }
																 finally
																 {
																	 MaxTaskParallel.Release();
																 }
																 // Progress is reported outside the semaphore, and a
																 // false answer stops the days still waiting.
																 if (!await ReportProgress(Interlocked.Increment(ref i).ToString() + "/" + daysToProzess + " Tage berechnet"))
																 {
																	 cancel = true;
																 }
																 return Data;
															 })))
					.Where(x => x != null)
					);
			}
            #endregion

            return _StatistikTage;
		}

		public DateTime? AufträgeMinDate { get; set; }
		public DateTime? AufträgeMaxDate { get; set; }
		public DateTime? AufträgeShowDate { get; set; }

		private void ChangedZeitraum(bool Delay = true)
		{
			if (!IsLoading)
			{
				// Only the first pending request starts a run; see IsWaitingToGenerate.
				if (Interlocked.Increment(ref IsWaitingToGenerate) == 1)
				{
					StartLoading("berechne Tage");
					Task.Run(async () =>
					{
						int thisTaskId = Interlocked.Increment(ref GenerateTaskID);
						Interlocked.Decrement(ref IsWaitingToGenerate);
						// The range is read once, so changes made during the run only take effect
						// on the next call.
						DateTime MinShowDate = this.MinShowDate;
						DateTime MaxShowDate = this.MaxShowDate;
						// A copy of the current list is edited, so the published StatistikTage
						// does not change while bindings read it.
						var Result = await Generate(Statistik, MinShowDate, MaxShowDate, StatistikTage?.ToList() ?? new List<KundenStatistikTagViewModel>(), LastSelectedStatistics, async Progress =>
						{
							// Only the latest run shows progress; older runs get false and stop
							// creating days.
							if(thisTaskId == GenerateTaskID)
							{
								await ChangeLoadingText("berrechne Tage: " + Progress);
								return true;
							}
							return false;
						});
						// Only the latest run publishes its days and hides the progress display.
						if (thisTaskId == GenerateTaskID)
						{
							StatistikTage = Result;
							await ChangedAsync(nameof(StatistikTage));
							await StopLoading();

							// Once sites have been loaded, Onlineprüfung is set to match whether
							// the loaded sites are online-filtered.
							if(Statistik.StandorteStartDate != null)
							{
								Onlineprüfung = Statistik.StandorteOnlineFiltered;
								await ChangedAsync(nameof(Onlineprüfung));
							}
						}
					});
				}
				else
					Interlocked.Decrement(ref IsWaitingToGenerate);
			}
		}

		/// <summary>
		/// Unlike ChangeLoadingText and StopLoading, this notifies directly rather than through the
		/// dispatcher.
		/// </summary>
		public void StartLoading(string Text)
		{
			ProgressText = Text;
			ShowProgress = true;
			Changed(nameof(ProgressText));
			Changed(nameof(ShowProgress));
		}
		public async Task ChangeLoadingText(string Text)
		{
			ProgressText = Text;
			await ChangedAsync(nameof(ProgressText));
		}

		public async Task StopLoading()
		{
			ShowProgress = false;
			await ChangedAsync(nameof(ShowProgress));
		}

		public KundenStatistikPageViewModel() { }

		/// <summary>
		/// Guards LastLoad and LastLoadToken across Load, StartLoad and the continuation that
		/// starts a queued load.
		/// </summary>
		readonly Lock LoadSync = new Lock();

		/// <summary>
		/// Starts true when a file of that name exists in the current working directory.
		/// </summary>
		private bool _Onlineprüfung = System.IO.File.Exists("Positionscache.csv");

		public bool Onlineprüfung
		{
			get
			{
				return _Onlineprüfung;
			}
			set
			{
				// The notification is raised even when the value is unchanged.
				if (_Onlineprüfung != value)
				{
					_Onlineprüfung = value;
				}
				Changed(nameof(Onlineprüfung));
			}
		}
		/// <summary>
		/// Starts a background load only when LastLoad is null and the token is still live;
		/// otherwise the call does nothing. Load clears LastLoad before each call.
		/// </summary>
		private void StartLoad(CancellationToken Token, DateTime StartDatum, bool Onlineprüfung, KundenStatistikDataModel.LadeState[] LoadStages)
        {
            using (LoadSync.EnterScope())
            {
                if (LastLoad == null && !Token.IsCancellationRequested)
                {
                    IsLoading = true;
                    StartLoading("Beginne Ladevorgang...");
                    LastLoad = Task.Run(async () =>
                    {
                        try
                        {
                            // The current model is passed in and replaced by the result. If the
                            // result is null, the date range is left unchanged, but loading still
                            // ends and days are regenerated.
                            if ((Statistik = await KundenStatistikDataModel.LadeStatistik(Onlineprüfung, Statistik, StartDatum, LoadStages, async progress =>
                            {
                                await ChangeLoadingText(progress);
                            }, Token)) != null)
                            {
                                // Unlike Generate, empty data gives MinValue and MaxValue here;
                                // MaxDate is then capped at today.
                                MinDate = Statistik.Aufträge.SelectMany(x => x.GetImportantDates())
                                    .Concat(Statistik.Standorte.SelectMany(x => x.GetImportantDates()))
                                    .Concat(Statistik.Benutzer.SelectMany(x => x.GetImportantDates()))
                                    .Concat(Statistik.Fehler.Select(x => x.Datum))
                                    .Concat(Statistik.Datenbanken.Select(d => d.AnschaltDatum))
                                    .DefaultIfEmpty(DateTime.MinValue).Min();

                                MaxDate = Statistik.Aufträge.SelectMany(x => x.GetImportantDates())
                                    .Concat(Statistik.Standorte.SelectMany(x => x.GetImportantDates()))
                                    .Concat(Statistik.Benutzer.SelectMany(x => x.GetImportantDates()))
                                    .Concat(Statistik.Fehler.Select(x => x.Datum))
                                    .Concat(Statistik.Datenbanken.Where(d => d.AbschaltDatum != null).Select(d => d.AbschaltDatum.Value))
                                    .DefaultIfEmpty(DateTime.MaxValue).Max();


                                if (MaxDate > DateTime.Today)
                                    MaxDate = DateTime.Today;
                                // Each display bound is clamped into MinDate..MaxDate: a bound
                                // before the data start moves to that start, and one after MaxDate
                                // moves to MaxDate.
                                if (MinShowDate < MinDate)
                                    MinShowDate = MinDate;
                                else
                                    if (MinShowDate > MaxDate)
                                    MinShowDate = MaxDate;
                                if (MaxShowDate < MinDate)
                                    MaxShowDate = MinDate;
                                else
                                    if (MaxShowDate > MaxDate)
                                    MaxShowDate = MaxDate;
                                await ChangedAsync(nameof(MinDate));
                                await ChangedAsync(nameof(MaxDate));
                                await ChangedAsync(nameof(MinShowDate));
                                await ChangedAsync(nameof(MaxShowDate));
                            }
                            // A cancelled load leaves the progress display and IsLoading to the
                            // load that follows it.
                            if(!Token.IsCancellationRequested)
                            {
                                await StopLoading();
                                IsLoading = false;
                            }
                            if (!Token.IsCancellationRequested)
                            {
                                // IsLoading is false by now, so ChangedZeitraum is not blocked.
                                ChangedZeitraum(false);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception from the load ends up here, and its message is shown
                            // in the progress text.
                            await ChangeLoadingText("Fehler: " + ex.Message);
                        }
                    }, Token);
                }
            }
        }

        /// <summary>
        /// Works out which stages the selected statistic keys need. A stage is added when one of
        /// its keys is selected and that part of the data is either not loaded or starts after the
        /// display start. If no stage is needed, a model exists and online filtering is not newly
        /// required, only the days are regenerated.
        /// </summary>
        public void Load(string[] SelectedStatistics)
		{
			DateTime StartDatum = this.MinShowDate.Date;

			CancellationTokenSource NewLoadToken = new CancellationTokenSource();

			List<KundenStatistikDataModel.LadeState> LoadStages = new List<KundenStatistikDataModel.LadeState>();
			if (SelectedStatistics.Contains("AnzahlStandorte") && (Statistik?.StandorteStartDate == null || Statistik.StandorteStartDate > StartDatum))
				LoadStages.Add(KundenStatistikDataModel.LadeState.LadeStandorte);

			if (new[] { "AnzahlAufträge", "AnzahlTn", "AnzahlBamfAufträge", "AnzahlBamfTn", "AnzahlEmawAufträge", "AnzahlEmawTn", "AnzahlJnwAufträge", "AnzahlJnwTn", "AnzahlLbrAufträge", "AnzahlLbrTn", }.Any(p => SelectedStatistics.Contains(p)) && (Statistik?.AufträgeStartDate == null || Statistik.AufträgeStartDate > StartDatum))
				LoadStages.Add(KundenStatistikDataModel.LadeState.LadeAufträge);

			if (new[] { "MaxBenutzer", "MaxBenutzerDB", "AnzahlBenutzer" }.Any(p => SelectedStatistics.Contains(p)) && (Statistik?.BenutzerStartDate == null || Statistik.BenutzerStartDate > StartDatum))
			{
				LoadStages.Add(KundenStatistikDataModel.LadeState.LadeBenutzer);
			}

			if (new[] { "AnzahlFehlerTyp", "AnzahlExceptions", "AnzahlWarnung", "AnzahlFehler", "AnzahlSicherheitsFehler", "AnzahlSicherheitsWarnungen" }.Any(p => SelectedStatistics.Contains(p)) && (Statistik?.FehlerStartDate == null || Statistik.FehlerStartDate > StartDatum))
			{
					LoadStages.Add(KundenStatistikDataModel.LadeState.LadeFehler);
			}

			bool Onlineprüfung = this.Onlineprüfung;

			LastSelectedStatistics = SelectedStatistics;
			// A reload also happens when there is no model yet, or when Onlineprüfung is on but
			// the loaded sites were not online-filtered; Fertig always ends the stage list.
			if (LoadStages.Any() || Statistik == null || (Onlineprüfung && Statistik?.StandorteOnlineFiltered == false))
			{
				LoadStages.Add(KundenStatistikDataModel.LadeState.Fertig);
				using (LoadSync.EnterScope())
				{
						// A null token means no load has been started yet.
						if (LastLoadToken != null)
						{
	                        // A running load is cancelled, and the new one starts only after it
	                        // has ended. LastLoad is cleared when it has ended, so that the check in
	                        // StartLoad lets the chained start through.
	                        if (LastLoad != null && !LastLoad.IsCompleted)
							{
								LastLoadToken.Cancel();
								Task previousLoad = LastLoad;
								previousLoad.ContinueWith(_ =>
								{
									using (LoadSync.EnterScope())
									{
										if (LastLoad == previousLoad)
											LastLoad = null;
									}
									// A queued start finds its own token cancelled if a newer Load
									// ran in the meantime, so only the newest queued load goes
									// ahead.
									StartLoad(NewLoadToken.Token, StartDatum, Onlineprüfung, LoadStages.ToArray());
								});
							}
							else
							{
								LastLoad = null;
								StartLoad(NewLoadToken.Token, StartDatum, Onlineprüfung, LoadStages.ToArray());
							}
						}
						else
						{
							LastLoad = null;
							StartLoad(NewLoadToken.Token, StartDatum, Onlineprüfung, LoadStages.ToArray());
						}
						// Stored last, so the next Load cancels this load whether it is running or
						// still queued.
						LastLoadToken = NewLoadToken;
				}
			}
			else
			{
				ChangedZeitraum(false);
			}
		}
		private CancellationTokenSource LastLoadToken;
		private Task LastLoad;
		private string[] LastSelectedStatistics;
		public void Cancel()
		{
			// Cancels the latest running or queued load; day generation runs are not affected.
			LastLoadToken?.Cancel();
		}

		private async Task ChangedAsync(string name)
		{
			// Raises the notification on the application's dispatcher, so code on pool threads can
			// update bindings.
			await Application.Current?.Dispatcher?.InvokeAsync(() => Changed(name));
		}

		protected override bool ChangeTrackingEnabled
		{
			get
			{
				return false;
			}
		}
	}
}
