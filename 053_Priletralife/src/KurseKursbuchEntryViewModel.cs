/*
 * Wraps one class-register entity of a course for UI binding and exposes its topic, content link,
 * time range, UE value and status as change-notifying properties. Setting the start queues a
 * delayed background step that fills a missing end 45 minutes later. Any change to start or end
 * recomputes UE as the span in minutes divided by a factor loaded per order from the database. The
 * attendance rows are rebuilt from the entity's non-deleted attendance records, and each is given
 * participant and order names from a fresh data context. Setting Status to 1 while the entry is
 * unlocked proposes attendance for each registration, shows a dialog until the parent accepts the
 * count, writes the result into the entity and saves through the selected day entry.
 */
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Types.Enums;

namespace Priletra.life
{
	public class KurseKursbuchEntryViewModel : ViewModelBase, ISupportLock
	{
		/// <summary>
		/// Supplies Inhalte, TnRegistrations, the dialog service, the selected day entry and,
		/// through its own Parent, the db context that ApplyAwTn flushes with DetectChanges.
		/// </summary>
		public KursViewModel Parent;
		private data.EntityClasses.UnterrichteKlassenbuch _DbEntry;
		/// <summary>
		/// Restarted from the DatumVon setter only, which returns early while DbEntry is null, so
		/// its delegate never runs without an entity.
		/// </summary>
		private readonly DelayedSubProcess ChangedDelayDispatcher;

		public KurseKursbuchEntryViewModel()
		{
			this.ChangedDelayDispatcher = new DelayedSubProcess(ProcessExecutionMode.Background, delegate
			{
				if (this.DbEntry.Zeitraum.Von.HasValue && !this.DbEntry.Zeitraum.Bis.HasValue)
					this.DatumBis = new DateTime?(this.DatumVon.Value.AddMinutes(45.0));
			}, 300, int.MaxValue, false, DispatcherPriority.Normal);
		}

		/// <summary>
		/// DbEntry must be assigned before RefreshAnwesenheiten, which enumerates
		/// DbEntry.Anwesenheiten.
		/// </summary>
		public KurseKursbuchEntryViewModel(data.EntityClasses.UnterrichteKlassenbuch Entry, KursViewModel Parent)
		{
			this.ChangedDelayDispatcher = new DelayedSubProcess(ProcessExecutionMode.Background, delegate
			{
				if (this.DbEntry.Zeitraum.Von.HasValue && !this.DbEntry.Zeitraum.Bis.HasValue)
					this.DatumBis = new DateTime?(this.DatumVon.Value.AddMinutes(45.0));
			}, 300, int.MaxValue, false, DispatcherPriority.Normal);
			this.DbEntry = Entry;
			this.Parent = Parent;
			this.RefreshAnwesenheiten();
		}

		public string Thema
		{
			get
			{
				if (this.DbEntry == null)
					return null;
				return this.DbEntry.Thema;
			}
			set
			{
				// Unlike the getter, this assumes DbEntry is set.
				this.DbEntry.Thema = value;
				this.Changed("Thema");
			}
		}

		public int? InhalteBezugID
		{
			get
			{
				if (this.DbEntry == null)
					return null;
				return this.DbEntry.InhalteBezugID;
			}
			set
			{
				// Uses -1 for null on both sides, so null to null is no change. Clearing the link
				// (5 to null) skips OnInhalteBezugChanging and leaves Thema untouched.
				if (this.DbEntry.InhalteBezugID.GetValueOrDefault(-1) != value.GetValueOrDefault(-1))
				{
					if (value.HasValue)
						this.OnInhalteBezugChanging(this.DbEntry.InhalteBezugID, value.Value);
					this.DbEntry.InhalteBezugID = value;
					this.Changed("InhalteBezugID");
				}
			}
		}

		private void OnInhalteBezugChanging(int? OldValue, int NewValue)
		{
			// The old content may be absent (null), but the new ID must match exactly one entry in
			// Parent.Inhalte, or Single throws.
			KurseInhalteViewModel obj = this.Parent.Inhalte
				.Where(d => d.ID == OldValue.GetValueOrDefault(-1)).SingleOrDefault<KurseInhalteViewModel>();
			KurseInhalteViewModel kurseInhalteViewModel = this.Parent.Inhalte
				.Where(d => d.ID == NewValue).Single<KurseInhalteViewModel>();
			// Only a placeholder, blank or still-inherited topic is replaced, compared
			// case-insensitively. If Thema is "algebra" and the old content's topic is "Algebra",
			// the new content's topic is taken. A topic typed by the user is kept.
			if (string.Compare(this.Thema, "Neuer Eintrag", true) == 0 || string.IsNullOrWhiteSpace(this.Thema) ||
			    obj != null && string.Compare(this.Thema, obj.DbEntry.Thema, true) == 0)
				this.Thema = kurseInhalteViewModel.DbEntry.Thema;
		}

		public ObservableCollection<KurseKursbuchAnwesenheitenViewModel> Anwesenheiten { get; set; } =
			new ObservableCollection<KurseKursbuchAnwesenheitenViewModel>();

		public void RefreshAnwesenheiten()
		{
			this.Anwesenheiten.Clear();
			foreach (data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten Aw in this.DbEntry.Anwesenheiten
				.Where<data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten>((Func<data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten, bool>) (x =>
			{
				return !x.TechDaten.Geloescht;
			})))
			{
				KurseKursbuchAnwesenheitenViewModel anwesenheitenViewModel = new KurseKursbuchAnwesenheitenViewModel(Aw);
				// A separate context is opened per attendance record, and the query is
				// AsNoTracking so nothing joins the shared change tracker.
				using (QlDataContext dataContext = ConnectionManager.NewDataContext("RefreshAnwesenheiten", null))
				{
					var tnInfo = (from x in dataContext.UnterrichteTnReg.AsNoTracking<data.EntityClasses.UnterrichteTnReg>()
						where x.ID == Aw.TnRegID
						select new
						{
							Name = x.Teilnahmeverlauf.Teilnehmer.Name,
							AuftragID = x.Teilnahmeverlauf.AuftragID,
							Anzeigename = x.Teilnahmeverlauf.Auftrag.Anzeigename
						}).FirstOrDefault();
					// A null result means the registration row no longer exists, so the row still
					// appears, labelled instead of named.
					if (tnInfo != null)
					{
						// A participation without an order is labelled "(Mitarbeiter)" instead of
						// with an order name.
						anwesenheitenViewModel.Auftragname = !tnInfo.AuftragID.HasValue ? "(Mitarbeiter)" : tnInfo.Anzeigename;
						anwesenheitenViewModel.TeilnehmerName = tnInfo.Name;
					}
					else
						anwesenheitenViewModel.Auftragname = "Tn-Registrierung entfernt";
				}
				this.Anwesenheiten.Add(anwesenheitenViewModel);
			}
		}

		public data.EntityClasses.UnterrichteKlassenbuch DbEntry
		{
			get { return _DbEntry; }
			set
			{
				this._DbEntry = value;
				this.Changed("DbEntry");
				// Status reads from DbEntry, so it is re-announced too. Anwesenheiten is not
				// rebuilt here.
				this.Changed("Status");
			}
		}

		public DateTime? SelectedDatumVon
		{
			get
			{
				if (this.DbEntry == null)
					return null;
				return this.DbEntry.Zeitraum.Von;
			}
			set
			{
				// A date-only pick arrives at midnight and inherits the current start's time of
				// day. With the start at 09:30, picking a new day yields that day at 09:30.
				if (this.DatumVon.HasValue && value.HasValue)
				{
					if (value.Value.Hour == 0 && value.Value.Minute == 0)
					{
						value = new DateTime?(value.Value.AddHours((double) this.DatumVon.Value.Hour));
						value = new DateTime?(value.Value.AddMinutes((double) this.DatumVon.Value.Minute));
					}
				}

				// Writes the entity directly instead of going through DatumVon, so neither the
				// delayed end fill nor BerechneUE runs from this setter.
				this.DbEntry.Zeitraum.Von = value;
				this.EnsureSameDate();
				this.Changed("SelectedDatumVon");
				this.Changed("DatumVon");
			}
		}

		/// <summary>
		/// Moves the end onto the start's calendar day and keeps its hour and minute, dropping
		/// seconds. With a start on day D at 08:00 and an end on D+1 at 10:15, the end becomes D at
		/// 10:15.
		/// </summary>
		internal void EnsureSameDate()
		{
			ZeitraumType zeitraum = this.DbEntry.Zeitraum;
			if (!zeitraum.Von.HasValue || !zeitraum.Bis.HasValue)
				return;
			DateTime? nullable = zeitraum.Von;
			DateTime date1 = nullable.Value.Date;
			nullable = zeitraum.Bis;
			DateTime date2 = nullable.Value.Date;
			if (!(date1 != date2))
				return;
			DateTime bisDate = zeitraum.Bis.Value;
			ZeitraumType zeitraumType = zeitraum;
			nullable = zeitraum.Von;
			DateTime dateTime = nullable.Value.Date;
			dateTime = dateTime.AddHours((double) bisDate.Hour);
			DateTime? nullable2 = new DateTime?(dateTime.AddMinutes((double) bisDate.Minute));
			zeitraumType.Bis = nullable2;
		}

		public DateTime? DatumVon
		{
			get
			{
				if (this.DbEntry == null)
					return null;
				return this.DbEntry.Zeitraum.Von;
			}
			set
			{
				if (this.DbEntry == null)
					return;
				this.DbEntry.Zeitraum.Von = value;
				this.Changed("DatumVon");
				// Each new start restarts the delayed end fill.
				this.ChangedDelayDispatcher.Start();
				this.BerechneUE();
			}
		}

		public DateTime? DatumBis
		{
			get
			{
				if (this.DbEntry == null)
					return null;
				return this.DbEntry.Zeitraum.Bis;
			}
			set
			{
				if (this.DbEntry == null)
					return;
				this.DbEntry.Zeitraum.Bis = value;
				this.Changed("DatumBis");
				this.BerechneUE();
			}
		}

		public double? UE
		{
			get
			{
				if (this.DbEntry == null)
					return null;
				return this.DbEntry.UE;
			}
			set
			{
				if (this.DbEntry == null)
					return;
				this.DbEntry.UE = value;
				this.Changed("UE");
			}
		}

		/// <summary>
		/// A missing lesson row or null AuftragID becomes 0 through GetValueOrDefault before the
		/// factor lookup.
		/// </summary>
		internal static async Task<int> GetUEMinByUnterrichtId(int UnterrichtID)
		{
			using (QlDataContext db = ConnectionManager.NewDataContext("GetUEMinByUnterrichtId"))
			{
				int? attID = (from x in db.Unterrichte.AsNoTracking<data.EntityClasses.Unterrichte>()
						 where x.ID == UnterrichtID select x.AuftragID)
					.SingleOrDefault<int?>();
				return await MerkmaleManager.GetUeFaktorAuftrag(attID.GetValueOrDefault());
			}
		}

		/// <summary>
		/// async void, so callers continue at once, UE is assigned only after the database lookup
		/// completes, and exceptions do not reach the caller.
		/// </summary>
		public async void BerechneUE()
		{
			if (this.DbEntry?.Zeitraum == null || !this.DbEntry.Zeitraum.Von.HasValue ||
			    !this.DbEntry.Zeitraum.Bis.HasValue)
				return;
			// Only times of day are subtracted and the dates are ignored: 08:00 to 09:30 gives 90
			// minutes, and an end earlier than the start gives a negative span.
			double zeitraum = this.DbEntry.Zeitraum.Bis.Value.TimeOfDay.Subtract(this.DbEntry.Zeitraum.Von.Value.TimeOfDay).TotalMinutes;
			int ueProMinute = await GetUEMinByUnterrichtId(this.DbEntry.UnterrichtID);

			// Floating-point division: 90 minutes with a factor of 45 gives 2.0.
			this.UE = new double?(zeitraum / ueProMinute);
		}

		public int Status
		{
			get
			{
				if (this.DbEntry == null)
					return 0;
				return this.DbEntry.Status;
			}
			set
			{
				// Re-assigning the current value is a no-op, so setting 1 again does not reopen
				// the attendance dialog.
				if (this.DbEntry == null || this.DbEntry.Status == value)
					return;
				this.DbEntry.Status = value;
				this.Changed("Status");
				this.Changed("StatusIsLocked");
				if (!this.StatusIsLocked)
					return;
				this.CompleteKursbucheintragProcess();
			}
		}

		public bool StatusIsLocked
		{
			// True only for status 1 on an entry not locked through Lock, which is the case that
			// starts the attendance flow.
			get { return this.Status == 1 && !this.IsLocked; }
		}

		private bool _Locked = false;
		private string _LockReason;

		public bool IsLocked
		{
			get { return this._Locked; }
			set
			{
				this._Locked = value;
				this.Changed("IsLocked");
			}
		}

		public string LockReason
		{
			get { return this._LockReason; }
			set
			{
				this._LockReason = value;
				this.Changed("LockReason");
			}
		}

		/// <summary>
		/// The reason is set before the flag, so handlers of IsLocked already see it.
		/// </summary>
		public void Lock(string Reason)
		{
			this.LockReason = Reason;
			this.IsLocked = true;
		}

		private readonly UICommand OkDialogCommand = new UICommand()
			{Id = MessageResult.OK, Caption = Priletra.life.Resources.Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true};

		private readonly UICommand CancelDialogCommand = new UICommand()
		{
			Id = MessageResult.Cancel,
			Caption = Priletra.life.Resources.Strings.ButtonTextCancelAndDiscard,
			IsCancel = true,
			IsDefault = false
		};

		public void CompleteKursbucheintragProcess()
		{
			List<KurseTnRegViewModel> list = new List<KurseTnRegViewModel>();
			// Registrations marked EntschuldigtBeurlaubt are left out. The others are copied into
			// new view models over the same DbEntry, so the dialog edits the copies rather than
			// the parent's list items.
			foreach (KurseTnRegViewModel TnReg in ((IEnumerable<KurseTnRegViewModel>) this.Parent.TnRegistrations)
				.Where<KurseTnRegViewModel>(x => x.Status != KursteilnehmerStatus.EntschuldigtBeurlaubt).ToArray<KurseTnRegViewModel>())
			{
				KurseTnRegViewModel tnRegViewModel = new KurseTnRegViewModel(TnReg.DbEntry)
				{
					TeilnehmerName = TnReg.TeilnehmerName,
					TnZeitraum = TnReg.TnZeitraum,
					Auftragname = TnReg.Auftragname
				};
				// A recorded attendance takes precedence over any computed proposal. Two records
				// for one registration make SingleOrDefault throw.
				KurseKursbuchAnwesenheitenViewModel anwesenheitenViewModel = ((IEnumerable<KurseKursbuchAnwesenheitenViewModel>) this.Anwesenheiten)
					.Where<KurseKursbuchAnwesenheitenViewModel>(x => x.DbEntry.TnRegID == TnReg.DbEntry.ID)
					.SingleOrDefault<KurseKursbuchAnwesenheitenViewModel>();
				if (anwesenheitenViewModel == null)
				{
					var checkTimeSpan = tnRegViewModel.DbEntry.AbweichenderZeitraum;
					// The registration's own deviating range takes precedence over TnZeitraum.
					// With neither, Anwesenheit keeps the new view model's default.
					if (checkTimeSpan.Von.HasValue || checkTimeSpan.Bis.HasValue)
					{
						this.EvaluateTnAwState(tnRegViewModel, checkTimeSpan);
					}
					else if (TnReg.TnZeitraum != (ZeitraumType)null)
						this.EvaluateTnAwState(tnRegViewModel, TnReg.TnZeitraum);
				}
				else
					tnRegViewModel.Anwesenheit = new UnterrichtAnwesenheitenStatus?(anwesenheitenViewModel.State);
				list.Add(tnRegViewModel);
			}

			this.ShowAwEditDialog(list.ToArray());
		}

		/// <summary>
		/// Needs DbEntry.Zeitraum.Von set, because every date comparison uses it. Invited or
		/// waiting participants get no proposal, and an empty range means present. A range open at
		/// one side, or closed on both sides, must cover the lesson's start date. A range that
		/// ended the day before gives no proposal.
		/// </summary>
		private void EvaluateTnAwState(KurseTnRegViewModel NewTn, ZeitraumType checkTimeSpan)
		{
			if (NewTn.Status == KursteilnehmerStatus.EingeladenWartendBestätigt)
			{
				NewTn.Anwesenheit = new UnterrichtAnwesenheitenStatus?();
			}
			else
			{
				if (checkTimeSpan.IsEmpty)
				{
					NewTn.Anwesenheit = new UnterrichtAnwesenheitenStatus?(UnterrichtAnwesenheitenStatus.Anwesend);
				}
				else
				{
					if (!checkTimeSpan.Bis.HasValue && checkTimeSpan.Von.HasValue)
					{
						if (checkTimeSpan.Von.Value.Date <= this.DbEntry.Zeitraum.Von.Value.Date)
						{
							NewTn.Anwesenheit = new UnterrichtAnwesenheitenStatus?(UnterrichtAnwesenheitenStatus.Anwesend);
							return;
						}
					}

					if (!checkTimeSpan.Von.HasValue && checkTimeSpan.Bis.HasValue)
					{
						if (checkTimeSpan.Bis.Value.Date >= this.DbEntry.Zeitraum.Von.Value.Date)
						{
							NewTn.Anwesenheit = new UnterrichtAnwesenheitenStatus?(UnterrichtAnwesenheitenStatus.Anwesend);
							return;
						}
					}

					if (checkTimeSpan.Von.HasValue)
					{
						if (checkTimeSpan.Von.Value.Date <= this.DbEntry.Zeitraum.Von.Value.Date && checkTimeSpan.Bis.HasValue)
						{
							if (checkTimeSpan.Bis.Value.Date >= this.DbEntry.Zeitraum.Von.Value.Date)
							{
								NewTn.Anwesenheit = new UnterrichtAnwesenheitenStatus?(UnterrichtAnwesenheitenStatus.Anwesend);
								return;
							}
						}
					}

					NewTn.Anwesenheit = new UnterrichtAnwesenheitenStatus?();
				}
			}
		}

		private void ShowAwEditDialog(KurseTnRegViewModel[] awTn)
		{
			IDialogService service = this.Parent.GetDialogService("KursbucheintragAwEditDialog");
			KursbucheintragAwEditViewModel parameter = new KursbucheintragAwEditViewModel(awTn);
			// Cancel returns, resetting Status to 0 when no attendance exists yet. Any other
			// result except OK returns unchanged. OK is accepted only when the parent allows the
			// number of participants with a value; otherwise the dialog reopens with the same
			// parameter, so edits are kept.
			while (true)
			{
				this.ClearBusy();
				MessageResult result = (MessageResult) service.ShowDialog(new UICommand[2]
				{
					this.OkDialogCommand,
					this.CancelDialogCommand
				}, "Anwesenheiten erfassen", (object)parameter).Id;
				if (result == MessageResult.Cancel)
				{
					if (!this.Anwesenheiten.Any())
						this.Status = 0;
					return;
				}
				if (result != MessageResult.OK)
					return;
				this.SetBusy("Prüfung...");
				if (this.Parent.CanPerformKursburcheintrag(awTn.Where(x => x.Anwesenheit.HasValue).ToArray().Length))
					break;
			}

			this.SetBusy("Tn werden übernommen...");
			// Apply first, then rebuild the rows from the updated entity, then save. When a day
			// entry exists, the busy state is cleared in its save callback.
			this.ApplyAwTn(awTn);
			this.RefreshAnwesenheiten();
			KursbuchDayEntryViewModel selectedKursbuchDayEntry = this.Parent.SelectedKursbuchDayEntry;
			if (selectedKursbuchDayEntry != null)
				selectedKursbuchDayEntry.SaveData(o =>
				{
					selectedKursbuchDayEntry.Status = this.Status;
					this.ClearBusy();
				});
			else
				this.ClearBusy();
		}

		private void ApplyAwTn(KurseTnRegViewModel[] awTn)
		{
			foreach (KurseTnRegViewModel Tn in awTn)
			{
				KurseKursbuchAnwesenheitenViewModel existingEntry = ((IEnumerable<KurseKursbuchAnwesenheitenViewModel>) this.Anwesenheiten)
					.Where<KurseKursbuchAnwesenheitenViewModel>(x => x.DbEntry.TnRegID == Tn.DbEntry.ID)
					.SingleOrDefault<KurseKursbuchAnwesenheitenViewModel>();
				if (existingEntry != null)
				{
					this.HandleExistingEntry(Tn, existingEntry);
				}
				else if (Tn.Anwesenheit.HasValue)
				{
					this.AddNewEntry(Tn);
				}

				// Flushes the shared context's change tracking after each registration is
				// processed.
				this.Parent.Parent.db.DetectChanges();
			}
		}

		private void HandleExistingEntry(KurseTnRegViewModel Tn, KurseKursbuchAnwesenheitenViewModel existingEntry)
		{
			if (!Tn.Anwesenheit.HasValue)
			{
				this.RemoveExistingEntry(existingEntry);
			}
			else if (existingEntry.State != Tn.Anwesenheit.Value)
			{
				this.UpdateExistingEntry(Tn, existingEntry);
			}
		}

		private void RemoveExistingEntry(KurseKursbuchAnwesenheitenViewModel existingEntry)
		{
			// A record with ID 0 was never stored and is simply dropped from the collection. A
			// stored one is marked deleted through TechDaten, which RefreshAnwesenheiten then
			// filters out.
			if (existingEntry.DbEntry.ID == 0)
			{
				this.DbEntry.Anwesenheiten.Remove(existingEntry.DbEntry);
			}
			else
			{
				existingEntry.DbEntry.TechDaten.DeletedNow();
			}
		}

		private void UpdateExistingEntry(KurseTnRegViewModel Tn, KurseKursbuchAnwesenheitenViewModel existingEntry)
		{
			existingEntry.State = Tn.Anwesenheit.Value;
			// The delay is kept only for Verspätet; every other status stores 0.
			existingEntry.Verspätungszeit =
				new int?(Tn.Anwesenheit.Value == UnterrichtAnwesenheitenStatus.Verspätet
					? Tn.Verspätungszeit
					: 0);
		}

		private void AddNewEntry(KurseTnRegViewModel Tn)
		{
			// Status is stored as the enum's int value, with the same delay rule as
			// UpdateExistingEntry.
			this.DbEntry.Anwesenheiten.Add(new data.EntityClasses.UnterrichteKlassenbuchAnwesenheiten()
			{
				TnRegID = Tn.DbEntry.ID,
				Status = (int) Tn.Anwesenheit.Value,
				Verspätungszeit =
					new int?(Tn.Anwesenheit.Value == UnterrichtAnwesenheitenStatus.Verspätet
						? Tn.Verspätungszeit
						: 0)
			});
		}

		protected override bool ChangeTrackingEnabled
		{
			get { return false; }
		}
	}
}
