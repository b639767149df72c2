/*
 * Runs the page that maintains the chart of accounts (Konten), the cost centres (Kostenstellen)
 * and the fiscal years (Wirtschaftsjahre) of the current client. Loading follows the base page's
 * pipeline. RefreshData packs the view-model state into an argument array, and LoadDataAsyncBegin
 * clears the lists. LoadDataAsync then pages records out of the shared context on a background
 * worker, LoadDataAsyncPartial feeds each chunk into the view model, and LoadDataAsyncComplete
 * closes the grid update. Command handlers put an entity into one of the embedded edit dialogs and
 * switch the tab first, because the OK and Cancel handlers use the selected tab to pick the
 * dialog. Every background access to the shared context goes through dbLock, and support users can
 * also import standard charts and function tables from a spreadsheet.
 */
using seltania.controlsWPF;
using Raldero.Components.GridControl;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.FileSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Windows.Input;
using Microsoft.WindowsAPICodePack.Dialogs;
using Priletra.life.Globals;
using Priletra.life.Identity;
using Key = System.Windows.Input.Key;
using Priletra.life.Resources;
using Priletra.life.Types;
using Priletra.life.Printing;
using Raldero.Infrastructure.Extensions;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using DevExpress.Spreadsheet;
using System.ComponentModel;

namespace Priletra.life
{
	/// <summary>
	/// Interaktionslogik für KontenPage.xaml
	/// </summary>
	public partial class KontenPage : BasePage
	{
		/// <summary>
		/// Each command text packs three pipe-separated fields: an identifier, a title and a
		/// description. The commands from EditJahrCommand on are created without a name.
		/// </summary>
		public static RoutedCommand AddKntCommand = new RoutedCommand("Konto_ADD|Konto hinzufügen|Gestattet das Hinzufügen eines Kontos zum Kontenplan.", typeof(KontenPage));
		public static RoutedCommand EditKntCommand = new RoutedCommand("Konto_EDIT|Konto beabreiten|Gestattet das bearbeiten von Konten im Kontenplan.", typeof(KontenPage));
		public static RoutedCommand DelKntCommand = new RoutedCommand("Konto_DEL|Konto löschen|Gestattet das Löschen von Konten aus dem Kontenplan.", typeof(KontenPage));
		public static RoutedCommand AdminCommand = new RoutedCommand("Kontenplan_ADMIN|Kontenrahmen verwalten|Gestattet die Anlage neuer Kontenrahmen und Kontenfunktionen.", typeof(KontenPage));
		public static RoutedCommand AddKSCommand = new RoutedCommand("Kostenstelle_ADD|Kostenstelle hinzufügen|Gestattet das Erstellen von Kostenstellen.", typeof(KontenPage));
		public static RoutedCommand EditKSCommand = new RoutedCommand("Kostenstelle_EDIT|Kostenstelle bearbeiten|Gestattet das Bearbeiten von Kostenstellen.", typeof(KontenPage));
		public static RoutedCommand DelKSCommand = new RoutedCommand("Kostenstelle_DEL|Kostenstelle löschen|Gestattet das Löschen von Kostenstellen.", typeof(KontenPage));
		public static RoutedCommand AddJahrCommand = new RoutedCommand("KWirtschaftsjahr_ADD|Wirtschaftsjahr erstellen|Gestattet das Erstellen von Wirtschaftsjahren und die Durchführung von Jahreswechseln.", typeof(KontenPage));
		public static RoutedCommand EditJahrCommand = new RoutedCommand();
		public static RoutedCommand DelJahrCommand = new RoutedCommand();
		public static RoutedCommand OkCommand = new RoutedCommand();
		public static RoutedCommand CancelCommand = new RoutedCommand();

		/// <summary>
		/// Taken from the XAML resources in the constructor. Every handler below reads the current
		/// fiscal year and the filter state from it.
		/// </summary>
		readonly KontoPageType ViewModel;

		public KontenPage()
		{
			InitializeComponent();

			PreviewKeyDown += KontenPage_PreviewKeyDown;
			MainTab.SelectionChanged += MainTab_SelectionChanged;

			WjEditWindow.CloseButtonClicked += WjEditWindow_CloseButtonClicked;
			WjEditWindow.OkButtonClicked += WjEditWindow_OkButtonClicked;

			// FindResource throws if the resource is missing, so the page cannot be built without
			// it. The PropertyChanged subscription below is what makes filter changes reload the
			// data.
			ViewModel = (KontoPageType)FindResource("ViewModel");
			ViewModel.HasToRefresh += this.SiteDataNeedsToRefresh;
			ViewModel.PropertyChanged += ViewModelPropertyChanged;
		}

		/// <summary>
		/// Both overloads return Staff whatever arguments they receive.
		/// </summary>
		public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			return Raldero.Types.Enums.PageRightZuständigkeitart.Staff;
		}

		public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return Raldero.Types.Enums.PageRightZuständigkeitart.Staff;
		}


		/// <summary>
		/// Called when any property of the view model changes.
		/// </summary>
		/// <param name="sender">Sender instance.</param>
		/// <param name="e">Event arguments.</param>
		void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only these three properties force a reload. A change of Ansicht, which happens on
			// every tab switch, does not reload anything.
			if (e.PropertyName == "CurrentWirtschaftsjahr" || e.PropertyName == "KontoArtFilter" || e.PropertyName == "IsBebucht")
			{
				RefreshData(null, true);
			}
		}

		/// <summary>
		/// Detaches the HasToRefresh handler before the base class clears the page, so the view
		/// model no longer calls back into it.
		/// </summary>
		protected override void Clear()
		{
			if (ViewModel != null)
			{
				ViewModel.HasToRefresh -= this.SiteDataNeedsToRefresh;
			};
			base.Clear();
		}

		#region Konten
		private void AddKntCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The new account starts as an Aufwand account of the current year. It is not added to
			// the context here; OkCommandExecuted adds it after validation. CanExecute guarantees
			// that CurrentWirtschaftsjahr is not null at this point.
			var Konto = new Konten()
			{
				Kontoart = (int)Raldero.Types.Enums.Kontoarten.Aufwand,
				WirtschaftsjahrID = ViewModel.CurrentWirtschaftsjahr.ID
			};

			// The tab must be switched before the dialog opens, because OkCommandExecuted and
			// CancelCommandExecuted decide between the account and cost-centre dialogs by the
			// selected tab.
			MainTab.SelectedItem = this.KontoItem;
			KontoEditWindow.DataContext = new KontoEdit(Konto, ViewModel.CurrentWirtschaftsjahr.KontenrahmenID, ViewModel.CurrentWirtschaftsjahr.LängeSachkonten);
			KontoEditWindow.Show(EditDialogWindow.EditModes.NewEntry);
		}

		private void AddKntCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel.CurrentWirtschaftsjahr != null;
		}

		private void EditKntCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			MainTab.SelectedItem = this.KontoItem;
			// The dialog edits the grid's tracked entity in place. CancelCommandExecuted later
			// rolls back changes through the context rather than through a copy.
			KontoEditWindow.DataContext = new KontoEdit((Konten)KntGrid.SelectedItem, ViewModel.CurrentWirtschaftsjahr.KontenrahmenID, ViewModel.CurrentWirtschaftsjahr.LängeSachkonten);
			KontoEditWindow.Show(EditDialogWindow.EditModes.EditEntry);
		}

		private void EditKntCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = KntGrid?.SelectedItem != null;
		}

		private void DelKntCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Title, heading and text switch between singular and plural by the selection count.
			// For a single account the text includes its Beschriftung. The default answer is No.
			if (Raldero.Components.Dialogs.Msg.Show(KntGrid.SelectedItems.Count == 1 ? "Konto löschen" : "Konten löschen",
											   KntGrid.SelectedItems.Count == 1 ? "Soll das gewählte Konto gelöscht werden?" : "Sollen die gewählten Konten gelöscht werden?",
											   String.Concat("Möchten Sie ", KntGrid.SelectedItems.Count == 1 ? "das ausgewählte Konto " + ((Konten)KntGrid.SelectedItem).Beschriftung : "die ausgewählten " + KntGrid.SelectedItems.Count.ToString() + " Konten", " wirklich löschen?"),
											   Raldero.Components.Dialogs.MsgButtons.YesNo,
											   Raldero.Components.Dialogs.MsgIcons.Question,
											   Raldero.Components.Dialogs.MsgResult.No) == Raldero.Components.Dialogs.MsgResult.Yes)
			{
				List<Konten> Entries = new List<Konten>();
				// A soft delete: the account stays in the database with the deletion flag, date
				// and user acronym set, and the loaders filter such rows out through
				// TechDaten.Geloescht == false.
				foreach (Konten Konto in KntGrid.SelectedItems)
				{
					TechDatenType TechDaten = Konto.TechDaten;
					TechDaten.Geloescht = true;
					TechDaten.GeloeschtDatum = DateTime.Now;
					TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
					Entries.Add(Konto);
				}

				// The rows leave the view-model list only after SavePage succeeds. If the save
				// fails, the accounts stay visible with their deletion flags still set in memory.
				if (SavePage())
				{
					foreach (var Entry in Entries)
					{
						ViewModel.Konten.Remove(Entry);
					}
				}
			}
		}

		private void DelKntCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = KntGrid != null && KntGrid.SelectedItems.Count > 0;
		}

		private void AdminCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The parameter is the string passed to AddMenuItem in ActivateActionMenu. Any other
			// value does nothing, and a null parameter would throw on ToString.
			switch (e.Parameter.ToString())
			{
				case "AddKontenplan":
					AddKontenplan();
					break;
				case "AddKontoFunktionen":
					AddKontoFunktionen();
					break;
			}
		}

		private void AdminCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Both admin actions, import and function supplement, are enabled only for users whose
			// support flag is set.
			e.CanExecute = IdentityManager.User.IsSeltaniaSupport;
		}

		/// <summary>
		/// Import order: pick the sheet, ask for the name, derive and confirm the abbreviation,
		/// read all rows, then save in a new context. Cancelling either input dialog ends the
		/// import before anything is written. The method is async void, so callers cannot await it.
		/// </summary>
		private async void AddKontenplan()
		{
			/// <summary>
			/// Excel-Datei mit SKR03 oder SKR04 auswählen
			/// </summary>
			var ExcelFile = SelectExcelFile();
			if (ExcelFile == null)
				return;

			Standardkontenrahmen NewPlan = new Standardkontenrahmen() { Bezeichnung = "DATEV Standardkontenrahmen " };

			// OfferOptions writes the edited name back even on cancel, but the early return
			// discards the plan object.
			if (!OfferOptions(ref NewPlan))
				return;

			// The abbreviation default takes the last character of the entered name. For example,
			// "DATEV Standardkontenrahmen 4" gives "SKR4". An empty name gives just "SKR".
			NewPlan.Kuerzel = string.IsNullOrEmpty(NewPlan.Bezeichnung) ? "SKR" : "SKR" + NewPlan.Bezeichnung[^1];

			if (!AllocateNewPlan(ref NewPlan))
				return;

			ViewModel.SetBusy("Konten werden importiert...");
			var konten = NewPlan.Konten;
			// Row 0 is skipped as a header row, and LastUsedIndex is inclusive. Columns 0 to 8 and
			// 15 are read. Numbers are rounded to whole ints, so 4400.0 becomes 4400. Columns 7
			// and 8 become null when the cell holds no number.
			for (int index = 1; index <= ExcelFile.Rows.LastUsedIndex; index++)
			{
				konten.Add(new StandardkontenrahmenKonten()
				{
					KontoVon = (int)Math.Round(ExcelFile.GetCellValue(0, index).NumericValue),
					KontoBis = (int)Math.Round(ExcelFile.GetCellValue(1, index).NumericValue),
					SKIBeschriftung = ExcelFile.GetCellValue(2, index).TextValue,
					Beschriftung = ExcelFile.GetCellValue(3, index).TextValue,
					SKIFunktion = ExcelFile.GetCellValue(4, index).TextValue,
					Zusatzfunktion = ExcelFile.GetCellValue(5, index).TextValue,
					HFTyp = (int)Math.Round(ExcelFile.GetCellValue(6, index).NumericValue),
					Funktion = ExcelFile.GetCellValue(7, index).IsNumeric ? (int?)Math.Round(ExcelFile.GetCellValue(7, index).NumericValue) : null,
					FE = ExcelFile.GetCellValue(8, index).IsNumeric ? (int?)Math.Round(ExcelFile.GetCellValue(8, index).NumericValue) : null,
					Kontenzweck = ExcelFile.GetCellValue(15, index).TextValue
				});
			}

			ViewModel.SetBusy("Konten werden gespeichert...");
			// Uses a fresh context rather than the page's shared one, so the import does not need
			// dbLock. The plan and its accounts are inserted together through the Konten
			// collection.
			await using QlDataContext db = ConnectionManager.NewDataContext(nameof(AddKontenplan), null);
			db.Standardkontenrahmen.Add(NewPlan);
			await db.SaveChangesAsync();

			ViewModel.ClearBusy();
		}

		/// <summary>
		/// The name is copied into a local because a property cannot be passed by ref. The edited
		/// value is written back before the dialog result is returned.
		/// </summary>
		private static bool OfferOptions(ref Standardkontenrahmen NewPlan)
		{
			string Bezeichnung = NewPlan.Bezeichnung;
			bool Result = seltania.controlsWPF.Input.Show("Namen eingeben", "Geben Sie eine Bezeichnung für den neuen Kontenrahmen ein:", ref Bezeichnung, seltania.controlsWPF.Input.InputTypes.Text, 0);
			NewPlan.Bezeichnung = Bezeichnung;
			return Result;
		}

		/// <summary>
		/// Same pattern as OfferOptions: the abbreviation shown as the default is the one derived
		/// in AddKontenplan, and whatever the user leaves in the box is stored.
		/// </summary>
		private static bool AllocateNewPlan(ref Standardkontenrahmen NewPlan)
		{
			string Kuerzel = NewPlan.Kuerzel;
			bool Result = seltania.controlsWPF.Input.Show("Kürzel eingeben", "Geben Sie das Kürzel für den neuen Kontenrahmen ein:", ref Kuerzel, seltania.controlsWPF.Input.InputTypes.Text, 0);
			NewPlan.Kuerzel = Kuerzel;
			return Result;
		}

		/// <summary>
		/// Reads the function table from the first sheet and attaches every row to the chart of the
		/// current fiscal year, so it needs CurrentWirtschaftsjahr to be set. An empty column 5
		/// gives 0, while empty columns 3 and 4 give null.
		/// </summary>
		private async void AddKontoFunktionen()
		{
			/// <summary>
			/// Excel-Datei mit DATEV-Funktionen auswählen
			/// </summary>
			var ExcelFile = SelectExcelFile();
			if (ExcelFile == null)
				return;

			// Read once before the loop, so every imported function gets the same KontenrahmenID.
			int KorahID = ViewModel.CurrentWirtschaftsjahr.KontenrahmenID;

			List<StandardkontenrahmenFunktionen> Funktionen = new List<StandardkontenrahmenFunktionen>();

			ViewModel.SetBusy("Funktionen werden importiert...");
			for (int index = 1; index <= ExcelFile.Rows.LastUsedIndex; index++)
			{
				Funktionen.Add(new StandardkontenrahmenFunktionen()
				{
					KontenrahmenID = KorahID,
					KontoVon = (int)Math.Round(ExcelFile.GetCellValue(0, index).NumericValue),
					KontoBis = (int)Math.Round(ExcelFile.GetCellValue(1, index).NumericValue),
					ZF = (int)Math.Round(ExcelFile.GetCellValue(2, index).NumericValue),
					HF = ExcelFile.GetCellValue(3, index).IsNumeric ? (int?)Math.Round(ExcelFile.GetCellValue(3, index).NumericValue) : null,
					Funktion = ExcelFile.GetCellValue(4, index).IsNumeric ? (int?)Math.Round(ExcelFile.GetCellValue(4, index).NumericValue) : null,
					Funktionsergaenzung = ExcelFile.GetCellValue(5, index).IsNumeric ? (int)Math.Round(ExcelFile.GetCellValue(5, index).NumericValue) : 0,
					SKIFunktion = ExcelFile.GetCellValue(6, index).TextValue,
					Funktionsbezeichnung = ExcelFile.GetCellValue(7, index).TextValue
				});
			}

			ViewModel.SetBusy("Funktionen werden gespeichert...");
			await using QlDataContext db = ConnectionManager.NewDataContext(nameof(AddKontoFunktionen), null);
			foreach (var f in Funktionen)
			{
				db.StandardkontenrahmenFunktionen.Add(f);
			}
			await db.SaveChangesAsync();

			ViewModel.ClearBusy();
		}

		/// <summary>
		/// Returns the first worksheet of the chosen workbook, or null when the dialog is
		/// cancelled. Callers treat null as an abort.
		/// </summary>
		private Worksheet SelectExcelFile()
		{
			var ofd = new CommonOpenFileDialog();

			ofd.Title = $"Excel-Datei auswählen";
			ofd.Multiselect = false;
			ofd.EnsureFileExists = true;
			ofd.EnsurePathExists = true;

			using (ofd)
			{
				ofd.Filters.Add(new CommonFileDialogFilter("Excel-Arbeitsmappen", "*.xls;*.xlsx"));
				ofd.Filters.Add(new CommonFileDialogFilter("Alle Dateien", "*.*"));

				try
				{
					// Any exception while resolving the start folder is swallowed, so the dialog
					// still opens, just without that initial directory.
					ofd.InitialDirectory = FileSystemManager.GetDirectoryIfExists(App.Settings.DatevImportDirectory, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
				}
				catch (Exception) { }

				if (ofd.ShowDialog() == CommonFileDialogResult.Ok)
				{
					Workbook workbook = new Workbook();

					workbook.LoadDocument(ofd.FileName);

					return workbook.Worksheets.First();
				}

				return null;
			}
		}
		#endregion
		#region Kostenstellen
		private void AddKSCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The text fields start as empty strings rather than null. WirtschaftsjahrID ties the
			// cost centre to the current year, which CanExecute ensures exists.
			var Kost = new Kostenstellen()
			{
				Bezeichnung = string.Empty,
				KostNr = string.Empty,
				Kurzbezeichnung = string.Empty,
				WirtschaftsjahrID = ViewModel.CurrentWirtschaftsjahr.ID
			};

			MainTab.SelectedItem = this.KostenstellenItem;
			KostenstellenEditWindow.DataContext = Kost;
			KostenstellenEditWindow.Show(EditDialogWindow.EditModes.NewEntry);
		}

		private void AddKSCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel.CurrentWirtschaftsjahr != null;
		}

		private void EditKSCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			MainTab.SelectedItem = this.KostenstellenItem;
			// As with accounts, the dialog edits the tracked entity from the grid directly.
			KostenstellenEditWindow.DataContext = (Kostenstellen)KSGrid.SelectedItem;
			KostenstellenEditWindow.Show(EditDialogWindow.EditModes.EditEntry);
		}

		private void EditKSCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = KSGrid?.SelectedItem != null;
		}

		private void DelKSCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (Raldero.Components.Dialogs.Msg.Show(KSGrid.SelectedItems.Count == 1 ? "Kostenstelle löschen" : "Kostenstellen löschen",
											   KSGrid.SelectedItems.Count == 1 ? "Soll die gewählte Kostenstelle gelöscht werden?" : "Sollen die gewählten Kostenstellen gelöscht werden?",
											   String.Concat("Möchten Sie ", KSGrid.SelectedItems.Count == 1 ? "die ausgewählte Kostenstelle " + ((Kostenstellen)KSGrid.SelectedItem).Bezeichnung : "die ausgewählten " + KSGrid.SelectedItems.Count.ToString() + " Kostenstellen", " wirklich löschen?"),
											   Raldero.Components.Dialogs.MsgButtons.YesNo,
											   Raldero.Components.Dialogs.MsgIcons.Question,
											   Raldero.Components.Dialogs.MsgResult.No) == Raldero.Components.Dialogs.MsgResult.Yes)
			{
				// Soft delete by flags, like the account delete. Here the entries are not removed
				// from ViewModel.Kostenstellen after saving.
				foreach (Kostenstellen Kost in KSGrid.SelectedItems)
				{
					TechDatenType TechDaten = Kost.TechDaten;
					TechDaten.Geloescht = true;
					TechDaten.GeloeschtDatum = DateTime.Now;
					TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
				}
				SavePage();
			}
		}

		private void DelKSCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = KSGrid != null && KSGrid.SelectedItems.Count > 0;
		}
		#endregion
		#region Wirtschaftsjahr
		private void AddJahrCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			bool ExistsWj;
			// The lock is needed because the background loader uses the same context. Only
			// non-deleted years of the current client count.
			lock (dbLock)
			{
				// Prüfen, ob bereits Wirtschaftsjahre vorhanden sind
				ExistsWj = db.Wirtschaftsjahre.Where(b => b.MandantID == IdentityManager.ClientId && b.TechDaten.Geloescht == false).Any();
			}

			// The wizard is told whether a year already exists. Only a confirmed dialog adds the
			// created year to the view model.
			var window = new JahreswechselWizardWindow(ExistsWj);
			if (window.ShowDialog(false).GetValueOrDefault())
			{
				ViewModel.AddWjahr(window.CreatedBestand);
			}
		}

		private void AddJahrCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Always enabled, so the first fiscal year can be created on an empty client.
			e.CanExecute = true;
		}

		private void EditJahrCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// The year is fetched again from the page context, so the dialog edits an entity
			// tracked by db. Single throws if there is not exactly one row with that ID.
			WjEditWindow.DataContext = db.Wirtschaftsjahre.Where(w => w.ID == ViewModel.CurrentWirtschaftsjahr.ID).Single();
			WjEditWindow.Show(EditDialogWindow.EditModes.EditEntry);
		}

		private void EditJahrCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel.CurrentWirtschaftsjahr != null;
		}

		private void DelJahrCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// A hard delete: the year's accounts, its BWA entries, then each BWA, its cost centres
			// and finally the year are marked for removal in the context. Entries go before their
			// BWA. No save happens here, so the removals stay pending until a later SavePage.
			Wirtschaftsjahre Wijahr = ViewModel.CurrentWirtschaftsjahr;
			if (Raldero.Components.Dialogs.Msg.Show("Wirtschaftsjahr löschen",
											   "Wollen Sie das Wirtschaftsjahr " + Wijahr.Bezeichnung + " wirklich löschen?",
											   "Durch das Bestätigen dieser Meldung wird das Wirtschaftsjahr " + Wijahr.Bezeichnung + " gelöscht.",
											   Raldero.Components.Dialogs.MsgButtons.YesNo,
											   Raldero.Components.Dialogs.MsgIcons.Warning,
											   Raldero.Components.Dialogs.MsgResult.No) == Raldero.Components.Dialogs.MsgResult.Yes)
			{
				foreach (Konten Kto in Wijahr.Konten)
				{
					db.Konten.Remove(Kto);
				}
				foreach (KontenBWA Bwa in Wijahr.BWA)
				{
					foreach (KontenBWAEintraege Eintrag in Bwa.Eintraege)
					{
						db.KontenBWAEintraege.Remove(Eintrag);
					}
					db.KontenBWA.Remove(Bwa);
				}
				foreach (Kostenstellen KostSt in Wijahr.Kostenstellen)
				{
					db.Kostenstellen.Remove(KostSt);
				}
				db.Wirtschaftsjahre.Remove(Wijahr);

				ViewModel.RemoveWjahr();
			}
		}

		private void DelJahrCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = ViewModel.CurrentWirtschaftsjahr != null;
		}
		#endregion
		#region zur Basisklasse
		protected override void ActivateActionMenu()
		{
			// Save-and-close and Cancel come first, followed by one group each for years, accounts
			// and cost centres.
			AddMenuItem(CloseAndSaveActionMenu, "Speichern & schließen", Icons.Speichern, false, IconColors.Color1, IconColors.Neutral);
			AddMenuItem(CancelActionMenu, "Abbrechen", Icons.Abbrechen, false, IconColors.Color2, IconColors.Neutral);

			AddMenuItem(AddJahrCommand, "Wirtschaftsjahr hinzufügen", Icons.Hinzufügen2, true, IconColors.Neutral, IconColors.Neutral);
			AddMenuItem(EditJahrCommand, "Wirtschaftsjahr bearbeiten", Icons.Bearbeiten, false, IconColors.Neutral, IconColors.Neutral);
			AddMenuItem(DelJahrCommand, "Wirtschaftsjahr löschen", Icons._delete, false, IconColors.Neutral, IconColors.Neutral);

			AddMenuItem(AddKntCommand, "Konto hinzufügen", Icons.Hinzufügen2, true, IconColors.Neutral, IconColors.Neutral);
			AddMenuItem(EditKntCommand, "Konto bearbeiten", Icons.Bearbeiten, false, IconColors.Neutral, IconColors.Neutral);
			AddMenuItem(DelKntCommand, "Konto löschen", Icons._delete, false, IconColors.Neutral, IconColors.Neutral);

			AddMenuItem(AddKSCommand, "Kostenstelle hinzufügen", Icons.Hinzufügen2, true, IconColors.Neutral, IconColors.Neutral);
			AddMenuItem(EditKSCommand, "Kostenstelle bearbeiten", Icons.Bearbeiten, false, IconColors.Neutral, IconColors.Neutral);
			AddMenuItem(DelKSCommand, "Kostenstelle löschen", Icons._delete, false, IconColors.Neutral, IconColors.Neutral);
		
			// The condition covers only the import entry. The function-table entry is added for
			// every user, and AdminCommandCanExecute decides whether either entry can run.
			if (IdentityManager.User.IsSeltaniaSupport)
				AddMenuItem(AdminCommand, "AddKontenplan", "Neuen Kontenplan importieren", Icons.Excel, true, IconColors.Neutral, IconColors.Neutral);
			AddMenuItem(AdminCommand, "AddKontoFunktionen", "Kontenplan mit Funktionsplan ergänzen", Icons.Settings2, false, IconColors.Neutral, IconColors.Neutral);
		}

		/// <summary>
		/// Empties both lists before a new load so that the partial chunks are not appended to old
		/// data. Returning true lets the base class go on to LoadDataAsync.
		/// </summary>
		protected override bool LoadDataAsyncBegin(object Argument)
		{
			ViewModel.SetBusy("Konten und Kontorahmen werden abgerufen...");
			ViewModel.Konten.Clear();
			ViewModel.Kostenstellen.Clear();
			// BeginDataUpdate is paired with EndDataUpdate in LoadDataAsyncComplete, which
			// runs it on every outcome of the load.
			KntGrid.BeginDataUpdate();
			return true;
		}

		/// <summary>
		/// Runs on the background worker. Argument is the array built in RefreshData: year,
		/// booked-only flag, view and account kind, in that order. Each query runs under dbLock,
		/// and results reach the UI only through ReportProgress.
		/// </summary>
		protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
		{
			RenewContext(worker);

			int Step = 50;
			int Count = 0;
			int Total = 0;
			Wirtschaftsjahre Wjahr = (Wirtschaftsjahre?)((object[])Argument)[0];
			bool Bebucht = (bool)((object[])Argument)[1];
			KontoPageAnsicht Ansicht = (KontoPageAnsicht)((object[])Argument)[2];
			Raldero.Types.Enums.Kontoarten AnsichtMode = (Raldero.Types.Enums.Kontoarten)((object[])Argument)[3];
			int KontoArtInt = (int)AnsichtMode;
			List<int> Kontenrahmen = [];

			// zuletzt aktuellsten Wirtschaftsjahrgang bestimmen
			if (Wjahr == null)
			{
				var wirtschaftsjahre = new List<Wirtschaftsjahre>();
				do
				{
					// The page size doubles before each query while it is below 1000: 100, 200,
					// 400, 800, 1600, then 1600 each time after. Paging stops on the first page
					// shorter than the current size, so an exact multiple costs one extra empty
					// query.
					if (Step < 1000)
						Step *= 2;

					IEnumerable<Wirtschaftsjahre> wijahre;
					lock (dbLock)
					{
						// Kontenrahmen is included eagerly, so the reported year entities already
						// carry their chart.
						wijahre = db.Wirtschaftsjahre.Include("Kontenrahmen").Where(wj => wj.MandantID == IdentityManager.ClientId && wj.TechDaten.Geloescht == false).OrderByDescending(wj => wj.Zeitraum.Bis).Skip(Total).Take(Step).ToArray();
					}
					foreach (var WiJahr in wijahre)
					{
						// Cancellation is checked for each year. Returning null ends the load, and
						// LoadDataAsyncComplete sees it as cancelled.
						if (worker.CancellationPending)
							return null;

						wirtschaftsjahre.Add(WiJahr);
						Kontenrahmen.Add(WiJahr.KontenrahmenID);

						worker.ReportProgress(0, WiJahr);
					}

					Count = wijahre.Count();
					Total += Count;
				}
				while (Count == Step);

				if (wirtschaftsjahre.Any())
				{
					// unter allen WJah nach einem passenden Datensatz suchen
					Wirtschaftsjahre Jahr1 = wirtschaftsjahre.Where(Jahr => (Jahr.Zeitraum.Von <= DateTime.Now) && (Jahr.Zeitraum.Bis >= DateTime.Now))?.FirstOrDefault();

					// andernfalls aktuellstes WJahr suchen, muss vorhanden sein, nach aktuellstem Eintrag beginnen
					Wjahr = Jahr1 ?? wirtschaftsjahre.First();
				}
			}

			// Konten abrufen und dann an Icollection ergänzen
			if (Wjahr != null)
			{
				Step = 50;
				Count = 0;
				Total = 0;
				do
				{
					if (Step < 1000)
						Step *= 2;

					Konten[] konten;
					lock (dbLock)
					{
						// With Bebucht set, an account qualifies only if a non-deleted booking of
						// this year uses its number as Konto or Gegenkonto. Both queries filter by
						// year, account kind and deletion flag, and the order by account number
						// keeps Skip/Take paging stable.
						konten = Bebucht
							? db.Konten.Where(k => db.Buchungen.Any(b => b.WirtschaftsjahrID == Wjahr.ID && ((b.Konto == k.Konto) || (b.Gegenkonto == k.Konto)) && (b.TechDaten.Geloescht == false)) && (k.WirtschaftsjahrID == Wjahr.ID) && (k.Kontoart == KontoArtInt) && (k.TechDaten.Geloescht == false)).OrderBy(k => k.Konto).Skip(Total).Take(Step).ToArray()
							: db.Konten.Where(k => k.WirtschaftsjahrID == Wjahr.ID && k.Kontoart == KontoArtInt && k.TechDaten.Geloescht == false).OrderBy(k => k.Konto).Skip(Total).Take(Step).ToArray();
					}

					// Each page goes to the UI as one array, including an empty last page.
					worker.ReportProgress(0, konten);
					Count = konten.Count();
					Total += Count;
				}
				while (Count == Step);

				Step = 50;
				Count = 0;
				Total = 0;
				do
				{
					if (Step < 1000)
						Step *= 2;

					Kostenstellen[] Kost;
					lock (dbLock)
					{
						// Cost centres are filtered only by year and deletion flag. The
						// booked-only flag and account kind do not apply, and paging is by KostNr.
						Kost = db.Kostenstellen.Where(k => k.WirtschaftsjahrID == Wjahr.ID && k.TechDaten.Geloescht == false).OrderBy(k => k.KostNr).Skip(Total).Take(Step).ToArray();
					}
					worker.ReportProgress(0, Kost);
					Count = Kost.Count();
					Total += Count;
				}
				while (Count == Step);
			}

			return null;
		}

		/// <summary>
		/// Called on the UI thread for each ReportProgress. The chunk is sorted by its runtime
		/// type, and the arrays sent by LoadDataAsync match the IEnumerable&lt;T&gt; patterns.
		/// </summary>
		protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
			// Jahr
			if (PartialLoadedData is Wirtschaftsjahre Jahr)
			{
				ViewModel.AddWjahr(Jahr, false);
			}

			// Konten
			if (PartialLoadedData is IEnumerable<Konten> konten)
			{
				ViewModel.AddKontoRange(konten);

			}

			// Kostenstellen
			if (PartialLoadedData is IEnumerable<Kostenstellen> Kost)
			{
				ViewModel.AddKostenstfenveRixnge(Kost);
			}
		}

		/// <summary>
		/// EndDataUpdate runs on every path, which closes the BeginDataUpdate from
		/// LoadDataAsyncBegin. In the error dialog, Retry and Ignore are handled alike here, both
		/// clearing the busy state, while Abort returns false to the base class.
		/// </summary>
		protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			if (Exception != null)
			{
				KntGrid.EndDataUpdate();
				switch (Raldero.Components.Dialogs.Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Retry, Exception))
				{
					case Raldero.Components.Dialogs.MsgResult.Retry:
					case Raldero.Components.Dialogs.MsgResult.Ignore:
						ViewModel.ClearBusy();
						break;
					case Raldero.Components.Dialogs.MsgResult.Abort:
						return false;
					default:
						break;
				}
			}
			else if (!Canceled)
			{
				ViewModel.LoadCompleted();
				KntGrid.EndDataUpdate();
				ViewModel.ClearBusy();
			}
			else
			{
				KntGrid.EndDataUpdate();
			}
			return true;
		}

		/// <summary>
		/// With Cancel set, nothing is written, yet the busy state is cleared and true is returned.
		/// Access to the context is locked because the loader may use it.
		/// </summary>
		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			// On Retry the save runs again; on Cancel this returns false. Ignore reports success
			// although the changes were not written.
			while (true)
			{
				try
				{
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
				catch (Exception ex)
				{
					ViewModel.ClearBusy();
					switch (Raldero.Components.Dialogs.Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, Raldero.Components.Dialogs.MsgButtons.IgnoreCancelRetry, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Retry, ex))
					{
						case Raldero.Components.Dialogs.MsgResult.Ignore:
							return true;
						case Raldero.Components.Dialogs.MsgResult.Retry:
							break;
						case Raldero.Components.Dialogs.MsgResult.Cancel:
							return false;
						default:
							break;
					}
				}
			}
		}

		/// <summary>
		/// Prints only the rows selected in the grid of the visible tab. The fiscal-year name, or a
		/// placeholder when none is selected, goes into the report parameters.
		/// </summary>
		public override void Print(bool Preview, bool Design)
		{
			var Param = new Dictionary<string, object>();
			if (ViewModel.CurrentWirtschaftsjahr != null)
				Param.Add("Wirtschaftsjahr", ViewModel.CurrentWirtschaftsjahr.Bezeichnung);
			else
				Param.Add("Wirtschaftsjahr", "nicht ausgewählt");

			// Any tab content other than KntGrid is treated as the cost-centre view.
			if (MainTab.SelectedContent == KntGrid)
			{
				EntityDataProvider.NavigationProperties xx = new EntityDataProvider.NavigationProperties("Konten", "", null);
				var SelectedItems = KntGrid.SelectedItems;
				if (SelectedItems.Count == 0)
				{
					Raldero.Components.Dialogs.Msg.Show("Drucken", "Drucken nicht möglich", $"Der Druck kann nicht ausgeführt werden, da keine Konten ausgewählt wurden.<br/><br/>Wählen Sie für den Druck die entsprechenden Konten aus und wiederholen Sie den Vorgang.");
					return;
				}
				Print(Raldero.Types.Enums.PrintDocument.KontenUebersicht, SelectedItems, xx, Param, Preview, Design);
			}
			else
			{
				var xx = new EntityDataProvider.NavigationProperties("Kostenstellen", "", null);
				var SelectedItems = KSGrid.SelectedItems;
				if (SelectedItems.Count == 0)
				{
					Raldero.Components.Dialogs.Msg.Show("Drucken", "Drucken nicht möglich", $"Der Druck kann nicht ausgeführt werden, da keine Kostenstellen ausgewählt wurden.<br/><br/>Wählen Sie für den Druck die entsprechenden Konten aus und wiederholen Sie den Vorgang.");
					return;
				}
				Print(Raldero.Types.Enums.PrintDocument.KostenstellenUebersicht, SelectedItems, xx, Param, Preview, Design);
			}
		}

		/// <summary>
		/// Handles OK for the account and cost-centre dialogs. The tab decides which one.
		/// Validation failures return early and leave the dialog open with its data.
		/// </summary>
		private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if ((ContentTabItem)MainTab.SelectedItem == KontoItem)
			{
				Konten Konto = ((KontoEdit)KontoEditWindow.DataContext).Konto;

				int KoRaID = ViewModel.CurrentWirtschaftsjahr.KontenrahmenID;
				// Standard ranges are stored with four-digit numbers and scaled to the year's
				// account length. At length 6, Multiplier is 100 and EndAddition is 99, so a range
				// 4400..4499 covers 440000..449999. At length 4, both are neutral (1 and 0).
				double Multiplier = Math.Pow(10, ViewModel.CurrentWirtschaftsjahr.LängeSachkonten - 4);
				double EndAddition = Multiplier - 1;
				// Konten validieren
				var kont = db.StandardkontenrahmenKonten
							 .Where(k => k.KontoVon * Multiplier <= Konto.Konto &&
										 k.KontoBis * Multiplier + EndAddition >= Konto.Konto)
							 .Where(k => k.KontorahmenID == KoRaID)
							 .Select(k => new
							 {
								 k.Beschriftung,
								 k.Kontenzweck,
								 k.HFTyp,
								 k.FE,
								 k.Funktion,
								 k.Zusatzfunktion,
							 })
							 .FirstOrDefault();

				// A number outside every range of the year's standard chart is rejected before
				// anything is added or saved.
				if (kont == null)
				{
					Raldero.Components.Dialogs.Msg.Show("Ungültiges Konto", "Konto ist ungültig", "Die von Ihnen eingegebene Kontonummer ist im zugrundeliegenden Standardkontenrahmen nicht vorhanden. Korrigieren Sie die Eingabe.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning);
					return;
				}

				// Wenn die Eingabe okay ist dann hinzufügen
				if (KontoEditWindow.EditMode == EditDialogWindow.EditModes.NewEntry)
				{
					// The duplicate check asks the database, not the loaded list, and has no
					// deletion filter, so a soft-deleted account with the same number also blocks
					// the insert.
					if (!db.Konten.Where(k => k.WirtschaftsjahrID == ViewModel.CurrentWirtschaftsjahr.ID && k.Konto == Konto.Konto).Any())
					{
						db.Konten.Add(Konto);
						// The account is added to the view model only after the save succeeds.
						if (SavePage())
							ViewModel.AddKonto(Konto);
					}
					else
					{
						Raldero.Components.Dialogs.Msg.Show("Neues Konto", "Konto kann nicht hinzugefügt werden", $"Das Konto ist in diesem Wirtschaftsjahr bereits vorhanden. Deshalb kann es nicht hinzugefügt werden. Korrigieren Sie die Kontonummer oder brechen Sie den Vorgang ab.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning);
						return;
					}
				}
				else
				{
					SavePage(true);
				}
				KontoEditWindow.DataContext = null;
				KontoEditWindow.Close();
			}
			else
			{
				var Kost = (Kostenstellen)KostenstellenEditWindow.DataContext;

				// Vorgabe auf Konsistenz prüfen, das neue Konto darf noch nicht vorhanden sein			
				if (KostenstellenEditWindow.EditMode == EditDialogWindow.EditModes.NewEntry)
				{
					// This duplicate check uses only the cost centres loaded for the current year.
					// When editing, the entry's own ID is excluded so that it does not match
					// itself.
					if (ViewModel.Kostenstellen.Where(k => k.KostNr == Kost.KostNr).Any())
					{
						Raldero.Components.Dialogs.Msg.Show("Neue Kostenstelle", "Kostenstelle kann nicht hinzugefügt werden", $"Die Kostenstelle ist bereits vorhanden, deshalb kann sie nicht hinzugefügt werden. Korrigieren Sie die Kostenstellennummer oder brechen Sie den Vorgang ab.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning);
						return;
					}

					db.Kostenstellen.Add(Kost);
					if (SavePage())
						ViewModel.AddKostenstelle(Kost);
				}
				else
				{
					if (ViewModel.Kostenstellen.Where(k => k.KostNr == Kost.KostNr && k.ID != Kost.ID).Any())
					{
						Raldero.Components.Dialogs.Msg.Show("Neue Kostenstelle", "Kostenstelle kann nicht hinzugefügt werden", $"Die Kostenstelle ist bereits vorhanden, deshalb kann sie nicht hinzugefügt werden. Korrigieren Sie die Kostenstellennummer oder brechen Sie den Vorgang ab.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning);
						return;
					}
					SavePage(true);
				}

				KostenstellenEditWindow.DataContext = null;
				KostenstellenEditWindow.Close();
			}

			// Runs after either branch has passed its checks. A successful save switches the page
			// back to read-only, which F12 had toggled.
			if (SavePage(true))
			{
				ViewModel.IsF12ReadOnly = true;
			}
		}
		private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		/// <summary>
		/// Rolls back the open dialog. For edits, the tracked entity's changes are rejected. For
		/// new entries there is nothing to reject, because the entity was never added to the
		/// context.
		/// </summary>
		private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var Item = (ContentTabItem)MainTab.SelectedItem;
			CommonEntityBase Entity = null;
			object DataContext;
			var EditMode = EditDialogWindow.EditModes.NewEntry;
			if (Item == KontoItem)
			{
				DataContext = KontoEditWindow.DataContext;
				EditMode = KontoEditWindow.EditMode;
			}
			else
			{
				DataContext = KostenstellenEditWindow.DataContext;
				EditMode = KostenstellenEditWindow.EditMode;
			}

			if (DataContext is KontoEdit func)
			{
				Entity = func.Konto;
			}
			else if (DataContext is Kostenstellen kostenstellen)
			{
				Entity = kostenstellen;
			}

			// vorgenommene Änderungen am Entity-Objekt verwerfen
			if (EditMode == EditDialogWindow.EditModes.EditEntry)
			{
				// DetectChanges runs first, so the change tracker has recorded the edits made
				// through bindings before RejectChanges acts on the entity.
				db.DetectChanges();
				db.RejectChanges(Entity);
			}

			if (Item == KontoItem)
			{
				KontoEditWindow.DataContext = null;
				KontoEditWindow.Close();
			}
			else
			{
				KostenstellenEditWindow.DataContext = null;
				KostenstellenEditWindow.Close();
			}

			// Cancelling always returns the page to read-only, whichever dialog was open.
			ViewModel.IsF12ReadOnly = true;
		}
		private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}
		#endregion
		#region Methoden

		/// <summary>
		/// After the account number is entered, this fills in the standard data for it and raises
		/// Beschriftung so the bound label field shows the new value.
		/// </summary>
		private void XamNumericEditor_LostFocus_1(object sender, System.Windows.RoutedEventArgs e)
		{
			var data = (KontoEdit)KontoEditWindow.DataContext;
			GetKontoStandarddaten(data.Konto, ViewModel.CurrentWirtschaftsjahr);
			data.Refresh();
		}

		/// <summary>
		/// Uses its own context, so it needs no lock. It finds the standard range that contains the
		/// account number, scaled as in OkCommandExecuted. Without a match, the account is left
		/// unchanged. Otherwise it sets label, purpose, function fields, account kind and possibly
		/// the tax type.
		/// </summary>
		public static void GetKontoStandarddaten(Konten Konto, Wirtschaftsjahre WJ)
		{
			int KoRaID = WJ.KontenrahmenID;

			using QlDataContext db = ConnectionManager.NewDataContext();
			// gesamte Daten beim 1. Mal aus Datenbank holen
			var CheckKonto = Konto.Konto;
			var Multiplier = Math.Pow(10, WJ.LängeSachkonten - 4);
			var EndAddition = Multiplier - 1;

			var Kont = db.StandardkontenrahmenKonten
						.Where(k => k.KontoVon * Multiplier <= CheckKonto &&
									k.KontoBis * Multiplier + EndAddition >= CheckKonto &&
									k.KontorahmenID == KoRaID)
						.Select(k => new
						{
							k.Beschriftung,
							k.Kontenzweck,
							k.HFTyp,
							k.FE,
							k.Funktion,
							k.Zusatzfunktion,
						})
						.FirstOrDefault();


			if (Kont != null)
			{
				string Beschriftung = null;
				string Kontenzweck = null;

				var Kontoart = Raldero.Types.Enums.Kontoarten.Aufwand;

				// Only for HFTyp 0 with the Debitoren or WPVDebitoren function. It searches
				// reference numbers of the other kind: Debitoren looks up Kreditoren references,
				// and WPVDebitoren looks up Debitoren references.
				if (Kont.HFTyp == 0 && (Kont.Funktion == (int)Raldero.Types.Enums.KontoFunktionen.Debitoren || Kont.Funktion == (int)Raldero.Types.Enums.KontoFunktionen.WPVDebitoren))
				{
					int StrKonto = Konto.Konto;
					int DebKredFunktion = Kont.Funktion == (int)Raldero.Types.Enums.KontoFunktionen.Debitoren
						? (int)Raldero.Types.Enums.KontoFunktionen.Kreditoren
						: (int)Raldero.Types.Enums.KontoFunktionen.Debitoren;

					// References are matched as text against the account number; account 10001,
					// for example, is compared with "10001". The first match is used.
					var Referenznummer = db.Referenznummern.Where(x => x.Art.EnumID == DebKredFunktion && x.TechDaten.Geloescht == false && x.Wert == StrKonto.ToString()).FirstOrDefault();

					if (Referenznummer != null)
					{
						// The first set link wins, in this order: company, person, order, offer,
						// tender, curriculum. A found name gives a label such as ": " followed by
						// the name.
						if (Referenznummer.FirmaID != null)
						{
							string Ergebnis = db.FirmenBase.Where(x => x.ID == Referenznummer.FirmaID.Value && x.TechDaten.Geloescht == false).Select(x => x.Anzeigename).SingleOrDefault();
							if (Ergebnis != null) Beschriftung = string.Concat(": " + Ergebnis);
						}
						else if (Referenznummer.PersonID != null)
						{
							PersonenBase Ergebnis = db.PersonenBase.Where(x => x.ID == Referenznummer.PersonID.Value && x.TechDaten.Geloescht == false).SingleOrDefault();
							if (Ergebnis != null) Beschriftung = string.Concat(": " + Ergebnis.Name.ToString(NameType.NameFormat.VornameNachname));
						}
						else if (Referenznummer.AuftragID != null)
						{
							string Ergebnis = db.Auftraege.Where(x => x.ID == Referenznummer.AuftragID.Value && x.TechDaten.Geloescht == false).Select(x => x.Anzeigename).SingleOrDefault();
							if (Ergebnis != null) Beschriftung = string.Concat(": " + Ergebnis);
						}
						else if (Referenznummer.AngebotID != null)
						{
							string Ergebnis = db.Angebote.Where(x => x.ID == Referenznummer.AngebotID.Value && x.TechDaten.Geloescht == false).Select(x => x.Anzeigename).SingleOrDefault();
							if (Ergebnis != null) Beschriftung = string.Concat(": " + Ergebnis);
						}
						else if (Referenznummer.AusschreibungID != null)
						{
							string Ergebnis = db.Ausschreibungen.Where(x => x.ID == Referenznummer.AusschreibungID.Value && x.TechDaten.Geloescht == false).Select(x => x.Anzeigename).SingleOrDefault();
							if (Ergebnis != null) Beschriftung = string.Concat(": " + Ergebnis);
						}
						else if (Referenznummer.LehrplanID != null)
						{
							string Ergebnis = db.Lehrpläne.OfType<Lehrpläne>().Where(x => x.ID == Referenznummer.LehrplanID.Value && x.TechDaten.Geloescht == false).Select(x => x.Bezeichnung).SingleOrDefault();
							if (Ergebnis != null) Beschriftung = string.Concat(": " + Ergebnis);
						}
					}

					// Debitoren becomes Debitor, and WPVDebitoren becomes Kreditor. All other
					// accounts keep the Aufwand default set above.
					Kontoart = Kont.Funktion == (int)Raldero.Types.Enums.KontoFunktionen.Debitoren ? Raldero.Types.Enums.Kontoarten.Debitor : Raldero.Types.Enums.Kontoarten.Kreditor;
				}

				// The purpose text prefers the standard row's Beschriftung and falls back to its
				// Kontenzweck. The label falls back to that text when no reference name was found.
				Kontenzweck = String.IsNullOrEmpty(Kont.Beschriftung) ? Kont.Kontenzweck : Kont.Beschriftung;

				if (Beschriftung == null)
					Beschriftung = Kontenzweck;

				Konto.Beschriftung = Beschriftung.TrimString(300);
				// IndividuelleBeschriftung is true whenever the label differs from the standard
				// text, for example when a reference name was used.
				Konto.IndividuelleBeschriftung = Konto.Beschriftung != Kontenzweck;
				Konto.Kontenzweck = Kont.Kontenzweck;
				Konto.FE = Kont.FE;
				Konto.Funktion = Kont.Funktion;
				Konto.HFTyp = Kont.HFTyp;
				Konto.Zusatzfunktion = Kont.Zusatzfunktion;
				Konto.Kontoart = (int)Kontoart;

				// Standard-Steuerart übernehmen
				if (Kont.FE == 1 || Kont.FE == 2 || Kont.FE == 70 || Kont.FE == 150 || Kont.FE == 160 || Kont.FE == 190)
				{
					double TempSatz = Kont.FE == 1 ? 0.19 : Kont.FE == 2 ? 0.07 : (double)Kont.FE / 1000;

					// Prüfung hinsichtlich MwSt-Satz, falls DSTSatz unter Buchen-BuSchlüssel nicht gesetzt ist, DSteuerID lieber leer lassen.
					var Steuerarten = db.Steuerarten.Where(st => st.Satz == TempSatz && st.MandantID == IdentityManager.ClientId && st.TechDaten.Geloescht == false)
													.Select(st => new { st.ID, st.MandantID })
													.FirstOrDefault();
					// SteuerartID is set only when the client has a non-deleted tax type with
					// exactly this rate. Otherwise the account keeps its previous value.
					if (Steuerarten != null)
					{
						Konto.SteuerartID = Steuerarten.ID;
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// Any Argument passed in is replaced. The array order must match the indices LoadDataAsync
		/// reads: 0 year, 1 booked-only, 2 view, 3 account kind.
		/// </summary>
		public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
		{
			Argument = new object[] { ViewModel.CurrentWirtschaftsjahr, ViewModel.IsBebucht, ViewModel.Ansicht, ViewModel.KontoArtFilter };
			return base.RefreshData(Argument, ForceRefresh);
		}

		/// <summary>
		/// F12 toggles the page's read-only state. Marking the key handled stops it from reaching
		/// the focused child control.
		/// </summary>
		private void KontenPage_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.F12)
			{
				ViewModel.IsF12ReadOnly = !ViewModel.IsF12ReadOnly;
				e.Handled = true;
			}
		}

		/// <summary>
		/// Keeps Ansicht in step with the visible tab. Tabs other than the two known items leave it
		/// unchanged.
		/// </summary>
		private void MainTab_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (MainTab != null && MainTab.SelectedItem != null)
			{
				var selItem = MainTab.SelectedItem;
				if (selItem == KontoItem)
					ViewModel.Ansicht = KontoPageAnsicht.Konten;
				else if (selItem == KostenstellenItem)
					ViewModel.Ansicht = KontoPageAnsicht.Kostenstellen;
			}
		}

		void SiteDataNeedsToRefresh()
		{
		}

		/// <summary>
		/// Closing the year dialog without OK rolls back the edits on the tracked year under the
		/// lock and returns to read-only.
		/// </summary>
		private void WjEditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
		{
			var Jahr = (Wirtschaftsjahre)WjEditWindow.DataContext;
			lock (dbLock)
			{
				db.RejectChanges(Jahr);
			}
			ViewModel.IsF12ReadOnly = true;
		}
		/// <summary>
		/// The collective accounts are checked against ranges scaled to the account length. At
		/// length 4 the debtor account must be 10000..69999 and the creditor account 70000..99999.
		/// At length 5 the ranges become 100000..699999 and 700000..999999.
		/// </summary>
		private void WjEditWindow_OkButtonClicked(object sender, EditDialogWindow e)
		{
			Wirtschaftsjahre Jahr = (Wirtschaftsjahre)WjEditWindow.DataContext;
			double MinSa = 10000 * Math.Pow(10, Jahr.LängeSachkonten - 4);
			double MaxSa = 69999 * Math.Pow(10, Jahr.LängeSachkonten - 4);
			double MinSk = 70000 * Math.Pow(10, Jahr.LängeSachkonten - 4);
			double MaxSk = 99999 * Math.Pow(10, Jahr.LängeSachkonten - 4);

			if (Jahr.SammelkontoDebitoren < MinSa || Jahr.SammelkontoDebitoren > MaxSa)
			{
				Raldero.Components.Dialogs.Msg.Show("Neues Wirtschaftsjahr", "Ungültige Angabe des Debitoren-Sammelkontos", $"Die Debitornummer muss mindestens {MinSa} oder maximal {MaxSa} betragen. Korrigieren Sie die Eingabe oder brechen Sie den Vorgang ab.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning);
				return;
			}
			else if (Jahr.SammelkontoKreditoren < MinSk || Jahr.SammelkontoKreditoren > MaxSk)
			{
				Raldero.Components.Dialogs.Msg.Show("Neues Wirtschaftsjahr", "Ungültige Angabe des Kreditoren-Sammelkontos", $"Die Kreditornummer muss mindestens {MinSk} oder maximal {MaxSk} betragen. Korrigieren Sie die Eingabe oder brechen Sie den Vorgang ab.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning);
				return;
			}

			// The dialog closes only after a successful save, so a failed save leaves the entered
			// values in place for correction.
			if (SavePage())
			{
				WjEditWindow.Close();
				WjEditWindow.DataContext = null;
				ViewModel.IsF12ReadOnly = true;
			}
		}

		/// <summary>
		/// When the short-name field loses focus, its value overwrites the full Bezeichnung of the
		/// cost centre in the dialog.
		/// </summary>
		private void XamTextEditor_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			if (KostenstellenEditWindow.DataContext is Kostenstellen Kost)
			{
				Kost.Bezeichnung = Kost.Kurzbezeichnung;
			}
		}

		/// <summary>
		/// Konto-Klasse mit zusätzlichen Funktionen
		/// </summary>
		public class KontoEdit : System.ComponentModel.INotifyPropertyChanged
		{
			/// <summary>
			/// Standardkontenrahmen zum WJ
			/// </summary>
			private int KontenrahmenID;

			/// <summary>
			/// KontoEdit wraps the account shown in the edit dialog. Edits go straight to this
			/// entity. KontoInputMask becomes "d" plus the account length, for example "d6".
			/// </summary>
			public Konten Konto { get; set; }
			/// <summary>
			/// Eingabemaske für Kontonr. nach Sachkonten-Länge des WJ
			/// </summary>
			public string KontoInputMask { get; set; }
			/// <summary>
			/// Setting the same text changes nothing. Any different text marks the label as
			/// individual, even if it matches the standard purpose text.
			/// </summary>
			public string Beschriftung
			{
				get { return Konto.Beschriftung; }
				set
				{
					if (value != Konto.Beschriftung)
					{
						Konto.IndividuelleBeschriftung = true;
						Konto.Beschriftung = value;
					}
				}
			}

			/// <summary>
			/// Konstruktor
			/// </summary>
			/// <param name="KontenrahmenID">Kontenrahmen des WJ</param>
			/// <param name="Sachkontenlänge">für Anfordern Sachkontenlänge des WJ</param>
			public KontoEdit(Konten konto, int KontenrahmenID, int Sachkontenlänge)
			{
				this.Konto = konto;
				this.KontenrahmenID = KontenrahmenID;
				this.KontoInputMask = $"d{Sachkontenlänge}";
			}

			/// <summary>
			/// Raises a change only for Beschriftung, which is the one property
			/// GetKontoStandarddaten changes that the wrapper exposes itself.
			/// </summary>
			public void Refresh()
			{
				this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Beschriftung"));
			}

			public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		}
	}
}
