/*
 * A WPF page for viewing and editing the rows of a BWA configuration belonging to the current
 * client's fiscal years. The constructor hooks the entry dialog's OK event and takes the view
 * model from the page resources. Routed command handlers switch the BWA edit mode and open the
 * dialog for a row. When the dialog is confirmed, the row's sub-items are normalised for its
 * function, pending additions and removals are applied to the shared db context, and the page is
 * saved. On success, every sum row that depends on the edited row is told to recompute. Loading
 * pages through the client's records on a background worker under dbLock and streams fiscal years
 * to Jahre through progress reports.
 */
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Types.DynPropertySystem;
using Raldero.Types.DynPropertySystem20;
using Raldero.Types.DynTableConfiguration;
using Raldero.Types.DynTableConfiguration.TableTypes;
using Raldero.Types.Enums;
using Raldero.Types.Interfaces;
using Priletra.infrastructure.log;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Resources;
using seltania.controlsWPF;
using Priletra.Navigator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life
{
	public partial class SummenSaldenPage : BasePage
	{
		// Commands
		public static RoutedCommand OkCommand = new RoutedCommand();
		public static RoutedCommand CancelCommand = new RoutedCommand();
		/// <summary>
		/// The name passed here packs three pipe-separated parts into one string, followed by the
		/// owning page type.
		/// </summary>
		public static RoutedCommand EditBWACommand = new RoutedCommand("EditBWACommand|BWA bearbeiten|Ermöglicht es, die Konfiguration der betriebswirtschaftlichen Auswertung zu ändern.", typeof(SummenSaldenPage));
		public static RoutedCommand AddEntryCommand = new RoutedCommand();
		public static RoutedCommand EditEntryCommand = new RoutedCommand();
		public static RoutedCommand DelEntryCommand = new RoutedCommand();

        /// <summary>
        /// This is the same resource instance the XAML binds to, so changes made through this field
        /// show up in the bound UI.
        /// </summary>
        private readonly SummenSaldenViewModel ViewModel;

		// --- Constructor ---
		public SummenSaldenPage()
		{
			this.InitializeComponent();
			this.EntryEditWindow.OkButtonClicked += new EditDialogWindow.OkButtonClickedEventHandler(EditWindow_OkButtonClicked);

			// FindResource throws if no resource with the key "SummenSalden" is in scope, so the
			// page cannot be built without it.
			this.ViewModel = (SummenSaldenViewModel)FindResource("SummenSalden");
		}

		// --- Rechte der Seite ---
		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			// Both overloads return Controlling whatever arguments they get.
			return PageRightZuständigkeitart.Controlling;
		}
		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return PageRightZuständigkeitart.Controlling;
		}

		// Seitentitel f. Benachrichtigungen
		public static string GetTitle()
		{
			return "Summen und Salden";
		}

		// --- Command handling ---
		private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Edit mode is left only when the save succeeds, so after a failed save the user stays
			// in editing.
			if (this.SavePage(false, false))
            {
                this.BWA.EditMode = EditModeEventArgs.Modes.None;
            }
		}
		private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// OK is disabled until the view model holds a BWA.
			e.CanExecute = true && this.ViewModel.BWA != null;
		}
		private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
            this.BWA.EditMode = EditModeEventArgs.Modes.None;
        }
		private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}
		private void EditBWACommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Expert mode is what the "BWA konfigurieren (Expertenmodus)" menu item switches to.
			this.BWA.EditMode = EditModeEventArgs.Modes.Expert;
        }
		private void EditBWACommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true && this.ViewModel.BWA != null;
        }
		private void AddEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			this.EntryEditWindow.Show(EditDialogWindow.EditModes.Add);
        }
		private void AddEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
            // With a row as parameter, adding is allowed only if the next number is free. For
            // example, row 5 enables it only when Rows has no key 6. Without a parameter, adding
            // is allowed when there are no rows, or when the first row's Nummer is above 1 (first
            // row 3 enables it, first row 1 does not).
            if (e.Parameter is SummenSaldenViewModel.BWARow)
            {
                SummenSaldenViewModel.BWARow _Row = (SummenSaldenViewModel.BWARow)e.Parameter;
				e.CanExecute = !_Row.Rows.ContainsKey(_Row.Nummer + 1);
			}
			else
				e.CanExecute = this.ViewModel.Rows.Any() == false || this.ViewModel.Rows.First().Nummer > 1;
        }
		private void EditEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
            // The dialog edits the row object itself rather than a copy. IsInEditmode is set
            // before the dialog is shown.
            this.EntryEditWindow.DataContext = e.Parameter;
            ((SummenSaldenViewModel.BWARow)this.EntryEditWindow.DataContext).IsInEditmode = true;

            this.EntryEditWindow.Show(EditDialogWindow.EditModes.Edit);
        }
		private void EditEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = e.Parameter is SummenSaldenViewModel.BWARow;
        }
		private void DelEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
		}
		private void DelEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
            e.CanExecute = e.Parameter is SummenSaldenViewModel.BWARow;
        }
		private void EditWindow_OkButtonClicked(object sender, EditDialogWindow e)
		{
			// A null DataContext means no row is attached, and the click is ignored.
			if (e.DataContext != null)
			{
				SummenSaldenViewModel.BWARow _EditedRow = (SummenSaldenViewModel.BWARow)e.DataContext;

                // Account functions need both account bounds on every sub-item. A return here
                // leaves the dialog open and saves nothing. The entry bounds are then cleared so
                // each sub-item carries only one kind of range.
                if (SummenSaldenViewModel.KontoFunctions.Contains(_EditedRow.FunktionChange))
                {
                    if (_EditedRow.SubItems.Any(x => !x.KontoVon.HasValue || !x.KontoBis.HasValue))
                        return;

                    foreach (var _SubItem in _EditedRow.SubItems)
                    {
                        _SubItem.EintragVon = null;
                        _SubItem.EintragBis = null;
                    }
                }
                else if (SummenSaldenViewModel.SummenFunctions.Contains(_EditedRow.FunktionChange))
                {
                    if (_EditedRow.SubItems.Any(x => !x.EintragVon.HasValue || !x.EintragBis.HasValue))
                        return;

                    foreach (var _SubItem in _EditedRow.SubItems)
                    {
                        _SubItem.KontoVon = null;
                        _SubItem.KontoBis = null;
                    }
                }
                else
                {
                    // Any other function keeps only the first sub-item, with all four bounds
                    // cleared, and hands the rest to DelSubItem.
                    _EditedRow.SubItems.ElementAtOrDefault(0).KontoVon = null;
                    _EditedRow.SubItems.ElementAtOrDefault(0).KontoBis = null;

                    _EditedRow.SubItems.ElementAtOrDefault(0).EintragVon = null;
                    _EditedRow.SubItems.ElementAtOrDefault(0).EintragBis = null;

                    foreach (var _Item in _EditedRow.SubItems.Skip(1))
                    {
                        _EditedRow.DelSubItem(_Item);
                    }
                }

                // Pending removals and additions are applied to the context only now. New entries
                // are tied to the loaded BWA through BWAID.
                foreach (var _SubItem in _EditedRow.ToDelItems)
                {
                    this.db.KontenBWAEintraege.Remove(_SubItem);
                }
                foreach (var _SubItem in _EditedRow.ToAddItems)
                {
                    _SubItem.BWAID = ViewModel.BWA.ID;
                    this.db.KontenBWAEintraege.Add(_SubItem);
                }

                // After a successful save the pending lists are emptied, so a later edit does not
                // apply them again.
                if (this.SavePage(false, false))
                {
                    _EditedRow.ToDelItems.Clear();
                    _EditedRow.ToAddItems.Clear();
                    _EditedRow.IsInEditmode = false;

                    // _Rows works as a queue, and Updated records the rows already reached. Each
                    // dequeued row has its cached _Summe cleared. Then every sum row whose entry
                    // range covers that row's Nummer is queued. For example, after editing row 4,
                    // a row 10 summing entries 1..5 is queued, and after it a row 12 summing
                    // 10..10.
                    List<SummenSaldenViewModel.BWARow> _Rows = new List<SummenSaldenViewModel.BWARow>() { _EditedRow };
                    List<SummenSaldenViewModel.BWARow> Updated = new List<SummenSaldenViewModel.BWARow>() { _EditedRow };

                    while (_Rows.Any())
                    {
                        var _Row = _Rows.First();
                        _Rows.RemoveAt(0);

                        _Row._Summe = null;
                        Updated.Add(_Row);

                        _Rows.AddRange(this.ViewModel.Rows.Where(x => SummenSaldenViewModel.SummenFunctions.Contains(x.FunktionChange) && !Updated.Contains(x) && x.SubItems.Any(y => (y.EintragVon.HasValue && y.EintragBis.HasValue) && (y.EintragVon.Value <= _Row.Nummer && y.EintragBis.Value >= _Row.Nummer))));
                    }

                    // Notifications are raised only after every affected cache is cleared, so a
                    // recomputed sum never reads a stale dependent value.
                    foreach (var _Row in Updated)
                    {
                        _Row.Changed("Summe");
                    }

                    e.Close();
                    e.DataContext = null;
                }
                else
                {
                    // If the save fails, the context changes are reversed: deleted entries are
                    // re-added and added ones removed. The pending lists and the open dialog stay
                    // as they were, so pressing OK again retries the same change.
                    foreach (var _SubItem in _EditedRow.ToDelItems)
                    {
                        this.db.KontenBWAEintraege.Add(_SubItem);
                    }
                    foreach (var _SubItem in _EditedRow.ToAddItems)
                    {
                        this.db.KontenBWAEintraege.Remove(_SubItem);
                    }
                }
            }
        }

        // --- Baseclass Overrides ---
        // Aktions-Menü erstellen
        protected override void ActivateActionMenu()
		{
			// The menu gets three items: save and close, cancel, and the expert command.
			base.AddMenuItem(this.CloseAndSaveActionMenu, "Speichern & schließen", BasePageCore.Icons.Save, false, BasePageCore.IconColors.Transparent, BasePageCore.IconColors.Dark, false);
			base.AddMenuItem(this.CancelActionMenu, "Abbrechen", BasePageCore.Icons.Cancel, false, BasePageCore.IconColors.Transparent, BasePageCore.IconColors.Dark, false);
            base.AddMenuItem(SummenSaldenPage.EditBWACommand, "BWA konfigurieren (Expertenmodus)", BasePageCore.Icons.Filter1, true, BasePageCore.IconColors.Standard, BasePageCore.IconColors.Dark, false);
        }

		// Daten laden
		protected override bool LoadDataAsyncBegin(object Argument)
		{
            ViewModel.SetBusy("Grunddaten werden abgerufen...");
            // Jahre is cleared before each load so that a reload does not list fiscal years twice.
            this.ViewModel.Jahre.Clear();
            return true;
		}
		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
		{
			RenewContext(worker);
            // The view model shares the context renewed for this worker.
            ViewModel.db = this.db;

            // Before each query the page size doubles until it reaches 1000 or more, giving
            // batches of 100, 200, 400, 800 and then 1600 each time. A pass ends when a batch
            // returns fewer rows than requested, or when cancellation is seen.
            int _Take = 50;
            int _Count = 0;
            int _CurrentCount = 0;

            do
            { 
                if (_Take < 1000)
                    _Take *= 2;

                // Every query runs under dbLock, and cancellation is checked inside the lock
                // before the context is touched.
                lock (this.dbLock)
                {
                    if (worker.CancellationPending)
                        break;

                    // The query materialises the client's undeleted BWAs whose fiscal year is also
                    // undeleted. Only the number of rows returned is kept, and that number drives
                    // the paging.
                    _CurrentCount = db.KontenBWA
                            .Where(b => b.TechDaten.Geloescht == false && b.Wirtschaftsjahre.TechDaten.Geloescht == false && b.Wirtschaftsjahre.MandantID == Priletra.life.Identity.IdentityManager.ClientId)
                            .OrderBy(b => b.Bezeichnung).Skip(_Count).Take(_Take)
                            .ToArray().Length;
                }

                _Count += _CurrentCount;
            }
            while (_CurrentCount == _Take);

            // The counters are reset so each pass starts again from the first page size and
            // offset.
            _Take = 50;
            _CurrentCount = 0;
            _Count = 0;

            do
            {
                if (_Take < 1000)
                    _Take *= 2;

                lock (this.dbLock)
                {
                    if (worker.CancellationPending)
                        break;

                    // Entries are ordered by EintragNr with ID as a tie-breaker, so that Skip and
                    // Take give consistent pages.
                    _CurrentCount = db.KontenBWAEintraege
                            .Where(b => b.TechDaten.Geloescht == false && b.BWA.TechDaten.Geloescht == false && b.BWA.Wirtschaftsjahre.TechDaten.Geloescht == false && b.BWA.Wirtschaftsjahre.MandantID == Priletra.life.Identity.IdentityManager.ClientId)
                            .OrderBy(b => b.EintragNr).ThenBy(b => b.ID).Skip(_Count).Take(_Take)
                            .ToArray().Length;
                }

                _Count += _CurrentCount;
            }
            while (_CurrentCount == _Take);

            _Take = 50;
            _CurrentCount = 0;
            _Count = 0;

            do
            {
                if (_Take < 1000)
                    _Take *= 2;

                IEnumerable<Wirtschaftsjahre> _Array;

                lock (this.dbLock)
                {
                    if (worker.CancellationPending)
                        break;

                    _Array = db.Wirtschaftsjahre
                            .Where(j => j.TechDaten.Geloescht == false && j.MandantID == Priletra.life.Identity.IdentityManager.ClientId)
                            .OrderBy(j => j.Bezeichnung).Skip(_Count).Take(_Take)
                            .ToArray();
                }

                // Each fiscal year is reported as progress data with percentage 0, which
                // LoadDataAsyncPartial picks up.
                foreach (var item in _Array)
                {
                    // This break leaves only the foreach. The outer loop stops at its next
                    // cancellation check inside the lock.
                    if (worker.CancellationPending)
                        break;
                    worker.ReportProgress(0, (item as Wirtschaftsjahre));
                }

                _CurrentCount = _Array.Count();
                _Count += _CurrentCount;
            }
            while (_CurrentCount == _Take);

			// No result object is returned, because fiscal years reach the page only through
			// progress reports.
			return null;
		}
		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
            // Payloads of any other type are ignored.
            if (PartialLoadedData is Wirtschaftsjahre)
            {
				this.ViewModel.Jahre.Add((Wirtschaftsjahre)PartialLoadedData);
            }
        }
		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
            if (Exception != null)
            {
                // Retry returns false, and Cancel clears the busy indicator and returns true.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Cancel:
                        ViewModel.ClearBusy();
                        return true;
                    case MsgResult.Retry:
                        return false;
                    default:
                        return true;
                }
            }

            // The busy indicator is cleared only for a load that was not canceled.
            if (!Canceled)
                ViewModel.ClearBusy();

            return true;

        }

		// Daten speichern
		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			// Saving repeats until it returns. After an error, Ignore counts as saved, Cancel as
			// not saved, and any other answer loops to try again.
			while (true)
			{
				ViewModel.SetBusy("Speichere Daten...");
				try
				{
                    ViewModel.ClearBusy();
                    return true;
				}
				catch(Exception ex)
				{
					ViewModel.ClearBusy();

					switch (Raldero.Components.Dialogs.Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortTryIgnore, MsgIcons.Error, MsgResult.Cancel, ex))
					{
						case MsgResult.Ignore: return true;
						case MsgResult.Cancel: return false;
						default: continue;
					}
				}
			}
		}

		// Druck
		public override void Print(bool Preview, bool Design) { }

	}
}
