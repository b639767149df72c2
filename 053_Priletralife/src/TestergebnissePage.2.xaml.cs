/*
 * Shows test results (Testergebnisse) for the active registrations in a grid and lets the user
 * add, edit, soft-delete, copy them to other participants, or turn one into an
 * EintraegeVerlaufsErfolgskontrolle entry. A background loader pages the rows in through
 * ReportProgress, and LoadDataAsyncPartial sorts each item into one of several observable lists by
 * its progress channel. The constructor binds those lists to CollectionViewSources in the XAML.
 * Add and edit go through EditWindow, whose OK and Close handlers add the entity to the shared
 * context or roll it back. The import goes through ÜbernahmeWindow and its view model, which share
 * the same context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Priletra.life.Identity;
using WindowsColours = System.Windows.SystemColors;
using Priletra.life.Printing;
using Priletra.Navigator;
using seltania.controlsWPF;
using Raldero.Components.DataTools;
using System.ComponentModel;
using Priletra.life.Resources;
using Priletra.Resources;
using Priletra.life.Types;
using Priletra.life.Infrastructure;
using static Raldero.Components.GridControl.GridControl;

namespace Priletra.life
{
	/// <summary>
	/// Interaction logic for TestergebnissePage.xaml
	/// </summary>
	public partial class TestergebnissePage : BasePage
	{
		private readonly EintragÜbernahmeViewModel ÜbernahmeViewModel;
		/// <summary>
		/// Bound once as CollectionViewSource sources in the constructor, so reloads clear and
		/// refill these lists instead of replacing them.
		/// </summary>
		private readonly ObservableCollection<TestergebnisViewModel> ErgebnisListe = new ObservableCollection<TestergebnisViewModel>();
		private readonly ObservableCollection<string> ErgebnisKategorieListe =  new ObservableCollection<string>();
		/// <summary>
		/// Typed dynamic because the query delegates that fill these lists return
		/// IEnumerable&lt;dynamic&gt;. Consumers pick out the EntryCategories items with OfType.
		/// </summary>
		private readonly ObservableCollection<dynamic> Categories = new ObservableCollection<dynamic>();
		private readonly ObservableCollection<dynamic> Responsibilities = new ObservableCollection<dynamic>();

		public TestergebnissePage()
		{
			this.InitializeComponent();

			// Each dialog reports OK and Close through events, so all persistence for both dialogs
			// happens in the handlers wired here.
			this.ÜbernahmeWindow.OkButtonClicked += new EditDialogWindow.OkButtonClickedEventHandler(this.ÜbernahmeWindow_OkButtonClicked);
			this.EditWindow.OkButtonClicked += new EditDialogWindow.OkButtonClickedEventHandler(this.EditWindow_OkButtonClicked);
			this.EditWindow.CloseButtonClicked += new EditDialogWindow.CloseButtonClickedEventHandler(this.EditWindow_CloseButtonClicked);
			this.ÜbernahmeWindow.CloseButtonClicked += new EditDialogWindow.CloseButtonClickedEventHandler(this.ÜbernahmeWindow_CloseButtonClicked);


			((System.Windows.Data.CollectionViewSource)this.FindResource("ErgebnisseVS")).Source = this.ErgebnisListe;
			((System.Windows.Data.CollectionViewSource)this.FindResource("ErgebnisKategorieVS")).Source = this.ErgebnisKategorieListe;
			((System.Windows.Data.CollectionViewSource)this.FindResource("ResponsibilityViewSource")).Source = this.Responsibilities;
			((System.Windows.Data.CollectionViewSource)this.FindResource("CategoriesViewSource")).Source = this.Categories;

			// The view model is defined as a XAML resource. It gets the page's context and dialog
			// here, and LoadDataAsync hands it the context again after RenewContext.
			this.ÜbernahmeViewModel = (EintragÜbernahmeViewModel)this.FindResource("ÜbernahmeViewModel");
			this.ÜbernahmeViewModel.DataContext = this.db;
			this.ÜbernahmeViewModel.EditWindow = this.ÜbernahmeWindow;
		}

		/// <summary>
		/// Both overloads ignore their arguments and return Union.
		/// </summary>
		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Union;
		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Union;

		public static String getTitle(params Object[] Params)
		{
			return "Testergebnisse";		
		}
		protected override void ActivateActionMenu()
		{
			AddMenuItem(this.CloseAndSaveActionMenu, Strings.SaveAndCloseActionMenu, Icons.SaveClose, false, IconColors.Neutral, IconColors.DarkGreen);
			AddMenuItem(this.CancelActionMenu, Strings.CancelActionMenu, Icons.Cancel, false, IconColors.Red, IconColors.DarkGreen);
			AddMenuItem(AddEntryCommand, Strings.AddItemActionMenuTE, Icons.ItemNew, true, IconColors.Neutral, IconColors.DarkGreen);
			AddMenuItem(EditEntryCommand, Strings.EditItemActionMenuTE, Icons.ItemEdit, false, IconColors.Yellow, IconColors.DarkGreen);
			AddMenuItem(DeleteEntryCommand, Strings.DeleteItemActionMenuTE, Icons.Delete, false, IconColors.Red, IconColors.DarkGreen);
			AddMenuItem(CopyEntryCommand, Strings.CopyItemActionMenuTE, Icons.Copy, true, IconColors.DarkblueDark, IconColors.DarkGreen);
			AddMenuItem(ÜbernahmeEntryCommand, Strings.ImportActionMenuTE, Icons.Copy, true, IconColors.DarkblueDark, IconColors.DarkGreen);
		}

		public static RoutedCommand AddEntryCommand = new RoutedCommand("Entry_ADD|Testergebnis hinzufügen|Ermöglicht das hinzufügen eines Testergebnisses.", typeof(TestergebnissePage));
		private void AddEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// A new result needs somewhere to belong, so adding requires a current mandant and an
			// active registration. No grid selection is needed.
			e.CanExecute = MainModule.ActMandant != null && HasActiveRegistration;
		}
		private void AddEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Only the foreign key is set. The entity is added to the context in
			// EditWindow_OkButtonClicked, not here.
			Testergebnisse Daten = new Testergebnisse()
			{
				TeilnahmeverlaufID = ActiveRegistration.ID
			};
			this.EditWindow.DataContext = new TestergebnisViewModel(Daten, Categories.OfType<EntryCategories>(), Responsibilities);
			// Runs at ApplicationIdle priority, so the dialog opens first and its category
			// suggestions fill in afterwards.
			ReloadErgebisKategorien();
			this.EditWindow.Show(EditDialogWindow.EditModes.New);
		}

		public static RoutedCommand EditEntryCommand = new RoutedCommand("Entry_EDIT|Testergebnis bearbeiten|Ermöglicht das Bearbeiten eines Testergebnisses.", typeof(TestergebnissePage));
		private void EditEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = Grid.SelectedItem != null && MainModule.ActMandant != null && HasActiveRegistration;
		}
		private void EditEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Edits the grid's own view model instance, so changes show in the grid at once.
			// Cancelling undoes them through RejectChanges in the close handler.
			this.EditWindow.DataContext = (TestergebnisViewModel)Grid.SelectedItem;
			ReloadErgebisKategorien();
			this.EditWindow.Show(EditDialogWindow.EditModes.Edit);
		}

		public static RoutedCommand DeleteEntryCommand = new RoutedCommand("Entry_DEL|Testergebnis löschen|Ermöglicht das Löschen eines Testergebnisses.", typeof(TestergebnissePage));
		private void DeleteEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = Grid.SelectedItem != null && MainModule.ActMandant != null && HasActiveRegistration;
		}

		public static RoutedCommand ÜbernahmeEntryCommand = new RoutedCommand("Entry_Übernahme|Testergebnis übernehmen|Ermöglicht die übernahme in die Verlaufs- und Erfolgskontrolle.", typeof(TestergebnissePage));
		private void ÜbernahmeEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = Grid.SelectedItem != null && MainModule.ActMandant != null && HasActiveRegistration;
		}
		private void ÜbernahmeEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Testergebnisse TestItem = ((TestergebnisViewModel)Grid.SelectedItem).DbEntry;
			// Worked example: Bezeichnung "Hörtest", Testurteil "gut", Testwert 3 gives "Hat bei
			// dem Test Hörtest das Testurteil 'gut' mit dem Testwert '3' erhalten." Without a
			// Testwert, the value clause is left out.
			string Eintrag = "Hat bei dem Test " + TestItem.Bezeichnung + " das Testurteil '" + TestItem.Testurteil + "' " + (TestItem.Testwert.HasValue ? "mit dem Testwert '" + TestItem.Testwert.Value + "'" : "") + " erhalten.";
			var UeTnv = MerkmaleManager.GetUeFaktorTnv(TestItem.TeilnahmeverlaufID);
			// Thema falls back to Bezeichnung when Kategorie is null or empty. The date is set to
			// now, not to the test date.
			ÜbernahmeViewModel.SelectedEntry = new EintragViewModel(new EintraegeVerlaufsErfolgskontrolle() { TeilnahmeverlaufID = TestItem.TeilnahmeverlaufID, Datum = DateTime.Now, Thema = String.IsNullOrEmpty(TestItem.Kategorie) ? TestItem.Bezeichnung : TestItem.Kategorie, Eintrag = Eintrag }, Categories.OfType<EntryCategories>())
			{
				ÜbernahmeArbeitszeiten = new ArbeitszeitenContainer(TestItem.TeilnahmeverlaufID),
				ÜbernahmeUE = UeTnv
			};
			// Write permission is checked against EintraegePage for this entry's Eintragsart. On
			// refusal, SelectedEntry is cleared and the dialog never opens.
			if (!Navigator.RightManager.AllowSavePage(typeof(EintraegePage), new object[] { ÜbernahmeViewModel.SelectedEntry.Eintragsart }))
			{
				Msg.Show("Berechtigungen", "Keine Berechtigung", "Sie besitzen keine ausreichenden Berechtigungen, um den markierten Eintrag in die " + this.ÜbernahmeViewModel.SelectedEntry.EintragsartString + " zu übernehmen. Sie benötigen mindestens Schreibberechtigung im Programmbereich " + this.ÜbernahmeViewModel.SelectedEntry.EintragsartString + ".", MsgButtons.OK, MsgIcons.Warning, MsgResult.None, null);
				this.ÜbernahmeViewModel.SelectedEntry = null;
				return;
			}
			this.ÜbernahmeWindow.Show(EditDialogWindow.EditModes.New);
		}

		/// <summary>
		/// The entry is saved first, so that its database ID exists. SaveParentZiel and the
		/// Leistung's QuelleID both use that ID, which is why a second save follows when a Leistung
		/// is linked. If the first save fails, the dialog stays open with the entry still added to
		/// the context.
		/// </summary>
		private void ÜbernahmeWindow_OkButtonClicked(object sender, EditDialogWindow e)
		{
			db.EintraegeBase.AddObject(ÜbernahmeViewModel.SelectedEntry.DbEntry);
			if (SavePage(false, false))
			{
				this.ÜbernahmeWindow.SaveParentZiel(ÜbernahmeViewModel.SelectedEntry.DbEntry.ID);
				this.ÜbernahmeWindow.Close();

				if (ÜbernahmeViewModel.SelectedEntry.LinkedLeistung != null)
				{
					// Picks up pending edits before the Leistung's source fields are changed and
					// saved a second time.
					db.DetectChanges();
					Leistungen Leistung = ÜbernahmeViewModel.SelectedEntry.LinkedLeistung.OriginalItem;
					Leistung.Quelle = (int)LeistungserfassungQuellen.DokuVerlaufsErfolgskontrolle;
					Leistung.QuelleID = (int)ÜbernahmeViewModel.SelectedEntry.DbEntry.ID;
					ÜbernahmeViewModel.SelectedEntry.LeistungID = ÜbernahmeViewModel.SelectedEntry.LinkedLeistung.OriginalItem.ID;
					SavePage(false, false);
				}

				// Runs only after a successful save, together with the success message and the
				// reload flag for EintraegePage.
				ÜbernahmeViewModel.AnwesenheitAbgleichVm.ApplyValues();
				Msg.Show(Strings.NotesTransfertitle, Strings.NotesTransferSuccessTitle, Strings.NotesTransferSuccessMessage, MsgButtons.OK, MsgIcons.Success, MsgResult.OK, null);
				BasePage.MustReload(typeof(EintraegePage));
			}
		}

		public static RoutedCommand CopyEntryCommand = new RoutedCommand("Entry_COPY|Testergebnis kopieren|Übernimmt das Testergebnis in die Dokumentation anderer Tn.", typeof(TestergebnissePage));

		private void CopyEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Copying works on the whole multi-selection, so it needs at least one selected row
			// rather than a single SelectedItem.
			e.CanExecute = MainModule.ActMandant != null && HasActiveRegistration && Grid.SelectedItems.Count > 0;
		}
		private void CopyEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The sources are captured as an array before the selection dialog opens, so the rows
			// to copy stay fixed.
			Testergebnisse[] SourceEntries = Grid.SelectedItems.OfType<TestergebnisViewModel>().Select(x => x.DbEntry).ToArray();
			var SelectedPeople = Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), Strings.TitleSelectDoke, 0, TnData.GetActiveRegistrationIDs(), new Teilnahmestatus[] { });

			if (SelectedPeople != null)
			{
				foreach (var Person in SelectedPeople)
				{
					// A selected person without a TvID has no registration to attach results to
					// and is skipped.
					if (Person.TvID.HasValue)
					{
						// Each chosen person gets one new entity per source. For example, 2 people
						// and 3 results add 6 Testergebnisse.
						foreach (var SourceEntry in SourceEntries)
						{
							var db_TargetEntry = new Testergebnisse()
							{
								TeilnahmeverlaufID = Person.TvID.Value,
								Bezeichnung = SourceEntry.Bezeichnung,
								Datum = SourceEntry.Datum,
								Kategorie = SourceEntry.Kategorie,
								Testurteil = SourceEntry.Testurteil,
								Testwert = SourceEntry.Testwert,
								Handlungsbedarf = SourceEntry.Handlungsbedarf
							};
							foreach (var SourceEntryCategorie in SourceEntry.Categories)
							{
								// New link objects are built from CategoryID alone, so each copy
								// gets its own links instead of sharing the source's link
								// entities.
								db_TargetEntry.Categories.Add(new EntryBaseCategoryLinks { CategoryID = SourceEntryCategorie.CategoryID });
							}
							db.EntryBase.AddObject(db_TargetEntry);
						}
					}
				}

				// A single save writes all copies. The message picks singular or plural wording
				// from the number of results and the number of selected people.
				if (SavePage(false, false))
				{
					Msg.Show(Strings.NotesCopyTitle, Strings.NotesCopyMessageTitle, (SourceEntries.Length > 1 ? Strings.NotesCopyMessagePre1 : Strings.NotesCopyMessagePre2)
						+ " " + (SelectedPeople.Count() > 1 ? Strings.NotesCopyMessagePost1 : Strings.NotesCopyMessagePost2), MsgButtons.OK, MsgIcons.Success, MsgResult.OK);
				}
			}
		}

		private void ReloadErgebisKategorien()
		{
			// Deferred to ApplicationIdle on the dispatcher, so the query runs after the dialog
			// has rendered.
			this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
			{
				this.ErgebnisKategorieListe.Clear();
				var Data = db.EntryBase.OfType<Testergebnisse>();
				var actMandantId = MainModule.ActMandant?.ID;
				// Collects distinct non-empty, non-deleted categories of the current mandant's
				// test results. The Contains check keeps the list free of duplicates.
				foreach (var KAT in Data.Where(TE => TE.Teilnahmeverlauf.Auftrag.MandantenID == actMandantId && !TE.TechDaten.Geloescht && TE.Kategorie != "" && TE.Kategorie != null).Select(TE => TE.Kategorie).Distinct().ToArray())
					if (!ErgebnisKategorieListe.Contains(KAT)) this.ErgebnisKategorieListe.Add(KAT);
			}));
		}
		private void DeleteEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (Msg.Show("Testergebnisse löschen", "Testergebnisse löschen", "Wollen Sie die ausgewählten Testergebnisse wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No, null) == MsgResult.Yes)
			{
				// ToList takes a snapshot because removing rows from ErgebnisListe changes the
				// grid's selection during the loop.
				foreach (TestergebnisViewModel TE in Grid.SelectedItems.OfType<TestergebnisViewModel>().ToList())
				{
					if (TE != null && TE.TechDaten != null)
					{
						Priletra.life.data.ValueTypeClasses.TechDatenType TD = TE.TechDaten;
						// Soft delete: the row only gets the deleted flag, date and user acronym.
						// The flags are written with the page's next save of the context.
						TD.Geloescht = true;
						TD.GeloeschtDatum = DateTime.Now;
						TD.GeloeschtUser = MainModule.ActUser.Acronym;
						ErgebnisListe.Remove(TE);
					}
				}
			}
		}

		private void EditWindow_OkButtonClicked(object sender, EditDialogWindow e)
		{
			if (this.EditWindow.DataContext != null)
			{
				TestergebnisViewModel EditItem = (TestergebnisViewModel)this.EditWindow.DataContext;
				Testergebnisse TE = EditItem.DbEntry;

				if (this.EditWindow.EditMode == EditDialogWindow.EditModes.New)
				{
					// Only new results are added to the context. An edited result is already
					// tracked.
					db.EntryBase.AddObject(TE);
				}
				if (SavePage(false, false))
				{
					if (this.EditWindow.EditMode == EditDialogWindow.EditModes.New)
					{
						// The grid list only gets the item after a successful save. A failed save
						// leaves the entity added but not shown, and the Close handler removes it.
						ErgebnisListe.Add(EditItem);
					}
					this.EditWindow.Close();
					// Reselects the saved item after the dialog closes. Clearing DataContext
					// afterwards lets the Close handler recognise that nothing is pending.
					Grid.SelectedItem = EditItem;
					this.EditWindow.DataContext = null;
					Grid.Focus();
				}
			}
		}

		private void EditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
		{
			if (this.EditWindow.DataContext != null)
			{
				Testergebnisse EditItem = (Testergebnisse)((TestergebnisViewModel)this.EditWindow.DataContext).DbEntry;

				// Edit mode rolls back. A New result that OK already added to the context is
				// removed from it again.
				if (EditWindow.EditMode == EditDialogWindow.EditModes.Edit)
				{
					db.RejectChanges(EditItem);
				}
				else if (EditWindow.EditMode == EditDialogWindow.EditModes.New && db.IsInContext(EditItem))
				{
					db.DeleteObject(EditItem);
				}

				this.EditWindow.DataContext = null;
				Grid.Focus();
			}
		}

		protected override bool LoadDataAsyncBegin(object Argument)
		{
			// Runs before the background worker starts. The lists are cleared here so that a
			// reload does not append duplicates to them.
			this.BusyIndicator.BusyContent = Strings.NotesLoadeIndicator;
			this.BusyIndicator.IsBusy = true;

			ErgebnisListe.Clear();
			Categories.Clear();
			Responsibilities.Clear();
			ÜbernahmeViewModel.ClearThemenList();
			// Falls back to false when there is no active Auftrag or no Konfig.
			ÜbernahmeViewModel.IstLBRAktiv = AuftragContainer.AktivAuftrag?.Konfig?.IsLbrActive ?? false;
			return true;
		}

		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
		{
			if (worker.CancellationPending || ActiveRegistration == null) return null;

			int ATID = ActiveRegistration.ID;
			RenewContext(worker);
			// The view model is pointed at the context that is current after RenewContext, so it
			// does not keep using the previous one.
			ÜbernahmeViewModel.DataContext = this.db;
			// Paging: Down is doubled before every query until it reaches 1000 or more, giving
			// batches of 100, 200, 400, 800, then 1600 from there on. A loop ends when a batch
			// returns fewer rows than requested. For example, 150 rows give one batch of 100 and
			// one of 50.
			int Down = 50;
			int recordcount = 0;
			int my_skip = 0;
			
			Func<QlDataContext, int, IEnumerable<dynamic>>[] SmallDatasets = new Func<QlDataContext, int, IEnumerable<dynamic>>[]{
				MainModule.Queries.QueryMarkierungenForTestergebnissePage,
				MainModule.Queries.QueryZuständigkeitenSmall
			};

			// i starts at 1 because it doubles as the ReportProgress channel. Channel 1 fills
			// Categories and channel 2 fills Responsibilities, while channel 0 is kept for test
			// results.
			for (int i = 1; i <= SmallDatasets.Length; i++)
			{
				while (true)
				{
					if (Down < 1000) Down *= 2;
					dynamic[] Smallreadout = SmallDatasets[i - 1](db, IdentityManager.ClientId).AsQueryable().Skip(my_skip).Take(Down).ToArraySafe();
					foreach (var data in Smallreadout)
					{
						if (worker.CancellationPending) return null;
						worker.ReportProgress(i, data);
					}
					recordcount = Smallreadout.Count();
					my_skip += recordcount;
					if (recordcount != Down) break;
				}
				// The paging state is reset so that the next dataset, and then the result query,
				// starts again from 50 at offset 0.
				Down = 50;
				recordcount = 0;
				my_skip = 0;
			}

			do
			{
				if (Down < 1000) Down *= 2;
				Testergebnisse[] readout;lock (db)
				{
					if (worker.CancellationPending) return null;
					// ID is the tie-breaker after Datum, which gives a fixed order so that Skip
					// and Take do not repeat or skip rows between batches. The query filters on
					// all ActiveRegistrationIDs, not just the single ActiveRegistration.
					readout = db.EntryBase.OfType<Testergebnisse>().Include("Categories").Where(TE => ActiveRegistrationIDs.Contains(TE.TeilnahmeverlaufID) && !TE.TechDaten.Geloescht).OrderByDescending(TE => TE.Datum).ThenByDescending(TE => TE.ID).Skip(my_skip).Take(Down).ToArraySafe();
				}
				foreach (Testergebnisse TE in readout)
				{
					// Leaves only this batch. The next pass of the do-loop checks
					// CancellationPending again inside the lock and returns.
					if (worker.CancellationPending) break;
					worker.ReportProgress(0, TE);
				}
				recordcount = readout.Count();
				my_skip += recordcount;
			} while (recordcount == Down);
			return null;
		}

		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
			// The second argument is the ReportProgress channel, not a real percentage. Items on
			// any other channel are added only if they are Testergebnisse.
			if (PercentageLoaded == 1) this.Categories.Add(PartialLoadedData);
			else if (PercentageLoaded == 2) this.Responsibilities.Add(PartialLoadedData);
			else if (PartialLoadedData is Testergebnisse)
			{
				// Each result is wrapped with the Categories and Responsibilities lists. Channels
				// 1 and 2 are read completely before channel 0 starts, so both lists are already
				// full at this point.
				this.ErgebnisListe.Add(new TestergebnisViewModel((Testergebnisse)PartialLoadedData, Categories.OfType<EntryCategories>(), Responsibilities));
			}
		}

		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			if (Exception != null)
			{
				MsgResult Result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, Exception);
				// Retry returns false and leaves the busy indicator on. Abort and Ignore both hide
				// it and return true.
				switch (Result)
				{
					case MsgResult.Ignore:
					case MsgResult.Abort:
						this.BusyIndicator.IsBusy = false;
						return true;
					case MsgResult.Retry:
						return false;
				}
			}
			else
			{
				// After a cancellation the busy indicator stays visible.
				if (!Canceled) this.BusyIndicator.IsBusy = false;
				return true;
			}
			return true;
		}

		#region SaveData
		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			// The loop repeats only when the user picks Retry in the error dialog, because the
			// switch has no case for it.
			while (true)
			{
				BusyIndicator.BusyContent = Strings.BusySaveData;
				BusyIndicator.IsBusy = true;
				try
				{
					// With Cancel set, nothing is written, but the method still returns true.
					if (!Cancel)
					{
						lock (this.db)
						{
							// DetectChanges runs first so that the two fix-up steps and SaveData
							// work on the current tracked state. All of this happens under the
							// same lock that the loader's query uses.
							db.DetectChanges();
							this.db.FixRemovedEntryBaseCategoryLinks();
							db.FixHandlungsbedarfe();
							db.SaveData();
						}
					}
					BusyIndicator.IsBusy = false;

					return true;
				}
				catch (Exception Ex)
				{
					BusyIndicator.IsBusy = false;

					switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreAbortRetry, MsgIcons.Error, MsgResult.Abort, Ex))
					{
						case MsgResult.Ignore:
							return true;
						case MsgResult.Abort:
							return false;
					}
				}
			}
		}
		#endregion

		public override void Print(bool Preview, bool Design)
		{
			var AdditionalParameter = new Dictionary<string, object>();
			var DataStruct = new EntityDataProvider.NavigationProperties("Testergebnisse", "");
			// Only rows that pass the grid's current filter are printed, in the order
			// GetFilteredRows returns them.
			var xx = this.Grid.GetFilteredRows<TestergebnisViewModel>();
			List<Testergebnisse> Data = new List<Testergebnisse>();
			foreach (var item in xx)
			{
				var Entry = item.DbEntry;
				Data.Add(Entry);
			}

			base.Print(PrintDocument.Testergebnisse, Data, DataStruct, AdditionalParameter, Preview, Design);
		}

		private void ÜbernahmeWindow_CloseButtonClicked(object sender, EditDialogWindow e)
		{
			// A Leistung created for this import is deleted from the context if it is still
			// tracked, so cancelling leaves no orphan behind.
			if (ÜbernahmeViewModel.SelectedEntry?.IsNewLeistung ?? false)
			{
				if ((ÜbernahmeViewModel.SelectedEntry?.LinkedLeistung?.OriginalItem) != null && db.IsInContext(ÜbernahmeViewModel.SelectedEntry.LinkedLeistung.OriginalItem))
				{
					db.DeleteObject(ÜbernahmeViewModel.SelectedEntry.LinkedLeistung.OriginalItem);
				}
			}
			// An entry that OK added to the context before a failed save is removed again, so a
			// later page save does not write it.
			var dbEntry = ÜbernahmeViewModel?.SelectedEntry?.DbEntry;
			if (dbEntry != null && db.ObjectStateManager.TryGetObjectStateEntry(dbEntry, out var stateEntry) && stateEntry.State == Microsoft.EntityFrameworkCore.EntityState.Added)
			{
				db.DeleteObject(dbEntry);
			}
			if (ÜbernahmeViewModel?.SelectedEntry != null)
			{
				// The link is cleared and the entry refreshed even when nothing was deleted, so
				// the dialog does not keep the Leistung on its next use.
				ÜbernahmeViewModel.SelectedEntry.LinkedLeistung = null;
				ÜbernahmeViewModel.SelectedEntry.Refresh();
			}
		}
	}
}
