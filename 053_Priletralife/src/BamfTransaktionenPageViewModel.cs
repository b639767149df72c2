/*
 * Loads the transaction records for one page into Transaktionen and drives a master–detail view
 * over them. Before loading, the owner sets PageMode and, optionally, ParameterPerson or
 * ParameterAuftrag. FillAvailableFilters then sets the first filter without triggering a load, and
 * every later filter change calls RefreshData. RefreshData clears the list and has LoadDataAsync
 * fetch rows in growing batches through LoadData. Selecting a row loads its detail document.
 * OpenCommand opens the stored input and output XML files or a dialog for old transactions, and
 * GotoCommand navigates to the row's participant or order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Microsoft.EntityFrameworkCore;
using Raldero.bamf.inge;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Priletra.life.data.Extensions;

namespace Priletra.life
{
	public class BamfTransaktionenPageViewModel : Raldero.Components.UI.ViewModelBase
	{
		/// <summary>
		/// Chooses the ID restriction applied in LoadData. ParameterPerson and ParameterAuftrag
		/// take precedence over the globally active participant or order.
		/// </summary>
		internal BamfTransaktionenModus PageMode;
		private IEnumerable<BamfMenuFilters> _AvailableFilters;
		/// <summary>
		/// Nullable so that the SelectedFilter setter can tell the first assignment from later
		/// ones.
		/// </summary>
		private BamfMenuFilters? _SelectedFilter;
		internal Priletra.life.data.EntityClasses.Auftraege ParameterAuftrag;
		internal Priletra.life.data.EntityClasses.PersonenBase ParameterPerson;
		private OnlineDokumentenBibliothek BamfLib;
		public ObservableCollection<BamfTransaktionenEntryViewModel> Transaktionen { get; private set; } = new ObservableCollection<BamfTransaktionenEntryViewModel>();
		private ObservableCollection<BamfTransaktionenEntryViewModel> _SelectedItems = new ObservableCollection<BamfTransaktionenEntryViewModel>();
		
		public BamfTransaktionenPageViewModel()
		{
			// A null parameter needs any selection. "OLDTRANSACTIONS" needs a selected row flagged
			// as old. Any other parameter disables the command.
			this.OpenCommand = new(nameof(this.OpenCommand), this.OpenCommandExecuted, Parameter =>
			                                                 {
				                                                 if (Parameter == null)
					                                                 return this.SelectedItem != null;

				                                                 if (Parameter.ToString() == "OLDTRANSACTIONS")
					                                                 return this.SelectedItem?.IsOldTransaction == true;

				                                                 return false;
			                                                 });

			this.GotoCommand = new(this.GotoCommandExecuted, this.GotoCommandCanExecute);
		}

		private void LoadDataAsync()
		{
			try
			{
				// The batch size is doubled before each request until it reaches 1000, so the
				// requests ask for 500, then 1000, then 1000 and so on. A batch of 700 rows ends
				// the loop. An exactly full batch costs one more request that returns 0 rows.
				var TakeCount = 250;
				var LoadedCount = 0;
				var SkipCount = 0;

				do
				{
					// Die Ladungsgröße wird bis 1000 verdoppelt; geladen wird, bis eine Ladung weniger Einträge liefert als angefordert.
					if (TakeCount < 1000)
						TakeCount *= 2;

					// Each batch uses its own data context, which is disposed before the next
					// batch.
					using (var db = ConnectionManager.NewDataContext())
					{
						var LoadedEntries = this.LoadData(db, SkipCount, TakeCount);
						if (LoadedEntries != null)
						{
							// Achtung: ...genau hier bitte NICHT das UI blockieren mit irgendwelchen Stop- oder Wait-Aufrufen...
							this.Dispatch(() =>
							              {
								              LoadedEntries.ForEach(x => this.Transaktionen.Add(x));
							              });
						}

						// A null result from LoadData means no participant or order is available;
						// it counts as 0 rows and ends the loop.
						LoadedCount = LoadedEntries?.Count() ?? 0;
						// Skipping the rows already received makes the next batch continue where
						// this one stopped, in the newest-first order set in LoadData.
						SkipCount += LoadedCount;
					}

				} while (LoadedCount == TakeCount);
			}
			catch (Exception ex)
			{
				// Retry calls RefreshData, which empties the list and reloads from the first
				// batch.
				this.Dispatch(() =>
				              {
					              if (Raldero.Components.Dialogs.Msg.Show(Resources.Strings.TopError,
					                                                 Resources.Strings.TopFehlerLaden,
					                                                 Resources.Strings.TextFehlerLaden,
					                                                 Raldero.Components.Dialogs.MsgButtons.RetryCancel,
					                                                 Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.Cancel, ex) == Raldero.Components.Dialogs.MsgResult.Retry)
						              this.RefreshData();

					              this.ClearBusy();
				              });
			}

			// Reached both after the last batch and after the error dialog.
			this.Dispatch(this.ClearBusy);
		}

		/// <summary>
		/// Resets the filter list so that bound controls show no filters until FillAvailableFilters
		/// runs again.
		/// </summary>
		internal void ClearFillAvailableFilters()
		{
			this._AvailableFilters = null;
			this.Changed(nameof(this.AvailableFilters));
		}

		public RelayCommand PrintMessageCommand { get; set; }

		/// <summary>
		/// Returns null when the mode needs a participant or an order and none is given or active.
		/// Otherwise it returns at most TakeRowsCount rows after SkipCount.
		/// </summary>
		private IEnumerable<BamfTransaktionenEntryViewModel> LoadData(Priletra.life.data.QlDataContext db, int SkipCount, int TakeRowsCount)
		{
			var ShowAll = this.SelectedFilter == BamfMenuFilters.Alle;
			var ShowSuccess = this.SelectedFilter == BamfMenuFilters.Erfolgreich;
			var ShowArchive = this.SelectedFilter == BamfMenuFilters.Archive;
			int? AuftragID = null;
			IEnumerable<int> PersonIDs = null;

			switch (this.PageMode)
			{
				case (BamfTransaktionenModus.ActTn):
					if (this.ParameterPerson != null)
					{
						PersonIDs = new[] { this.ParameterPerson.ID };
					}
					else if (MainModule.TeilnehmerOperations.HasActive)
					{
						PersonIDs = new[] { MainModule.TeilnehmerOperations.Active.ID };
					}
					else
					{
						return null;
					}

					break;

				case (BamfTransaktionenModus.Tn):
					PersonIDs = TeilnehmerFilter.GetFilteredTnIDs();
					break;

				case (BamfTransaktionenModus.Auftrag):
					if (this.ParameterAuftrag != null)
					{
						AuftragID = this.ParameterAuftrag.ID;
					}
					else if (AuftragContainer.HasAuftrag)
					{
						AuftragID = AuftragContainer.AktivAuftragID;
					}
					else
					{
						return null;
					}

					break;
			}

			// Rows created before this cutoff get IsOldTransaction. The cutoff depends on the
			// test-environment setting.
			var OldEntryDate = App.ClientDbSettings.EnableBamfTestEnvironment
				? new DateTime(2018, 06, 01)
				: new DateTime(2018, 11, 01);

			var clientId = Priletra.life.Identity.IdentityManager.ClientId;

			// Rows with a document must belong to the current client through the document's
			// category. Rows without a document need a participant of that client. With Alle or
			// Archive, every row passes the last filter. Erfolgreich keeps rows that have a
			// message whose Kennung starts with "SUCCESS", and any other filter keeps rows without
			// such a message.
			var Query = db.Transaktionen
			         .AsNoTracking()
			         .AsSplitQuery()
			         .Include(x => x.Meldungen)
			         .Include(x => x.Person)
			         .Include(x => x.Auftrag)
			         .Include(x => x.Auftragsstufe)
			         .WhereNotDeleted()
			         .WhereIsArchived(ShowArchive)
			         .Where(x => x.DokumentID != null && x.Dokument.Pfad.Dokumentkategorien.MandantenId == clientId ||
			                     (x.DokumentID == null && x.PersonID != null && ((Priletra.life.data.EntityClasses.Teilnehmer)x.Person).MandantenID == clientId))
			         .Where(x => ShowAll || ShowArchive || ShowSuccess == x.Meldungen.Any(d => d.Kennung.StartsWith("SUCCESS")));

			// Mandant adds no restriction beyond the client check. A PageMode value not listed
			// here makes the switch expression throw.
			Query = this.PageMode switch
			        {
				        BamfTransaktionenModus.ActTn or BamfTransaktionenModus.Tn => Query.Where(x => x.PersonID.HasValue && PersonIDs.Contains(x.PersonID.Value)),
				        BamfTransaktionenModus.Auftrag                            => Query.Where(x => x.AuftragID == AuftragID),
				        BamfTransaktionenModus.Mandant                            => Query
			        };

			// Sorting newest first before Skip and Take gives the batches a common order.
			return Query
			         .OrderByDescending(x => x.TechDaten.ErstelltDatum)
			         .Select(x => new BamfTransaktionenEntryViewModel
			                      {
				                      Datum       = x.TechDaten.ErstelltDatum,
				                      Benutzer    = x.Benutzer,
				                      Kennung     = x.Aktenzeichen,
				                      Datentyp    = (BamfDatentypen)x.Datentyp,
				                      IstAsync    = x.IstAsync,
				                      Person      = x.Person,
				                      Auftrag     = x.Auftrag,
				                      DbEntry     = x,
				                      IsOldTransaction = x.TechDaten.ErstelltDatum < OldEntryDate,
				                      IsSuccess = x.Meldungen.Any(m => m.Kennung.StartsWith("SUCCESS"))
			                      })
			         .Skip(SkipCount)
			         .Take(TakeRowsCount)
			         .ToArray();
		}

		/// <summary>
		/// Invokes synchronously on the dispatcher of the calling thread.
		/// </summary>
		private void Dispatch(Action Action)
		{
			Dispatcher.CurrentDispatcher.Invoke(Action);
		}

		public IEnumerable<BamfMenuFilters> AvailableFilters => this._AvailableFilters;

		/// <summary>
		/// For each of the four listed modes, every enum member is added, in enum order. The return
		/// value reports whether at least one filter exists.
		/// </summary>
		public bool FillAvailableFilters()
		{
			Raldero.Components.Miscellaneous.EnumItemsSource FilterTypes = new() { EnumType = typeof(BamfMenuFilters) };
			var ResultList = new List<BamfMenuFilters>();

			foreach (var FilterType in ((IEnumerable<Raldero.Components.Miscellaneous.EnumMemberInfo>)FilterTypes.ProvideValue(null)))
			{
				var Filter = (BamfMenuFilters)FilterType.Id;

				switch (this.PageMode)
				{
					case BamfTransaktionenModus.ActTn:
					case BamfTransaktionenModus.Tn:
						ResultList.Add(Filter);
						continue;

					case BamfTransaktionenModus.Auftrag:
						ResultList.Add(Filter);
						continue;

					case BamfTransaktionenModus.Mandant:
						ResultList.Add(Filter);
						continue;
				}
			}

			this._AvailableFilters = ResultList;

			// Queued at background priority. If this is the first assignment, the setter does not
			// reload; if a filter was already set, it triggers RefreshData.
			Dispatcher.CurrentDispatcher.Invoke(() => this.SelectedFilter = ResultList.FirstOrDefault(), DispatcherPriority.Background);
			this.Changed(nameof(this.AvailableFilters));

			return this._AvailableFilters != null && this._AvailableFilters.Any();
		}

		public BamfMenuFilters SelectedFilter
		{
			// Reads as Alle until a filter has been assigned.
			get => this._SelectedFilter ?? BamfMenuFilters.Alle;
			set
			{
				var FirstSet = this._SelectedFilter == null;

				this._SelectedFilter = value;

				// Every assignment after the first reloads, even when the value is unchanged.
				if (FirstSet == false)
					this.RefreshData();

				this.Changed();
			}
		}

		public ObservableCollection<BamfTransaktionenEntryViewModel> SelectedItems
		{
			get => this._SelectedItems;
			set
			{
				this._SelectedItems = value;
				this.Changed();
			}
		}

		private BamfTransaktionenEntryViewModel _SelectedItem;
		public BamfTransaktionenEntryViewModel SelectedItem
		{
			get => this._SelectedItem;
			set
			{
				// Reselecting the same row does nothing, so its document is not loaded twice.
				if (this._SelectedItem == value)
					return;

				this._SelectedItem = value;

				if (this._SelectedItem != null)
				{
					// The busy state is cleared in LoadDocumentAndTransformCompleted, which the
					// entry calls back when loading finishes.
					this.SetBusy("Transaktionsprotokoll wird geladen...");
					this._SelectedItem.LoadDocumentAndTransformAsync(this.LoadDocumentAndTransformCompleted);
				}

				this.Changed();
				this.Changed(nameof(this.EmptyVisibility));
			}
		}

		public RelayCommand<string> OpenCommand { get; private set; }

		private void OpenCommandExecuted(object Parameter)
		{
			// Transformation-Exceptions & -Messages öffnen (XML-Dokumente)
			if (Parameter == null)
			{
				var TransaktionId = this.SelectedItem.ID;

				using (var db = ConnectionManager.NewDataContext())
				{
					// Re-reads the document keys from the database rather than from the displayed
					// row. A missing row yields null, which the check below treats like a row
					// without documents.
					var DocKeys = db.Transaktionen.AsNoTracking().Where(y => y.ID == TransaktionId)
					                .Select(y => new { y.DokumentID, y.DokumentAntwortID })
					                .FirstOrDefault();

					// Created on first use and kept for later opens.
					if (this.BamfLib == null)
						this.BamfLib = new OnlineDokumentenBibliothek("BAMFlib_Interface", MainModule.DbConnectionString, "[intern] bamf_(BAMF-Transaktionsdaten)", Raldero.Types.Enums.InterneBibliotheksarten.BAMF_Transaktionsdaten);

					if (DocKeys?.DokumentID == null && DocKeys?.DokumentAntwortID == null)
					{
						Raldero.Components.Dialogs.Msg.Show("Transaktionsdaten", "Keine Daten vorhanden",
						                               "Zu dieser Transaktion wurde keine XML-Datei hinterlegt.");
						return;
					}

					// Files go to a per-transaction folder under the system temp path. They are
					// named after the Datentyp enum name, for example
					// "<Datentyp>-InputMessage.xml".
					var TempDir = Path.Combine(FileSystemHelper.EnsureDirectory(Path.GetTempPath(), "Priletra.life.InGe"), $"BAMF-Transaktion-{this.SelectedItem.ID}");
					var Prefix = this.SelectedItem.Datentyp.ToString();

					if (DocKeys.DokumentID != null)
						this.BamfLib.GetFileByID((int)DocKeys.DokumentID).OpenAs(TempDir, $"{Prefix}-InputMessage.xml");

					if (DocKeys.DokumentAntwortID != null)
						this.BamfLib.GetFileByID((int)DocKeys.DokumentAntwortID).OpenAs(TempDir, $"{Prefix}-OutputMessage.xml");
				}
			}
			else if (Parameter.ToString() == "OLDTRANSACTIONS")
			{
				// These dialog settings are applied before ShowDialog. The legacy view binds to
				// this view model.
				Raldero.Components.Dialogs.Dialog.Settings.Width = 600;
				Raldero.Components.Dialogs.Dialog.Settings.Height = 450;
				Raldero.Components.Dialogs.Dialog.Settings.ResizeMode = System.Windows.ResizeMode.CanResize;

				Raldero.Components.Dialogs.Dialog.ShowDialog(new[] { new UICommand {Id = Raldero.Components.Dialogs.DialogResult.Ok, Caption = "Bestätigen", IsDefault = true} }, "Transaktionsmeldungen", new LegacyTransactionView(), DataContext: this);
			}
		}

		public RelayCommand<string> GotoCommand { get; private set; }

		/// <summary>
		/// The selected row must have a participant or order ID, and every row in SelectedItems
		/// must share it. For example, rows with participants 7, 7 and 9 disable "TN".
		/// </summary>
		public bool GotoCommandCanExecute(string Parameter)
		{
			switch (Parameter)
			{
				case "TN":
					int? TnId = this.SelectedItem?.DbEntry?.PersonID;

					if (TnId == null)
						return false;

					foreach (var Item in this.SelectedItems.ToArray())
						if (Item.DbEntry.PersonID != TnId)
							return false;

					return true;

				case "KURS":
					int? AuId = this.SelectedItem?.DbEntry?.AuftragID;

					if (AuId == null)
						return false;

					foreach (var Item in this.SelectedItems.ToArray())
						if (Item.DbEntry.AuftragID != AuId)
							return false;

					return true;

				default:
					return false;
			}
		}

		private void GotoCommandExecuted(string Parameter)
		{
			switch (Parameter)
			{
				case "TN":
					// Opens the participant, then switches the ribbon to the page captioned
					// "TEILNEHMER".
					MainModule.TeilnehmerOperations.Open(this.SelectedItem.Person.ID);
					App.MainWindow.Ribbon.SelectedPage = App.MainWindow.Ribbon.DefaultCategory.Pages
					                                           .FirstOrDefault(x => x.Caption.ToString() == "TEILNEHMER");
					break;

				case "KURS":
					// The page switch runs in the callback, so it happens only after the order has
					// loaded.
					AuftragContainer.LoadAuftragThenAction(this.SelectedItem.Auftrag.ID, () =>
					{
						App.MainWindow.Ribbon.SelectedPage = App.MainWindow.Ribbon.DefaultCategory.Pages
						                                         .FirstOrDefault(x => x.Caption.ToString() == "AUFTRAG");
					});
					break;

				default:
					return;
			}
		}

		private void LoadDocumentAndTransformCompleted()
		{
			// Lets the entry pick its tab now that its document is available, then ends the busy
			// state set in the SelectedItem setter.
			this.SelectedItem.UpdateSelectedTab();
			this.ClearBusy();
		}

		public Visibility EmptyVisibility => (this.SelectedItem == null).ToVisibility();

		internal void Clear()
		{
			this.Transaktionen.Clear();
		}

		// Alle Transaktionen, die zum gewählten Filter passen, werden neu geladen.
		internal void RefreshData()
		{
			// Busy is set before clearing, and LoadDataAsync clears it when the last batch or the
			// error dialog is done.
			this.SetBusy("Transaktionsprotokolle werden abgerufen...");
			this.Clear();
			this.LoadDataAsync();
		}

		protected override bool ChangeTrackingEnabled => false;
	}
}
