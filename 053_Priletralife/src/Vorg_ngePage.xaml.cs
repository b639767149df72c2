/*
 * Shows a list of cases (Vorgänge) in a grid. The list is filled in stages through the base page's
 * background-load hooks and narrowed by a filter object taken from the page resources; any
 * DataChanged on that filter forces a reload. Once started, a 30-second timer polls the database
 * off the UI thread for cases created or changed after the newest ones shown, inserts them at the
 * top of the list and raises a desktop notification. Commands add cases, edit or soft-delete the
 * selected one, or jump straight to a case by its number. UpdateEntrys keeps rows in step with
 * changed entities, and Clear detaches the filter handler and disposes the timer.
 */
using Timer = System.Timers.Timer;
using Priletra.Navigator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.Json.Nodes;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Priletra.life.Enumerations;
using Priletra.life.Extensions;
using Priletra.life.Models;
using Priletra.life.Navigation;
using Priletra.life.Options;

using Raldero.Components.Expandable;
using Raldero.Components.GridControl;
using Raldero.Components.Dialogs;
using Priletra.life.Resources;
using System.Linq.Expressions;

namespace Priletra.life
{
	/// <summary>
	/// Interaktionslogik für VorgängePage.xaml
	/// </summary>

	public partial class VorgängePage : BasePage
	{
		/// <summary>
		/// Set as DataContext in the constructor; the load and save paths use it only to show and
		/// clear the busy indicator.
		/// </summary>
		private readonly VorgängePageViewModel ViewModel = new VorgängePageViewModel();

		/// <summary>
		/// Resource from the XAML whose Source is pointed at DataCollection, so the grid binds to
		/// the view rather than to the collection itself.
		/// </summary>
		private readonly CollectionViewSource SiteData;
		/// <summary>
		/// Rows shown in the grid. Cleared and refilled by the load hooks, grown by the timer and
		/// UpdateEntrys, shrunk by delete. It must only be touched on the UI thread, which is why
		/// ScheduleTickets goes through the Dispatcher.
		/// </summary>
		private readonly ObservableCollection<VorgängeModel> DataCollection;

		/// <summary>
		/// Filter state shared with the XAML as the resource "FilterObj"; RefreshData passes it as
		/// the load argument.
		/// </summary>
		private readonly VorgängeFilterType FilterObj;

		public VorgängePage()
		{
			// Kept as object and cast back by the AppNotificationService property; Win8
			// notifications are switched off.
			this._AppNotificationService = new NotificationService() { UseWin8NotificationsIfAvailable = false };

			// InitializeComponent must run first so the FindResource calls below can find the XAML
			// resources.
			this.InitializeComponent();
			this.DataContext = ViewModel;

			this.SiteData = (CollectionViewSource)base.FindResource("SiteData");
			this.DataCollection = new ObservableCollection<VorgängeModel>();
			this.SiteData.Source = this.DataCollection;

			((CollectionViewSource)base.FindResource("NummernViewSource")).Source = Priletra.life.Enumerations.Listings.ReferenzNrArten.Where(art => art.IstPerson).ToList();

			this.FilterObj = (VorgängeFilterType)base.FindResource("FilterObj");
			// Every filter change reloads the list; Clear removes this handler again.
			this.FilterObj.DataChanged += new VorgängeFilterType.DataChangedEventHandler(this.FilterChanged);
		}

		/// <summary>
		/// Returns None whatever the page name or flag.
		/// </summary>
		public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			return Raldero.Types.Enums.PageRightZuständigkeitart.None;
		}

		/// <summary>
		/// Returns None whatever the flag.
		/// </summary>
		public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return Raldero.Types.Enums.PageRightZuständigkeitart.None;
		}

		/// <summary>
		/// Raised by a System.Timers.Timer, so this runs on a thread-pool thread, not the UI
		/// thread. DataCollection is copied on the UI thread, database queries hold dbLock, and
		/// every change to it is handed to the Dispatcher further down.
		/// </summary>
		private void ScheduleTickets(object sender, ElapsedEventArgs e)
		{
			// Invoke blocks until the UI thread has copied the rows, so the rest of the method
			// reads a snapshot and never the live collection.
			List<VorgängeModel> Shown = this.Dispatcher.Invoke(() => this.DataCollection.ToList());

			// Every shown ID is excluded from both queries, so rows already in the list are never
			// reported again.
			List<int> ExcludeIDs = Shown.Select(x => x.ID).ToList();

			// On an empty list both reference rows are null, no query runs, both results stay
			// null, and the UI step below does nothing.
			VorgängeModel LastNewTicket = Shown.OrderByDescending(x => x.TechDaten.ErstelltDatum).FirstOrDefault();
			VorgängeModel LastEditedTicket = Shown.OrderByDescending(x => x.TechDaten.GeaendertDatum).FirstOrDefault();

			IEnumerable<VorgängeModel> NewTickets = null, EditedTickets = null;

			if (LastNewTicket is not null)
			{
				lock (dbLock)
				{
					// LoadTicketsQuery materialises all rows, so this filter runs in memory.
					// Example: shown IDs {5, 7}, newest created 10:00; row 9 created 10:05 is
					// picked up. The nested lock on dbLock is legal because C# locks re-enter on
					// the same thread.
					NewTickets = this.LoadTicketsQuery(this.ActualLoadQuery).Where(x => !ExcludeIDs.Contains(x.ID) && x.TechDaten.ErstelltDatum > LastNewTicket.TechDaten.ErstelltDatum).ToArray();
				}

				foreach (VorgängeModel Item in NewTickets)
				{
					// Adding the new IDs keeps a case created after the last poll from also being
					// counted as edited.
					ExcludeIDs.Add(Item.ID);
				}
			}

			if (LastEditedTicket is not null)
			{
				lock (dbLock)
				{
					// Picks rows not in the list whose change date is later than the newest change
					// date among the shown rows.
					EditedTickets = this.LoadTicketsQuery(this.ActualLoadQuery).Where(x => !ExcludeIDs.Contains(x.ID) && x.TechDaten.GeaendertDatum > LastEditedTicket.TechDaten.GeaendertDatum == true).ToArray();
				}
			}

			// BeginInvoke queues notification and insertion on the UI thread without making the
			// timer thread wait for them.
			this.Dispatcher.BeginInvoke(() =>
			{
				this.ShowNotifications(NewTickets, true);
				this.ShowNotifications(EditedTickets, false);

				foreach (VorgängeModel Item in (NewTickets ?? Enumerable.Empty<VorgängeModel>()).Concat(EditedTickets ?? Enumerable.Empty<VorgängeModel>()))
				{
					// Re-checked against the live collection, because the UI may have changed it
					// since the snapshot was taken.
					if (!this.DataCollection.OrderBy(x => x.ID).Any(x => x.ID == Item.ID))
					{
						// Index 0 puts polled cases at the top of the list.
						this.DataCollection.Insert(0, Item);
					}
				}
			});
		}

		private void ShowNotifications(IEnumerable<VorgängeModel> Tickets, bool NewTickets)
		{
			// Null or empty input shows nothing. One case names its title; several show only the
			// count, e.g. 3 new cases give "3 neue Vorgänge.".
			if ((Tickets is not null) && (Tickets.Count() > 0))
			{
				string NotificationMessage = null;

				if (Tickets.Count() == 1)
				{
					NotificationMessage = NewTickets ? $"Neuer Vorgang '{Tickets.Single().Titel}'" : $"Vorgang '{Tickets.Single().Titel}' wurde bearbeitet.";
				}
				else
				{
					NotificationMessage = (NewTickets ? $"{Tickets.Count()} neue Vorgänge." : $"{Tickets.Count()} Vorgänge wurden bearbeitet.");
				}

				// The notification task is started and not awaited.
				this.AppNotificationService.CreatePredefinedNotification("Priletra.CRM", NotificationMessage, NotificationMessage).ShowAsync();
			}
		}

		private readonly object _AppNotificationService;
		protected virtual INotificationService AppNotificationService
		{
			get { return (INotificationService)this._AppNotificationService; }
		}

		Timer SchedulingTimer;
		/// <summary>
		/// The timer and its Elapsed handler are created once; later calls only restart it.
		/// AutoReset makes it fire every 30000 ms (30 s) until stopped.
		/// </summary>
		internal void StartSchedulingTimer()
		{
			if (this.SchedulingTimer == null)
			{
				this.SchedulingTimer = new Timer(30000d) { AutoReset = true };
				this.SchedulingTimer.Elapsed += this.ScheduleTickets;
			}

			this.SchedulingTimer.Start();
		}

		private void StopSchedulingTimer()
		{
			if (this.SchedulingTimer != null)
			{
				this.SchedulingTimer.Stop();
			}
		}

		/// <summary>
		/// Unsubscribes the filter, stops and disposes the timer, and nulls it so a later
		/// StartSchedulingTimer builds a fresh one, then hands over to the base cleanup.
		/// </summary>
		protected override void Clear()
		{
			this.FilterObj.DataChanged -= this.FilterChanged;
			this.StopSchedulingTimer();
			this.SchedulingTimer?.Dispose();
			this.SchedulingTimer = null;
			base.Clear();
		}

		private int? KundenID = null;
		/// <summary>
		/// Chains to the default constructor, so the filter resource exists before FilterMode is
		/// set to None.
		/// </summary>
		public VorgängePage(int KundenID) : this()
		{
			this.KundenID = KundenID;
			this.FilterObj.FilterMode = VorgängeFilterModes.None;
		}

		IQueryable<Vorgänge> ActualLoadQuery = null;

		/// <summary> The cases of the query (all cases not deleted while no query was set) as list rows. </summary>
		private IEnumerable<VorgängeModel> LoadTicketsQuery(IQueryable<Vorgänge> Query)
		{
			lock (dbLock)
			{
				// Runs the query with no tracking under dbLock, materialises it, then projects in
				// memory into row models carrying only ID, title, priority, customer, status and
				// TechDaten.
				return (Query ?? db.Vorgänge.Where(x => !x.TechDaten.Geloescht)).AsNoTracking().ToArray()
					.Select(x => new VorgängeModel() { ID = x.ID, Titel = x.Titel, Priorität = x.Priorität, KundeID = x.KundeID, StatusID = x.StatusID, TechDaten = x.TechDaten }).ToArray();
			}
		}

		// The action menu's icons and colours
		private const Icons SchliessenIconFigure = Icons.CloseIcon;
		private const IconColors IconLightColor = IconColors.White, IconDefaultColor = IconColors.Default, IconSelectedColor = IconColors.QlBlueDark, IconSpecialColor = IconColors.QlYellowDark;

		public static RoutedCommand AddCommand = new RoutedCommand();
		private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The "SearchNo" parameter treats the filter's search text as a case ID; any other
			// parameter creates a new case.
			if ((e.Parameter is not null) && (e.Parameter as string == "SearchNo"))
			{
				lock (dbLock)
				{
					int VorgangNr;

					// If the text is not a number or no case has that ID, the code falls through
					// and switches to the user-defined filter.
					if (int.TryParse(this.FilterObj.SearchNo, out VorgangNr))
					{
						Vorgänge Vorgang = db.Vorgänge.Where(x => x.ID == VorgangNr).FirstOrDefault();

						if (Vorgang is not null)
						{
							// The number also matches a non-deleted reference number, so the user
							// is asked. Any answer other than OK (the first button, "Vorgang
							// öffnen", which OKCancel returns as Ok) switches to the filter and
							// returns without navigating.
							if (db.Referenznummern.Any(x => x.TechDaten.Geloescht == false && x.Wert == this.FilterObj.SearchNo))
							{
								MsgResult Result = Msg.Show("Suchen", "Vorgang suchen", "Es wurde ein Vorgang mit der Nummmer #NST" + VorgangNr.ToString() + " gefunden, jedoch auch eine andere Referenznummer. Möchten Sie den Vorgang öffnen oder weitersuchen?",
								   new MsgCustomButtons() { MsgButtons = MsgButtons.OKCancel, Button1Content = "Vorgang öffnen", Button2Content = "Weitersuchen" }, MsgIcons.YesNo);

								if (Result != MsgResult.Ok)
								{
									this.FilterObj.FilterMode = VorgängeFilterModes.UserDefined;
									return;
								}
							}

							// Clears the search text before navigating. "00000" pads the ID, e.g.
							// 42 becomes "#NST00042".
							this.FilterObj.SearchNo = string.Empty;
							MainModule.NavigateTo(typeof(VorgangBearbeitenPage), new object[] { Vorgang.ID, VorgangBearbeitenPage.PageModes.Edit }, $"Vorgang #NST{Vorgang.ID:00000} bearbeiten", false);
							return;
						}
					}

					this.FilterObj.FilterMode = VorgängeFilterModes.UserDefined;
				}
			}
			else
			{
				// The selected category is used when it is set and its ID is not 0; otherwise the
				// first listed category with a non-zero ID. Example: selection has ID 0 and the
				// listing has IDs 0, 3, 4, so 3 is used. If no such category exists, null is
				// passed.
				int? KategorieID = null;

				if ((this.FilterObj.SelectedKategorie is not null) && (this.FilterObj.SelectedKategorie.ID != 0))
				{
					KategorieID = this.FilterObj.SelectedKategorie.ID;
				}
				else
				{
					Vorgangsfilter? FirstUserCategory = Priletra.life.Enumerations.Listings.VorgängeKategorien.Where(x => x.ID != 0).FirstOrDefault();

					if (FirstUserCategory is not null)
					{
						KategorieID = FirstUserCategory.ID;
					}
				}

				MainModule.NavigateTo(typeof(VorgangBearbeitenPage), new object[] { KategorieID, VorgangBearbeitenPage.PageModes.Add }, "Neuer Vorgang", false);
			}
		}
		private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		public static RoutedCommand EditCommand = new RoutedCommand();
		private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Safe to cast only because EditCommandCanExecute enables the command only when a row
			// is selected.
			VorgängeModel Entry = (VorgängeModel)this.DataListGrid.SelectedItem;
			MainModule.NavigateTo(typeof(VorgangBearbeitenPage), new object[] { Entry.ID, VorgangBearbeitenPage.PageModes.Edit }, "Vorgang #NST" + Entry.ID.ToString("00000") + " bearbeiten", false);
		}
		private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this.DataListGrid != null && this.DataListGrid.SelectedItem != null;
		}

		public static RoutedCommand DelCommand = new RoutedCommand();
		private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			VorgängeModel Entry = (VorgängeModel)this.DataListGrid.SelectedItem;

			// The dialog defaults to No; only Yes deletes.
			if (Msg.Show("Vorgang löschen", "Vorgang löschen", "Wollen Sie den Vorgang #" + Entry.ID.ToString() + " wirklich löschen?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
			{
				lock (dbLock)
				{
					// Soft delete: the tracked entity is only flagged with date and user acronym,
					// and SavePage writes it.
					TechDatenType tdt = db.Vorgänge.Where(v => v.ID == Entry.ID).Single().TechDaten;

					tdt.Geloescht = true;
					tdt.GeloeschtDatum = DateTime.Now;
					tdt.GeloeschtUser = MainModule.ActUser.Acronym;
				}

				// The row leaves the list only when saving succeeds, so after a failed save it
				// stays visible.
				if (this.SavePage(false, false))
				{
					this.DataCollection.Remove(Entry);
				}
			}
		}
		private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this.DataListGrid != null && this.DataListGrid.SelectedItem != null;
		}

		/// <summary>
		/// Close, add, edit and the category settings link; the first boolean argument differs
		/// between items.
		/// </summary>
		protected override void ActivateActionMenu()
		{
			base.AddMenuItem(CloseAndSaveActionMenu, "Schließen", SchliessenIconFigure, false, IconLightColor, IconDefaultColor);

			base.AddMenuItem(VorgängePage.AddCommand, "Vorgang hinzufügen", Icons.AddIcon, true, IconLightColor);
			base.AddMenuItem(VorgängePage.EditCommand, "Vorgang bearbeiten", Icons.EditIcon, false, IconSelectedColor, default, false);

			base.AddMenuItem(Konfig, "Kategorien bearbeiten", Icons.SettingsIcon, true, IconSpecialColor);
		}

		private void Konfig(object sender, RoutedEventArgs e)
		{
			// Opens the category configuration in a new tab; also used by the empty-category
			// prompt after loading.
			NavigationProvider.NavigateToPage<PredefinedDataPage>("Voreinstellungen für Auswahllisten", Priletra.Navigator.PageManager.NewTabOption.NewTab, typeof(VorgangsfilterConfigsView));
		}

		private string NoDbNull(object obj)
		{
			// DBNull, null, and values whose text is empty all become an empty string.
			if ((obj == DBNull.Value) || (string.IsNullOrEmpty(obj?.ToString())))
			{
				return string.Empty;
			}
			else
			{
				return obj.ToString();
			}
		}


		protected override bool LoadDataAsyncBegin(object Argument)
		{
			this.ViewModel.SetBusy("Vorgänge werden abgerufen...");

			// Runs before the background load starts, so stale rows are gone before partial
			// results arrive.
			this.DataCollection.Clear();
			return true;
		}

		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
			// The percentage value serves as a stage code: 0 brings a batch of rows, 1 ends the
			// busy state, 2 brings work steps.
			switch (PercentageLoaded)
			{
				case 0:
					// Begin/EndDataUpdate make the grid refresh once for the whole batch instead
					// of once per added row.
					this.DataListGrid.BeginDataUpdate();

					foreach (VorgängeModel v in (IEnumerable<VorgängeModel>)PartialLoadedData)
					{
						this.DataCollection.Add(v);
					}

					this.DataListGrid.EndDataUpdate();
					break;

				case 1:
					this.ViewModel.ClearBusy();
					break;

				case 2:

					IEnumerable<VorgängePageWorkStep> WorkSteps = (IEnumerable<VorgängePageWorkStep>)PartialLoadedData;

					foreach (VorgängePageWorkStep WorkStep in WorkSteps.ToArray())
					{
						// Steps whose case is not in the list are skipped; SingleOrDefault throws
						// if two rows share an ID.
						VorgängeModel Vorgang = this.DataCollection.Where(x => x.ID == WorkStep.VorgangID).SingleOrDefault();

						if (Vorgang is not null)
						{
							Vorgang.WorkSteps.Add(WorkStep);
							// Takes the TechDaten of the step in this batch with the latest change
							// date for that case. Example: steps changed 09:00 and 11:00 give the
							// 11:00 step's data.
							Vorgang.LastWorkstepTechDaten = WorkSteps.Where(d => (d.VorgangID == Vorgang.ID)).OrderByDescending(d => d.TechDaten.GeaendertDatum).Select(d => d.TechDaten).FirstOrDefault();
						}
					}
					break;
			}
		}

		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			if (Exception is not null)
			{
				// Button1 only ends the busy state; Retry returns false to the base class; any
				// other answer falls through to return true.
				switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.CancelReload, MsgIcons.Blocked, MsgResult.Button1, Exception))
				{
					case MsgResult.Button1:
						this.ViewModel.ClearBusy();
						break;
					case MsgResult.Retry:
						return false;
				}
			}
			else if (!Canceled)
			{
				this.ViewModel.ClearBusy();

				// After a successful load with no categories at all, the user is offered the
				// category configuration.
				if (Priletra.life.Enumerations.Listings.VorgängeKategorien.Count() == 0)
				{
					if (Msg.Show("Datenvorbereitung", "Es sind noch keine Kategorien vorhanden", "Im Folgenden können Sie Kategorien anlegen, die zur Verwaltung der Vorgänge dienen. Wollen Sie dies jetzt tun?", MsgButtons.YesNo, MsgIcons.Information, MsgResult.No) == MsgResult.Yes)
					{
						this.Konfig(this, null);
					}
				}

			}

			return true;
		}


		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			// The loop retries after a failed save. With Cancel set, nothing is written but the
			// result is still true.
			while (true)
			{
				this.ViewModel.SetBusy(Strings.BusySaveData);

				try
				{
					if (!Cancel)
					{
						db.SaveChanges();
					}

					this.ViewModel.ClearBusy();

					return true;
				}
				catch (Exception ex)
				{
					this.ViewModel.ClearBusy();

					// Retry and any unlisted answer loop again, Button1 reports failure with
					// false, and Ignore reports success with true despite the error.
					switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.CancelIgnoreRetry, MsgIcons.Blocked, MsgResult.Button1, ex))
					{
						case MsgResult.Retry:
							break;

						case MsgResult.Button1:
							return false;

						case MsgResult.Ignore:
							return true;
					}
				}
			}
		}

		public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
		{
			// Whatever the caller passes, the load argument is replaced by the filter object.
			Argument = this.FilterObj;
			return base.RefreshData(Argument, ForceRefresh);
		}

		private void FilterChanged()
		{
			this.RefreshData(null, true);
		}

		public override void UpdateEntrys(BasePageCore sender, IEnumerable<object> entrys)
		{
			base.UpdateEntrys(sender, entrys);

			foreach (var obj in entrys)
			{
				// Each entry is cast to Vorgänge, so any other type throws InvalidCastException.
				Vorgänge Vorgang = (Vorgänge)obj;
				string RefNr = string.Empty, KundeName = string.Empty;

				// Debitor number and customer name are looked up only for a positive KundeID;
				// otherwise both stay empty.
				if (Vorgang.KundeID > 0)
				{
					RefNr = db.Referenznummern.Where(r => r.FirmaID == Vorgang.KundeID &&
						r.TechDaten.Geloescht == false &&
						   r.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.DebitorNr).Select(r => r.Wert).FirstOrDefault();

					KundeName = db.Kontakte.Where(x => x.ID == Vorgang.KundeID).Select(x => x.Anzeigename).FirstOrDefault() ?? string.Empty;
				}
				string Status = db.VorgängeStatus.Where(x => x.ID == Vorgang.StatusID).Select(x => x.Bezeichnung).FirstOrDefault();

				var ExistsModell = this.DataCollection.Where(akbo => akbo.ID == Vorgang.ID).FirstOrDefault();

				string Standort = string.Empty;

				if (Vorgang.KundenadresseID != null)
				{
					Standort = db.FirmenAdressen.Where(x => (int?)x.ID == Vorgang.KundenadresseID).Select(x => x.Anzeigename).FirstOrDefault() ?? string.Empty;
				}

				NameType Ansprechpartner = new NameType();
				if (Vorgang.KundeAnsprechpartnerID != null)
				{
					Ansprechpartner = db.PersonenBase.AsNoTracking().Where(x => (int?)x.ID == Vorgang.KundeAnsprechpartnerID)
						.Select(x => x.Name).FirstOrDefault();
				}

				NameType Zuständig = db.Mitarbeiter.AsNoTracking().Where(x => x.ID == Vorgang.ZuständigkeitID)
					.Select(x => x.Name).FirstOrDefault();

				// Unknown IDs get a new row appended at the end; known rows are updated in place
				// via Update.
				if (ExistsModell == null)
				{
					// The case's Eigenschaften text is parsed as JSON, and CustomerReference is
					// read from its "CustomerReference" property.
					JsonNode Eigenschaften = JsonNode.Parse(Vorgang.Eigenschaften)!;

					this.DataCollection.Add(new VorgängeModel()
					{
						ID = Vorgang.ID,
						Titel = Vorgang.Titel,
						Priorität = Vorgang.Priorität,
						Kunde = KundeName,
						KundeID = Vorgang.KundeID,
						Ansprechpartner = Ansprechpartner,
						Status = Status,
						StatusID = Vorgang.StatusID,
						Standort = Standort,
						ArbeitsschritteCount = Vorgang.Arbeitsschritte.Where(x => x.TechDaten.Geloescht == false).Count(),
						ArbeitsschritteStatus1Count = Vorgang.Arbeitsschritte.Where(x => x.StatusID == (int)ExtendedVorgangType.VorgangArbeitschritteStatus.Angelegt && x.TechDaten.Geloescht == false).Count(),
						ArbeitsschritteStatus2Count = Vorgang.Arbeitsschritte.Where(x => x.StatusID == (int)ExtendedVorgangType.VorgangArbeitschritteStatus.Angelegt && x.TechDaten.Geloescht == false).Count(),
						Nr = RefNr,
						TechDaten = Vorgang.TechDaten,
						ZuständigkeitName = Zuständig,
						CustomerReference = Eigenschaften == null ? Vorgang.Titel : Eigenschaften!["CustomerReference"]!.GetValue<string>()
					});
				}
				else
				{
					ExistsModell.Update(Vorgang, RefNr, Status, KundeName, Standort, Ansprechpartner, Zuständig);
				}
			}
		}

		private void RefNrArtClick(object sender, RoutedEventArgs e)
		{
			// Each menu item's DataContext is the reference-number type it represents.
			Referenznummerarten Art = (Referenznummerarten)((MenuItem)sender).DataContext;

			this.FilterObj.RefNrArtLabel = Art.Kurzname;
			this.FilterObj.CurrentRefNrArt = (Raldero.Types.Enums.RefNrArten)Art.EnumID;

			// Label and type are set on the filter before the forced reload so the reload uses
			// them.
			this.RefreshData(null, true);
		}

		private void SelectListBoxItem(object sender, EventArgs e)
		{
			// Hit-tests the category list at the current mouse position and lets HitTestResult
			// pick the item.
			VisualTreeHelper.HitTest(this.KategorieList, null, new HitTestResultCallback(HitTestResult), new PointHitTestParameters(Mouse.GetPosition(this.KategorieList)));
		}

		public HitTestResultBehavior HitTestResult(HitTestResult result)
		{
			// Walks hit visuals until one sits in a ListBoxItem's template, selects that item's
			// content and stops; other hits continue the walk.
			if (result.VisualHit is FrameworkElement fe && fe.TemplatedParent is ListBoxItem listBoxItem)
			{
				this.KategorieList.SelectedItem = listBoxItem.Content;

				return HitTestResultBehavior.Stop;
			}

			return HitTestResultBehavior.Continue;
		}

		public override void Print(bool Preview, bool Design)
		{

		}
	}
}
