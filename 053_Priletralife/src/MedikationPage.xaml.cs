/*
 * Lists, edits and prints the medication entries of the person identified by TnData.ID. Loading
 * fills three collections through LoadDataAsyncPartial. There the PercentageLoaded argument works
 * as a kind code rather than a percentage. Adding builds a new MedDatMedikation, hangs it on that
 * person's MedDat, and opens EditWindow in AddNew mode. Closing the window detaches a new entry or
 * rejects the changes to an edited one. SaveData stamps the changed entry, runs the data context's
 * fix-ups and saves inside a retry loop. Categories and Responsibilities are shared by every entry
 * view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using seltania.controlsWPF;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life
{
	/// <summary>
	/// Interaktionslogik für MedikationPage.xaml
	/// </summary>
	public partial class MedikationPage : BasePage
	{
		private readonly MedikationPageViewModel ViewModel;

		/// <summary>
		/// These same instances are passed to every MedikationViewModel. They are cleared and
		/// refilled on reload rather than replaced, and OfType over them is a deferred LINQ query,
		/// so existing view models see the new contents.
		/// </summary>
		private readonly ObservableCollection<object> Categories = new ObservableCollection<object>();
		private readonly ObservableCollection<object> Responsibilities = new ObservableCollection<object>();

		// Routed Commands
		public static RoutedCommand AddEntryCommand = new RoutedCommand(
			"Medikation_ADD|Medikation hinzufügen|Gestattet das Hinzufügen einer Medikation", typeof(MedikationPage));
		public static RoutedCommand EditEntryCommand = new RoutedCommand(
			"Medikation_EDIT|Medikation bearbeiten|Gestattet das Bearbeiten einer Medikation", typeof(MedikationPage));
		public static RoutedCommand DeleteEntryCommand = new RoutedCommand(
			"Medikation_DEL|Medikation löschen|Gestattet das Löschen einer Medikation", typeof(MedikationPage));

		public MedikationPage()
		{
			this.InitializeComponent();

			// Wird auf Page ausgeführt
			this.EditWindow.OkButtonClicked += this.EditWindow_OkButtonClicked;
			// The cancel handling needs the page's db and ViewModel, so it is wired on the page
			// itself.
			this.EditWindow.CloseButtonClicked += this.EditWindow_CloseButtonClicked;

			this.ViewModel = (MedikationPageViewModel)this.FindResource("ViewModel");
		}

		public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			return PageRightZuständigkeitart.MedBereich;
		}
		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return PageRightZuständigkeitart.MedBereich;
		}


		#region EditWindow

		/// <summary>
		/// Adding is blocked while an entry is open for editing, so only one new entry is pending
		/// in the window at a time.
		/// </summary>
		private void AddEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this.EditWindow != null && !this.EditWindow.InEditMode;
		}

		private void AddEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			MedDatMedikation NewEntry = new MedDatMedikation();

			// First the stored MedDat of the person is looked up. Failing that, the code searches
			// entities in Added state that are not yet saved. Repeated adds before a save
			// therefore reuse one pending MedDat instead of creating a second one.
			MedDat MedEntry = this.db.MedDat.OfType<MedDat>().Where(MedDat => MedDat.PersonId == Priletra.life.TnData.ID).SingleOrDefaultSafe();
			if (MedEntry == null)
				MedEntry = this.db.MedDat.Context.ObjectStateManager.GetObjectStateEntries(EntityState.Added).Select(s => s.Entity).OfType<MedDat>().FirstOrDefault(m => m.PersonId == Priletra.life.TnData.ID);
			if (MedEntry == null)
			{
				MedEntry = new MedDat()
				{
					PersonId = Priletra.life.TnData.ID
				};
				// Only when neither lookup finds a record is a new MedDat added for this person.
				this.db.MedDat.AddObject(MedEntry);
			}
			NewEntry.MedDat = MedEntry;

			// The entry is added to the context now, which is why cancelling an AddNew later has
			// to detach it.
			this.db.EntryBase.AddObject(NewEntry);

			// Daten einbinden
			this.ViewModel.SelectedItem = new MedikationViewModel(NewEntry, this.Categories.OfType<EntryCategories>(), this.Responsibilities);

			// The mode passed here is read back in EditWindow_CloseButtonClicked to decide between
			// detaching and rejecting.
			this.EditWindow.Show(EditDialogWindow.EditModes.AddNew);
		}

		private void EditEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this.ViewModel != null && this.ViewModel.SelectedItem != null;
		}

		private void EditEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			this.EditWindow.Show(EditDialogWindow.EditModes.Edit);
		}

		private void DeleteEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this.ViewModel != null && this.ViewModel.SelectedItem != null;
		}

		/// <summary>
		/// Nothing happens unless the window has a DataContext. In AddNew mode the unsaved entity
		/// is detached and the selection cleared. In edit mode the entity's changes are rejected
		/// and the view model is refreshed to show the stored values again.
		/// </summary>
		private void EditWindow_CloseButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
		{
			if (this.EditWindow.DataContext != null)
			{
				this.EditWindow.Close();
				if (this.EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.AddNew)
				{
					this.db.Detach(this.ViewModel.SelectedItem.DbEntry);
					this.ViewModel.SelectedItem = null;
				}
				else
				{
					this.db.RejectChanges(this.ViewModel.SelectedItem.DbEntry);
					this.ViewModel.SelectedItem.Refresh();
				}
			}
		}

		#endregion


		#region LoadData

		/// <summary>
		/// The old rows and lookups are cleared so that the partial results of this load are not
		/// added on top of them.
		/// </summary>
		protected override bool LoadDataAsyncBegin(object Argument)
		{
			this.ViewModel.SetBusy("Medikationen werden abgerufen...");
			this.ViewModel.MedikationEntries.Clear();
			this.Responsibilities.Clear();
			this.Categories.Clear();

			return true;
		}

		/// <summary>
		/// The second argument is a kind code. 0 is a medication entry wrapped in a view model, 1 a
		/// category and 2 a responsibility. Other values are ignored.
		/// </summary>
		protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
			if (PercentageLoaded == 0)
				this.ViewModel.MedikationEntries.Add(new MedikationViewModel((MedDatMedikation)PartialLoadedData, this.Categories.OfType<EntryCategories>(), this.Responsibilities));
			else if (PercentageLoaded == 1)
				this.Categories.Add(PartialLoadedData);
			else if (PercentageLoaded == 2)
				this.Responsibilities.Add(PartialLoadedData);
		}

		/// <summary>
		/// After an error the user chooses. Retry returns false and leaves the busy state set.
		/// Cancel clears busy and returns true. Without an error, busy is cleared unless the load
		/// was cancelled.
		/// </summary>
		protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			if (Exception != null)
				switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception))
				{
					case MsgResult.Cancel:
						this.ViewModel.ClearBusy();
						break;
					case MsgResult.Retry:
						return false;
				}
			else if (!Canceled)
				this.ViewModel.ClearBusy();

			return true;
		}

		/// <summary>
		/// Each pass sets busy again. With Cancel true the database work is skipped and true is
		/// returned.
		/// </summary>
		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			while (true)
			{
				this.ViewModel.SetBusy(Strings.BusySaveData);
				try
				{
					if (!Cancel)
						lock (this.db)
						{
							var medikation = (MedDatMedikation)this.EditWindow.DataContext;

							// The change user and date are stamped only when the entry in the
							// window is not Unchanged.
							if (medikation != null && this.db.GetState(medikation) != EntityState.Unchanged)
							{
								medikation.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
								medikation.TechDaten.GeaendertDatum = DateTime.Now;
							}

							// DetectChanges runs before the two fix-ups, so they work on the
							// current change state before SaveData writes it.
							this.db.DetectChanges();
							this.db.FixRemovedEntryBaseCategoryLinks();
							this.db.FixHandlungsbedarfe();
							this.db.SaveData();
						}

					this.ViewModel.ClearBusy();
					return true;
				}
				catch (Exception Exception)
				{
					this.ViewModel.ClearBusy();
					switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, Exception))
					{
						case MsgResult.Ignore:
							return true;	// Hier wurde die Datenbank nicht aktualisiert, aber die UI.
						case MsgResult.Retry:
							// Retry falls out of the switch and the while loop attempts the save
							// again.
							break;
						case MsgResult.Cancel:
							return false;
					}
				}
			}
		}

		#endregion
		public override string InEditModeText
		{
			get { return "Medikation wird noch bearbeitet"; }
		}

		#region Print

		// muss an eindeutige Klasse gebunden sein, um event outputXml überschreiben zu können!!! (nutzt nur für Xml-Ausgabe das Event)
		public class printmedikament
		{
			public long ID { get; set; }
			public string Medikament { get; set; }
			public bool Depotpraeparat { get; set; }
			public string Darreichungsform { get; set; }
			public DateTime? VerordnetAm { get; set; }
			public printArzt VerordnungArzt { get; set; }
			public string DosisF { get; set; }
			public string DosisM { get; set; }
			public string DosisA { get; set; }
			public string DosisN { get; set; }
			public string Bemerkungen { get; set; }
			public string Bedarfsmedikation { get; set; }
			public DateTime? AbsetzungAm { get; set; }
			public printArzt AbsetzungArzt { get; set; }
			public bool IstAbgesetzt { get; set; }
		}

		public class printArzt
		{
			public Priletra.life.data.ValueTypeClasses.NameType Name { get; set; }
			public Priletra.life.data.ValueTypeClasses.FirmennameType Firmenname { get; set; }
			public printAdresse Adresse { get; set; }
		}

		public class printAdresse
		{
			public Priletra.life.data.ValueTypeClasses.AdressenType Anschrift { get; set; }

			public Priletra.life.data.ValueTypeClasses.KommunikationType Kommunikation { get; set; }
		}

		/// <summary>
		/// Only the rows that pass the grid's current filter are printed. PrintDo's array is read
		/// by position: list, navigation properties, then a dictionary, and the casts depend on
		/// that order.
		/// </summary>
		public override void Print(bool Preview, bool Design)
		{
			object[] printdata = this.PrintDo(Grid.GetFilteredRows().OfType<MedikationViewModel>().Select(x => x.DbEntry).ToArray(), db, Priletra.life.TnData.ID);
			var PrintObjects = (List<printmedikament>)printdata[0];
			var PrintData = (Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties)printdata[1];
			var PrintTnHviseData = (Dictionary<string, object>)printdata[2];

			// Bei geöffnetem Bearbeitungsdialog soll nur der gerade bearbeitete Eintrag gedruckt werden!!!
			if (EditWindow.IsWindowOpen && EditWindow.DataContext != null)
			{
				// nur den gerade bearbeiteten Eintrag drucken.
				List<printmedikament> pmed = ((List<printmedikament>)PrintObjects).Where(a => a.ID == ((MedDatMedikation)EditWindow.DataContext).ID).ToList();
					
				// While the dialog is open, the list is narrowed to the ID of the entry in
				// EditWindow.DataContext.
				base.Print(Raldero.Types.Enums.PrintDocument.TnMedikationen, pmed, PrintData, PrintTnHviseData, Preview, Design, false, false, false, null);
			}
			else
				base.Print(Raldero.Types.Enums.PrintDocument.TnMedikationen, PrintObjects, PrintData, PrintTnHviseData, Preview, Design, false, false, false, null);

		}
		#endregion
	}
}
