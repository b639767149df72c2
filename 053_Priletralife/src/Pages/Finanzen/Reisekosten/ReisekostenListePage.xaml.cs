/*
 * Shows the current client's travel cost lists and lets the user create, edit, open, soft-delete
 * and print them. Loading runs on a BackgroundWorker: LoadDataAsync pages rows out of the shared
 * context under dbLock and hands each row to LoadDataAsyncPartial, which appends it to
 * ViewModel.Kostenliste. Creating and editing go through EditWindow. Its OK handler validates,
 * saves through SavePage and, for a new list tied to an order, books participants in AddTn on a
 * background thread. AddTnEnded then closes the dialog back on the dispatcher. Every database
 * access from both threads goes through the same db instance guarded by dbLock.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Raldero.Components.Collections;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.Threading;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Reporting.Models;
using Priletra.life.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Priletra.Navigator;

namespace Priletra.life.Pages.Finanzen.Reisekosten
{
	/// <summary>
	/// Interaktionslogik für ReisekostenListePage.xaml
	/// </summary>
	public partial class ReisekostenListePage : BasePage
	{
		#region Fields (1)

		/// <summary>
		/// Resolved once from the XAML resource "ViewModel". All grid data, the selection and the
		/// busy state live here.
		/// </summary>
		readonly ReisekostenListePageViewModel ViewModel;

		#endregion Fields

		#region Constructors (1)

		public ReisekostenListePage()
		{
			InitializeComponent();
			// InitializeComponent must run first, because EditWindow and the "ViewModel" resource
			// only exist after it has run.
			EditWindow.CloseButtonClicked += EditWindow_CloseButtonClicked;
			EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;
			ViewModel = (ReisekostenListePageViewModel)FindResource("ViewModel");
		}

		#endregion Constructors

		#region Commands (4)

		/// <summary>
		/// Each command name packs three pipe-separated parts: a key, a caption and a description.
		/// </summary>
		public static RoutedCommand AddCommand = new("KostenListe_ADD|Kostenliste hinzufügen|Ermöglicht es eine Kostenliste hinzuzufügen.", typeof(ReisekostenListePage));
		public static RoutedCommand EditCommand = new("KostenListe_EDIT|Kostenliste bearbeiten|Ermöglicht es eine Kostenliste zu bearbeiten.", typeof(ReisekostenListePage));
		public static RoutedCommand OpenCommand = new("KostenListe_OPEN|Kostenliste einsehen|Ermöglicht es eine Kostenliste einzusehen.", typeof(ReisekostenListePage));
		public static RoutedCommand DelCommand = new("KostenListe_DEL|Kostenliste löschen|Ermöglicht es Kostenlisten zu löschen.", typeof(ReisekostenListePage));

		#endregion Commands

		#region Methods (21)

		// Public Methods (2) 

		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			// Ignores both arguments and returns the same responsibility type as the instance
			// override below.
			return PageRightZuständigkeitart.Zuständigkeiten_7K;
		}

		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return PageRightZuständigkeitart.Zuständigkeiten_7K;
		}

		// Protected Methods (6) 

		/// <summary>
		/// Wird aufgerufen wenn die Menüleiste und die Symbolleiste geladen und sichtbar geschaltet wurde.
		/// </summary>
		protected override void ActivateActionMenu()
		{
			// Only the close entry uses a plain click handler. The four entries after it are bound
			// to the routed commands, so their enabled state follows the CanExecute handlers.
			base.AddMenuItem(new RoutedEventHandler(CloseAndSaveActionMenu), "Schließen", BasePageCore.Icons.Close, false
				, BasePageCore.IconColors.Default, BasePageCore.IconColors.Default);
			base.AddMenuItem(OpenCommand, "Kostenliste öffnen", BasePageCore.Icons.View, true
				, BasePageCore.IconColors.Green, BasePageCore.IconColors.Default);
			base.AddMenuItem(AddCommand, "Neue Kostenliste erstellen", BasePageCore.Icons.Add, true
				, BasePageCore.IconColors.Default, BasePageCore.IconColors.Default);
			base.AddMenuItem(EditCommand, "Einstellungen der Kostenliste bearbeiten", BasePageCore.Icons.Edit, false
				, BasePageCore.IconColors.Orange, BasePageCore.IconColors.Default);
			base.AddMenuItem(DelCommand, "Kostenliste(n) löschen", BasePageCore.Icons.Delete, false
				, BasePageCore.IconColors.Red, BasePageCore.IconColors.Default);
		}

		/// <summary>
		/// Setzt die Initialeinstellungen des Datenabrufs. Z.B. Aktivieren von Buttons oder Controls.
		/// </summary>
		/// <param name="Argument">Ausgangsargument des Datenabrufs.</param>
		protected override bool LoadDataAsyncBegin(object Argument)
		{
			//### Initilaize
			ViewModel.SetBusy("Daten werden vom Server abgerufen...");
			// The collection is emptied before every load, so a reload does not append to the rows
			// of the previous one.
			ViewModel.Kostenliste.Clear();
			return true;
		}

		/// <summary>
		/// Lädt die benötigten Daten.
		/// </summary>
		/// <param name="Argument">Rückgabe des DoWork-Events des BackgroundWorkers.</param>
		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
		{
			RenewContext(worker);
			// The batch size starts at 100 and is doubled before each query while it is under
			// 1000. Queries therefore fetch 200, 400, 800 and then 1600 rows each time.
			int take = 100;
			int count = 0;
			int total = 0;
			IEnumerable<ReisekostenListePageItemViewModel> items;
			do
			{
				// Example: with 900 matching lists, the first batch returns 200 rows and the
				// second 400. The third asks for 800 rows after skipping 600 and gets 300. Since
				// 300 is less than 800, the loop ends.
				if (take < 1000)
					take *= 2;
				// The lock is held only for the query itself and released before items are
				// reported. This lets the UI thread use the context between batches.
				using (dbLock.EnterScope())
				{
					if (worker.CancellationPending)
						return null;

					// The newest periods come first. The entry count and the three sums are
					// computed in the query over non-deleted persons only.
					items = db.Fahrkostenlisten
						.Where(x => x.TechDaten.Geloescht == false
						&& x.MandantID == IdentityManager.ClientId)
						.OrderByDescending(x => x.Zeitraum.Von).Skip(total).Take(take)
						.Select(x => new ReisekostenListePageItemViewModel()
						{
							DbEntry = x,
							EinträgeCount = x.Personen.Where(y => y.TechDaten.Geloescht == false).Count()
							, Fahrtkosten = x.Personen.Where(y => y.TechDaten.Geloescht == false).Select(y => y.GesamtFahrkosten).Sum()
							, Verpflegungskosten = x.Personen.Where(y => y.TechDaten.Geloescht == false).Select(y => y.GesamtVerpflKosten).Sum()
							, GesamtSumme = x.Personen.Where(y => y.TechDaten.Geloescht == false).Select(y => y.Gesamtsumme).Sum()
						})
						.ToArray();
				}
				// Cancellation is checked per item as well as per batch, so a cancel stops the
				// reporting without waiting for the batch to finish.
				foreach (var item in items)
				{
					if (worker.CancellationPending)
						return null;
					PartialdataLoaded(item);
				}
				count = items.Count();
				total = total + count;
			} while (count == take);
			// Rows reach the UI only through the partial reports, so there is no final result to
			// return.
			return null;
		}

		/// <summary>
		/// Wird aufgerufen, sobald der Datenabruf weitere Daten bereitstellt.
		/// </summary>
		/// <param name="worker">BackgroundWorker der den Datenabruf bearbeitet.</param>
		/// <param name="PartialLoadedData">Rückgabe des ReportProgress-Events des BackgroundWorkers.</param>
		/// <param name="PercentageLoaded">Rückgabe des <paramref name="e.ProgressPercentage"/>-Events des ReportProgress-Events des BackgroundWorkers.</param>
		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
			// Only reports with a percentage of zero are treated as list rows and added.
			if (PercentageLoaded == 0)
				ViewModel.Kostenliste.Add((ReisekostenListePageItemViewModel)PartialLoadedData);
		}

		/// <summary>
		/// Wird aufgerufen wenn der Datenabruf abgeschlossen wurde.
		/// </summary>
		/// <param name="Argument">Rückgabe des DoWork-Events des BackgroundWorkers.</param>
		/// <param name="LoadedData">Rückgabe des RunWorkerCompleted-Events des BackgroundWorkers.</param>
		/// <param name="Exception">Rückgabe des <paramref name="e.Error"/>-Events des RunWorkerCompleted-Events des BackgroundWorkers.</param>
		/// <param name="Canceled">Rückgabe des <paramref name="e.Canceled"/>-Events des RunWorkerCompleted-Events des BackgroundWorkers.</param>
		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			if (Exception != null)
			{
				// On a load error the user chooses between retrying and cancelling. Cancel clears
				// the busy state and the method returns true.
				switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception))
				{
					case (MsgResult.Cancel):
						ViewModel.ClearBusy();
						break;
					case MsgResult.Retry:
						// Returning false instead of true is how a retry is signalled back to the
						// base class.
						return false;
				}
			}
			else
			{
				if (Canceled)
					ViewModel.ClearBusy();
				else
					ViewModel.ClearBusy();
			}
			return true;
		}

		/// <summary>
		/// Speichert die Daten.
		/// </summary>
		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			// The loop repeats the save until it succeeds or the user picks Ignore or Cancel.
			// Choosing Retry falls through the switch and loops again.
			while (true)
			{
				ViewModel.SetBusy(Strings.BusySaveData);
				try
				{
					// When Cancel is set, nothing is written, but the method still reports
					// success.
					if (!Cancel)
						using (dbLock.EnterScope())
							db.SaveChanges();
					ViewModel.ClearBusy();
					return true;
				}
				catch (Exception ex)
				{
					ViewModel.ClearBusy();
					switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.RetryCancelIgnore, MsgIcons.Error, MsgResult.Cancel, ex))
					{
						case (MsgResult.Ignore):
							return true;
						case MsgResult.Cancel:
							return false;
					}
				}
			}
		}

		// Private Methods (12) 

		private void EditWindow_CloseButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
		{
			// Edits to an existing list are rolled back. A new list that is still unsaved is
			// detached from the context, so closing simply discards it.
			if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.EditEntry)
				db.RejectChanges(ViewModel.SelectedEntry.DbEntry);
			else if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.AddEntry
				&& db.Entry(ViewModel.SelectedEntry.DbEntry).State == EntityState.Added)
				db.Entry(ViewModel.SelectedEntry.DbEntry).State = EntityState.Detached;
		}

		private void EditWindow_OkButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
		{
			// Problems are collected as text: the period check comes first, then an empty name
			// adds its own line. Any non-empty result blocks saving.
			string fehler = ReisekostenBearbeitenPageViewModel.CheckAbrechnungszeitraum(ViewModel.SelectedEntry.DbEntry.Zeitraum);
			if (string.IsNullOrWhiteSpace(ViewModel.SelectedEntry.DbEntry.Bezeichnung))
				fehler = fehler + "Die Bezeichnung für die Liste ist leer." + Environment.NewLine;
			if (fehler != string.Empty)
			{
				Msg.Show("Liste anlegen", "Neue Abrechnung", "Die neue Abrechnung enthält fehlende oder fehlerhafte Angaben:" + Environment.NewLine + fehler, MsgButtons.OK, MsgIcons.Warning);
				return;
			}

			if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.AddEntry)
			{
				// A list with an ID was already saved by an earlier OK. This happens when
				// participant booking failed and the user clicks OK again, so the list is not
				// added to the set a second time.
				if (ViewModel.SelectedEntry.DbEntry.ID == 0)
					db.Fahrkostenlisten.Add(ViewModel.SelectedEntry.DbEntry);
			} 

			if (SavePage())
			{
				if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.AddEntry)
				{
					ViewModel.Kostenliste.Add(ViewModel.SelectedEntry);
					// With an order assigned, the dialog stays open until participants are booked.
					// Without one, it closes right after saving.
					if (ViewModel.SelectedEntry.DbEntry.AuftragID != 0)
					{
						var entry = ViewModel.SelectedEntry;
						entry.SetBusy("Tn werden eingebucht...");
						// AddTn runs off the UI thread with the shared context and the entry.
						// AddTnEnded receives its result, or its exception, on the dispatcher.
						ThreadHelper.BeginAsyncThenDispatcher(AddTn, result => AddTnEnded(entry, result), new object[] { db, entry });
					}
					else
						EditWindow.Close();
				}
				else
					EditWindow.Close();
			}
		}

		private void AddTnEnded(ReisekostenListePageItemViewModel entry, object? obj)
		{
			entry.ClearBusy();
			// After an error the dialog stays open, so pressing OK again repeats the booking.
			if (obj is Exception)
			{
				Msg.Show("Neue Kostenliste", "Tn zur Liste hinzufügen"
					, "Es trat ein Fehler beim Hinzufügen der Tn zur erstellten Liste. Die Liste selbst wurde angelegt. Durch erneutes Klicken auf die OK-Schaltfläche, wird der Vorgang wiederholt. Sollte weiterhin ein Fehler auftreten, können Sie die Liste auch öffnen und die Tn manuell einbuchen."
					, MsgButtons.OK, MsgIcons.Error);
			}
			else
			{
				// On success the result is the size of the list's person collection, and it
				// replaces the displayed entry count.
				entry.EinträgeCount = Convert.ToInt32(obj);
				EditWindow.Close();
			}
		}

		/// <summary>
		/// Books one participant row per active, non-deleted participation record of the list's
		/// order whose period overlaps the list period.
		/// </summary>
		private object AddTn(object arg)
		{
			object[] argArr = ((object[])arg);
			var db = (QlDataContext)argArr[0];
			var viewModel = (ReisekostenListePageItemViewModel)argArr[1];

			int auftrag_ID = viewModel.DbEntry.AuftragID;
			var zeitraum = viewModel.DbEntry.Zeitraum;

			using (dbLock.EnterScope())
			{
				var added = new List<FahrkostenlistenTn>();
				// Only ID, participant and period are fetched, and the array is materialised
				// before any rows are added to the context.
				foreach (var verlauf in db.Teilnahmeverlauf.Where(x => x.AuftragID == auftrag_ID == true
					&& x.TechDaten.Geloescht == false
					&& x.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv 
					&& x.Teilnehmer.TechDaten.Geloescht==false)
					.Select(x => new { TeilnehmerID = x.TeilnehmerID, ID = x.ID, Zeitraum = x.Zeitraum })
					.ToArray())
				{
					// The list period is narrowed to its overlap with the participation. Example:
					// list 1.3.–31.3. and participation 10.3.–20.4. give 10.3.–31.3.
					var compZeitraum = new data.ValueTypeClasses.ZeitraumType(zeitraum);
					if (verlauf.Zeitraum.Von > compZeitraum.Von && verlauf.Zeitraum.Von <= compZeitraum.Bis)
						compZeitraum.Von = verlauf.Zeitraum.Von.Value.Date;
					if (verlauf.Zeitraum.Bis < compZeitraum.Bis && verlauf.Zeitraum.Bis >= compZeitraum.Von)
						compZeitraum.Bis = verlauf.Zeitraum.Bis.Value.Date;
					if (zeitraum.Von > compZeitraum.Von && zeitraum.Von <= compZeitraum.Bis)
						compZeitraum.Von = zeitraum.Von.Value.Date;
					if (zeitraum.Bis < compZeitraum.Bis && zeitraum.Bis >= compZeitraum.Von)
						compZeitraum.Bis = zeitraum.Bis.Value.Date;

					// A participation from 1.5. to 30.6. triggers none of the clamps, so the
					// compared period stays at 1.3.–31.3. Neither of its ends falls inside the
					// participation, so no row is created.
					ZeitraumType zeitraumVereinigkeit = verlauf.Zeitraum.WithoutTime();
					if (zeitraumVereinigkeit.Contains(compZeitraum.Von.Value) || zeitraumVereinigkeit.Contains(compZeitraum.Bis.Value))
					{
						// New rows start with all three cost totals at zero and carry the narrowed
						// period.
						var newEntry = new FahrkostenlistenTn()
						{
							PersonID = verlauf.TeilnehmerID.Value,
							TeilnahmeverlaufID = verlauf.ID,
							GesamtFahrkosten = 0,
							Gesamtsumme = 0,
							GesamtVerpflKosten = 0,
							Zeitraum = compZeitraum,
						};
						viewModel.DbEntry.Personen.Add(newEntry);
						added.Add(newEntry);
					}
				}
				try
				{
					db.SaveChanges();
				}
				catch
				{
					// If saving fails, the new rows are taken out of the collection and detached.
					// A retry then starts from the state before this call, and the exception is
					// passed on to AddTnEnded.
					foreach (var tn in added)
					{
						viewModel.DbEntry.Personen.Remove(tn);
						db.Entry(tn).State = EntityState.Detached;
					}
					throw;
				}
			}
			// This counts every item in the loaded person collection, not only the rows added
			// here.
			return viewModel.DbEntry.Personen.Count;
		}

		private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel != null;
		}

		private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// New lists start with these fixed meal prices, and their default name holds the
			// current month and year, for example "Kostenliste 3/" followed by the year. The
			// entity is added to the context only when OK is pressed.
			int standardTk = 28;
			int standardVp = 14;
			ViewModel.SelectedEntry = new ReisekostenListePageItemViewModel()
			{
				DbEntry = new Fahrkostenlisten() { Bezeichnung = "Kostenliste " + DateTime.Now.Month + "/" + DateTime.Now.Year, VerpflAbrechnungsart = 120, VerpflPreis1 = standardTk, VerpflPreis2 = standardVp, VerpflPreis4 = standardVp, MandantID = IdentityManager.ClientId },
				AuftragChooseVisibility = Visibility.Visible,
				CanChangeAuftrag = true,
			};
			EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.AddEntry);
		}

		private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Delete is enabled only while at least one grid row is selected. A null ViewModel or
			// null selection counts as nothing selected.
			e.CanExecute = ViewModel?.SelectedItems?.Any() ?? false;
		}

		private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var DelEntries = ViewModel.SelectedItems.OfType<ReisekostenListePageItemViewModel>().ToArray();

			// The dialog defaults to No. Only an explicit Yes marks the lists deleted.
			if (Msg.Show("Kostenliste(n) löschen", "Kostenliste(n) löschen"
				, "Wollen Sie die ausgewählte(n) Kostenliste(n) wirklich löschen?"
				, MsgButtons.YesNoCancel, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
			{
				foreach (var entry in DelEntries)
				{
					// Deletion is soft: the row is flagged, and the current user's acronym and the
					// current time are recorded.
					entry.DbEntry.TechDaten.Geloescht = true;
					entry.DbEntry.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
					entry.DbEntry.TechDaten.GeloeschtDatum = DateTime.Now;
				}
				// Rows leave the grid only after the flags were saved successfully.
				if (SavePage())
				{
					foreach (var entry in ViewModel.SelectedItems.ToArray())
					{
						ViewModel.Kostenliste.Remove((ReisekostenListePageItemViewModel)entry);
					}
				}
			}
		}

		private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel != null && ViewModel.SelectedEntry != null;
		}

		private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The order can be changed only while the list has no entries. The chooser is shown
			// when an order is set or the list is empty; for example, 3 entries and no order hide
			// it.
			ViewModel.SelectedEntry.CanChangeAuftrag = ViewModel.SelectedEntry.EinträgeCount == 0;
			ViewModel.SelectedEntry.AuftragChooseVisibility = ((ViewModel.SelectedEntry.DbEntry.AuftragID != 0 || ViewModel.SelectedEntry.EinträgeCount == 0)).ToVisibility();
			EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.EditEntry);
		}

		private void OpenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel != null && ViewModel.SelectedEntry != null;
		}

		private void OpenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The detail page receives only the list ID as its argument, and the list name appears
			// in its title.
			var id = ViewModel.SelectedEntry.DbEntry.ID;
			MainWindow.PageManager.OpenPage(typeof(ReisekostenTnPage), new object[] { id }, "Reisekostenabrechnung: "+ViewModel.SelectedEntry.DbEntry.Bezeichnung);
		}

		/// <summary>Tabelle drucken</summary>
		public override void Print(bool Preview, bool Design)
		{
			// An empty parameter set is passed to the print call.
			Dictionary<string, object> list = new Dictionary<string, object>();
			// Report fields are gathered from the row view model type under the name
			// "Reisekostenlisten". Only the rows left after the grid's filter are printed.
			var navigationProperties = Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties.GetAllProperties("Reisekostenlisten", typeof(ReisekostenListePageItemViewModel), 6);
			base.Print(Raldero.Types.Enums.PrintDocument.Tabelle, DataGrid.GetFilteredRows<ReisekostenListePageItemViewModel>(), navigationProperties, list, Preview, Design);
		}

		#endregion Methods
	}
}
