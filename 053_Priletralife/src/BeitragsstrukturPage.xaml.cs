/*
 * Shows a club's contribution types (Beiträge) in a list and lets the user add, copy or edit them
 * through an edit dialog. A background load fetches the entries in growing batches, then the
 * distinct membership traits, then the selectable groups. Each piece goes through
 * PartialdataLoaded with a slot number, and LoadDataAsyncPartial routes it by that number into the
 * view model. Edits are written into the shared db context and saved under dbLock by SaveData.
 * Closing the dialog rejects the pending changes on the selected entity.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Resources;
using Priletra.Navigator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Input;

namespace Priletra.life
{
	/// <summary>
	/// Interaction logic for BeitragsstrukturPage.xaml
	/// </summary>
	public partial class BeitragsstrukturPage : BasePage
	{
		private readonly BeitragsstrukturViewModel ViewModel;

		public static RoutedCommand OkCommand = new();

		public static RoutedCommand EditCommand = new();

		public static RoutedCommand ShowCommand = new();

		public BeitragsstrukturPage()
		{
			InitializeComponent();
			EditWindow.CloseButtonClicked += EditWindow_CloseButtonClicked;
			EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;
			// The "ViewModel" resource is declared in the XAML, so it can only be found after
			// InitializeComponent has run.
			ViewModel = (BeitragsstrukturViewModel)FindResource("ViewModel");
			ViewModel.SetParentPage(this);
		}

		public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			return PageRightZuständigkeitart.Identität;
		}

		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return PageRightZuständigkeitart.Identität;
		}

		private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{

		}

		private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
		}

		private void EditCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// A command sent without a parameter counts as "EDIT". An unknown parameter matches no
			// case and does nothing.
			switch (e.Parameter?.ToString() ?? "EDIT")
			{
				case "EDIT":
					// The entry receives the group list that the load stored in slot 2, so group
					// choices depend on that load having finished.
					ViewModel.SelectedEntry.Initialize(ViewModel.AvailableGroups);
					EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.EditMode);
					break;
				case "ADD":
					// The new entity is not added to db.Beiträge here. EditWindow_OkButtonClicked
					// adds it in NewMode, so cancelling the dialog leaves nothing behind in the
					// context.
					ViewModel.SelectedEntry = new BeitragViewModel(new Beiträge
					{
						MandantID = IdentityManager.ClientId,
						VereinsdatenID = MainModule.ActMandant.Vereinsdaten.First().ID,
						Betrag = decimal.Zero,
						Intervall = 7,
						AnteilIntervall = 4
					});
					ViewModel.SelectedEntry.Initialize(ViewModel.AvailableGroups);
					EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.NewMode);
					break;
				case "COPY":
					// The copy takes over the business fields but not ID or TechDaten, so saving
					// creates a new row. The client and club come from the current client, not
					// from the source entry. A source named "Jahresbeitrag" becomes "Jahresbeitrag
					// - Kopie".
					Beiträge beitrag = ViewModel.SelectedEntry.DbEntryBeitrag;
					ViewModel.SelectedEntry = new BeitragViewModel(new Beiträge
					{
						MandantID = IdentityManager.ClientId,
						VereinsdatenID = MainModule.ActMandant.Vereinsdaten.First().ID,
						Betrag = beitrag.Betrag,
						Intervall = beitrag.Intervall,
						AnteilIntervall = beitrag.AnteilIntervall,
						BedingungAlterBis = beitrag.BedingungAlterBis,
						BedingungAlterVon = beitrag.BedingungAlterVon,
						BedingungGruppeID = beitrag.BedingungGruppeID,
						BedingungMerkmal = beitrag.BedingungMerkmal,
						BedingungMitgliedschaftsart = beitrag.BedingungMitgliedschaftsart,
						BedingungZusatzbeitrag = beitrag.BedingungZusatzbeitrag,
						Bezeichnung = beitrag.Bezeichnung + " - Kopie",
						Buchungsschlüssel = beitrag.Buchungsschlüssel,
						Eigenschaften = beitrag.Eigenschaften,
						Gültigkeitszeitraum = beitrag.Gültigkeitszeitraum,
						Konto = beitrag.Konto,
						Zweck = beitrag.Zweck,
					});
					ViewModel.SelectedEntry.Initialize(ViewModel.AvailableGroups);
					EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.NewMode);
					break;
			}
		}

		private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel is not null;
			if (e.CanExecute)
			{
				switch (e.Parameter?.ToString() ?? "EDIT")
				{
					case "EDIT":
					case "COPY":
						// EDIT and COPY both read SelectedEntry, so they stay disabled until an
						// entry is selected.
						e.CanExecute = ViewModel.SelectedEntry is not null;
						break;
					case "ADD":
						e.CanExecute = true;
						break;
				}
			}
		}

		private void ShowCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{

		}

		private void ShowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Showing is blocked while the edit dialog is open in edit mode.
			e.CanExecute = ViewModel is not null && !EditWindow.InEditMode;
		}

		protected override void ActivateActionMenu()
		{
			AddMenuItem(CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.Ok, false, BasePageCore.IconColors.Default, BasePageCore.IconColors.Default);

			AddMenuItem(EditCommand, "ADD", "Neue Beitragsart", BasePageCore.Icons.Add, true, BasePageCore.IconColors.Green, BasePageCore.IconColors.Default);
			AddMenuItem(EditCommand, "COPY", "Beitragsart duplizieren", "clipboard-copy-add-filled-small");
			AddMenuItem(EditCommand, "EDIT", "Beitragsart bearbeiten", BasePageCore.Icons.Edit, true, BasePageCore.IconColors.Yellow, BasePageCore.IconColors.Default);
		}

		protected override bool LoadDataAsyncBegin(object Argument)
		{
			ViewModel.SetBusy("Daten werden vom Server abgerufen...");
			ViewModel.Beitragsstruktur.Clear();
			return true;
		}

		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
		{
			RenewContext(worker);
			// The ADD and COPY paths call Vereinsdaten.First(), which throws on an empty
			// collection. Failing the load here keeps that state out of the page.
			if (MainModule.ActMandant.Vereinsdaten is null || !MainModule.ActMandant.Vereinsdaten.Any())
			{
				throw new Exception("Der aktuelle Mandant ist kein Verein oder es wurden keine Vereinsdaten erfasst.");
			}

			// The batch size doubles before each query while below 1000: 200, 400, 800, 1600, then
			// stays at 1600. With 500 rows, the first batch returns 200 and the second returns 300
			// of 400, which ends the loop.
			int bufferSize = 100; 
			int loadedRecords;
			int totalLaoded = 0;
			do
			{
				if (bufferSize < 1000) bufferSize *= 2;

				Beiträge[] entries;
				// The context is shared with SaveData, which takes the same lock. Ordering by
				// Bezeichnung keeps Skip/Take paging consistent between batches.
				lock (dbLock)
				{
					entries = db.Beiträge
				.Where(y => !y.TechDaten.Geloescht)
				.OrderBy(y => y.Bezeichnung)
				.Skip(totalLaoded)
				.Take(bufferSize)
				.ToArray();
				}

				foreach (var entry in entries)
				{
					// On cancellation, the entries already reported stay in the list, and the
					// method returns without loading traits or groups.
					if (worker.CancellationPending)
					{
						return null;
					}
					PartialdataLoaded(entry);
				}
				loadedRecords = entries.Count();
				totalLaoded += loadedRecords;
			} while(loadedRecords == bufferSize);

			lock (dbLock)
			{
				// These are the distinct Beitragsmerkmal values of non-deleted memberships,
				// reported in slot 1.
				var availableBeitragsmerkmale = db.Mitgliedschaften
					.Where(x => !x.TechDaten.Geloescht)
					.Select(x => x.Beitragsmerkmal)
					.Distinct()
					.OrderBy(x => x).ToArray();
				PartialdataLoaded(availableBeitragsmerkmale, 1);

				var MandantId = MainModule.ActMandant.ID;

				// A group qualifies if it is not deleted or archived, is not dynamic, and has
				// category 2. It must also either belong to this client, or have no client and be
				// unassigned or assigned to this client directly, via an order's client, or via a
				// location's company.
				var Filtercontainer = db.Teilnehmerfilter
					.Where(
						g =>
							!g.TechDaten.Geloescht
							&& !g.TechDaten.Archiviert
							&& !g.IstDynamischerFilter
							&& g.KategorieArt == 2
							&& (
							g.MandantID == MandantId
							|| (
									g.MandantID == null
									&& (
									   !db.TeilnehmerFilterzuordnung.Any(z => z.TeilnehmerfilterID == g.ID)
									|| db.TeilnehmerFilterzuordnung.Any(z => z.TeilnehmerfilterID == g.ID && (
										   z.MandantID == MandantId
										|| z.Auftrag.MandantenID == MandantId 
										|| z.Standort.FirmaId == MandantId
									))
									)
							)
							)
						)
					.OrderBy(
						g => !db.TeilnehmerFilterzuordnung.Any(z => z.TeilnehmerfilterID == g.ID) ? 0 :
							(db.TeilnehmerFilterzuordnung.FirstOrDefault(z => z.TeilnehmerfilterID == g.ID).MandantID != null ? 1 :
							(db.TeilnehmerFilterzuordnung.FirstOrDefault(z => z.TeilnehmerfilterID == g.ID).StandortID != null ? 2 : 3)))
					.ThenBy(g => g.Bezeichnung)
					.AsNoTracking();
				// The query runs inside the lock because ToArray is where it actually hits the
				// database.
				PartialdataLoaded(Filtercontainer.ToArray().Select(x => new GruppeViewModel(x)).ToArray(), 2);
			}

			return null;
		}

		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
			// PercentageLoaded carries the slot number set in LoadDataAsync, not a progress value.
			switch (PercentageLoaded)
			{
				case 0:
					ViewModel.Beitragsstruktur.Add(new BeitragViewModel((Beiträge)PartialLoadedData));
					break;
				case 1:
					ViewModel.Beitragsmerkmale = (IEnumerable<string>)PartialLoadedData;
					break;
				case 2:
					ViewModel.AvailableGroups = (IEnumerable<GruppeViewModel>)PartialLoadedData;
					break;
			}
		}

		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			if (Exception is not null)
			{
				// Retry returns false, and Cancel clears the busy indicator. A cancelled load
				// without an error keeps the busy indicator set.
				switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception))
				{
					case MsgResult.Cancel:
						ViewModel.ClearBusy();
						break;
					case MsgResult.Retry:
						return false;
				}
			}
			else if (!Canceled)
			{
				ViewModel.ClearBusy();
			}

			return true;
		}

		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			// The loop repeats the save until it succeeds, or until the user picks Ignore
			// (reported as success) or Cancel (reported as failure). Any other answer tries again.
			while (true)
			{
				ViewModel.SetBusy(Strings.BusySaveData);
				try
				{
					// With Cancel set, nothing is written, and the method still reports success.
					if (!Cancel)
					{
						lock (dbLock)
						{
							db.SaveChanges();
						}
					}

					ViewModel.ClearBusy();
					return true;
				}
				catch (Exception Ex)
				{
					ViewModel.ClearBusy();
					switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Cancel, Ex))
					{
						case MsgResult.Ignore:
							return true;
						case MsgResult.Cancel:
							return false;
					}
				}
			}
		}

		public override void Print(bool Preview, bool Design)
		{
			var DataContext = new Dictionary<string, object>();
		}

		private void EditWindow_CloseButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
		{
			// Closing the dialog discards the pending edits to the selected entity, including the
			// values of a new or copied entry that was never added.
			db.RejectChanges(ViewModel.SelectedEntry.DbEntryBeitrag);
		}

		private void EditWindow_OkButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
		{
			// The dialog values are copied into the entity before it is added or saved.
			ViewModel.SelectedEntry.WriteBeiträgeProperties();
			if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.NewMode)
			{
				// A new entity only joins the visible list after a successful save. If the save
				// fails, the dialog stays open with the entity still added to the context.
				db.Beiträge.Add(ViewModel.SelectedEntry.DbEntryBeitrag);
				if (SavePage())
				{
					ViewModel.Beitragsstruktur.Add(ViewModel.SelectedEntry);
					EditWindow.Close();
				}
			}
			else if (SavePage())
			{
				EditWindow.Close();
			}
		}
	}
}
