/*
 * Lists update records from the database in a grid and lets the user add, copy, edit and delete
 * them through routed commands. The tab's EditMode records whether an entry is being added or
 * edited. Records load on a background worker in growing pages, and each one is handed through
 * PartialdataLoaded to LoadDataAsyncPartial, which appends it to the view model's Updates.
 * LoadDataAsyncBegin clears the list and suspends the grid, and LoadDataAsyncComplete resumes it.
 * Command handlers call SavePage and undo their own additions or deletions when it reports
 * failure. SaveData stamps Statusdatum on new entries and on entries whose status changed before
 * writing.
 */
using Raldero.Components.Dialogs;
using Raldero.Components.DoExGrid;
using Raldero.Components.UI;
using Priletra.Navigator;
using Priletra.life.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life
{
    public partial class UpdatesPage : BasePage
    {
        public static RoutedCommand OkCommand = new RoutedCommand();
        public static RoutedCommand CancelCommand = new RoutedCommand();
        public static RoutedCommand AddCommand = new RoutedCommand("ADDUPDATE|Update erstellen|erlaubt es ein Update zu erstellen", typeof(UpdatesPage));
        public static RoutedCommand CopyCommand = new RoutedCommand("COPYUPDATE|Update erstellen|erlaubt es ein Update zu erstellen", typeof(UpdatesPage));
        public static RoutedCommand EditCommand = new RoutedCommand("EDITUPDATE|Update bearbeiten|erlaubt es ein Update zu bearbeiten", typeof(UpdatesPage));
        public static RoutedCommand DelCommand = new RoutedCommand("DELUPDATE|Update entfernen|erlaubt es ein Update zu entfernen", typeof(UpdatesPage));

        readonly UpdatesPageViewModel ViewModel;

        public UpdatesPage()
        {
            InitializeComponent();

            BezField.GotFocus += new RoutedEventHandler(BezField_GotFocus);
            // Uses the view model instance declared as the "ViewModel" resource, so the code and
            // the XAML bindings share one object; FindResource throws if the key is missing.
            ViewModel = (UpdatesPageViewModel)FindResource("ViewModel");
        }
        /// <summary>Rückgabe der Zuständigkeitsart (bei Autostart)</summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            // Returns the same value whatever the page name or flag.
            return Raldero.Types.Enums.PageRightZuständigkeitart.AutostartPageGlobal;
        }

        /// <summary>Rückgabe der Zuständigkeitsart (bei Autostart)</summary>
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.AutostartPageGlobal;
        }

        public override void NavigatedTo(object[] Params)
        {
            base.NavigatedTo(Params);
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(this.CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.Close);

            AddMenuItem(AddCommand, "Update hinzufügen...", BasePageCore.Icons.Plus);
            AddMenuItem(EditCommand, "Update bearbeiten...", BasePageCore.Icons.Edit);
            AddMenuItem(CopyCommand, "Update duplizieren...", BasePageCore.Icons.Duplicate);
            AddMenuItem(DelCommand, "Update(s) löschen...", BasePageCore.Icons.Remove);
        }

        void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // In Add mode the new entry is attached to the context and the list before saving, so
            // the save writes it and the grid shows it.
            if (UpdateTab.EditMode == seltania.controlsWPF.EditModeEventArgs.Modes.Add)
            {
                db.PriletraInstallations.Add(ViewModel.SelectedUpdate.DbEntry);
                ViewModel.Updates.Add(ViewModel.SelectedUpdate);
            }
            // Leaving edit mode only after a successful save keeps the form open for another try
            // when saving fails.
            if (SavePage())
            {
                UpdateTab.EditMode = seltania.controlsWPF.EditModeEventArgs.Modes.None;
            } else
            {
                // Detaches the unsaved new entry again, so a failed add leaves neither a pending
                // insert nor an extra row.
                if (UpdateTab.EditMode == seltania.controlsWPF.EditModeEventArgs.Modes.Add)
                {
                    db.PriletraInstallations.Remove(ViewModel.SelectedUpdate.DbEntry);
                    ViewModel.Updates.Remove(ViewModel.SelectedUpdate);
                }
            }
        }
        void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A null selection makes the Produkt test false first, so the later unguarded
            // SelectedUpdate accesses are reached only when an update is selected.
            e.CanExecute = ((ViewModel!= null)
                &&(!string.IsNullOrWhiteSpace(ViewModel.SelectedUpdate?.Produkt))
                &&(!string.IsNullOrWhiteSpace(ViewModel.SelectedUpdate?.Bezeichnung))
                && (!ViewModel.SelectedUpdate.DownloadLoadingVM.IsBusy)
                && (!ViewModel.SelectedUpdate.DownloadLoadingVM2.IsBusy)
                && (!ViewModel.SelectedUpdate.CRCWarning)
            );
        }
        void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Edit mode discards the context's changes to the entry and reloads the view model
            // from it; in any other mode the entry was never attached, so dropping the selection
            // is enough.
            if (UpdateTab.EditMode == seltania.controlsWPF.EditModeEventArgs.Modes.Edit)
            {
                db.RejectChanges(ViewModel.SelectedUpdate.DbEntry);
                ViewModel.SelectedUpdate.Refresh();
            }
            else
            {
                ViewModel.SelectedUpdate = null;
            }
            this.UpdateTab.EditMode = seltania.controlsWPF.EditModeEventArgs.Modes.None;
        }
        void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Cancel stays disabled while either download is busy.
            e.CanExecute = (ViewModel?.SelectedUpdate != null) && (!ViewModel.SelectedUpdate.DownloadLoadingVM.IsBusy) && (!ViewModel.SelectedUpdate.DownloadLoadingVM2.IsBusy);
        }
        void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The new entry goes to the context only in OkCommandExecuted, so cancelling needs no
            // rollback. Build is month times 100 plus day, e.g. 14 March gives 314.
            ViewModel.SelectedUpdate = new UpdateViewModel()
            {
                DbEntry = new PriletraInstallations() { Freigabedatum = System.DateTime.Now },
                Parent = ViewModel,
                Version = new VersionType() { Major = 1, Minor = 0, Revision = 0, Build = System.DateTime.Now.Month * 100 + System.DateTime.Now.Day }
            };
            UpdateTab.EditMode = seltania.controlsWPF.EditModeEventArgs.Modes.Add;
        }
        void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        void CopyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Uses the update passed as parameter, else the selected one; CopyCommandCanExecute
            // disables the command when neither exists.
            var parent = (UpdateViewModel)e.Parameter;
            if (parent == null) parent = ViewModel?.SelectedUpdate;
            // Copies the source's fields into a new entity, so editing the copy does not touch the
            // original. MinVersion is rebuilt from its string form, giving the copy its own
            // version object. Statusdatum is copied but replaced by SaveData, because the copy is
            // saved as Added. The version keeps Major and Minor, raises Revision by one and uses
            // today's build, e.g. 2.3.4 copied on 14 March becomes 2.3.5.314.
            var original = parent.DbEntry;
            ViewModel.SelectedUpdate = new UpdateViewModel()
            {
                DbEntry = new PriletraInstallations()
                {
                    Beschreibung = original.Beschreibung,
                    BeschreibungUrl = original.BeschreibungUrl,
                    Bezeichnung = original.Bezeichnung,
                    DownloadCrc = original.DownloadCrc,
                    DownloadGröße = original.DownloadGröße,
                    DownloadHash = original.DownloadHash,
                    DownloadUrl = original.DownloadUrl,
                    DownloadUrlAlternativ = original.DownloadUrlAlternativ,
                    Freigabedatum = System.DateTime.Now,
                    KundenNr = original.KundenNr,
                    MinVersion = new VersionType(original.MinVersion.ToString()),
                    Modus = original.Modus,
                    MsiCommandLine = original.MsiCommandLine,
                    Priorität = original.Priorität,
                    Produkt = original.Produkt,
                    RequiredIDs = original.RequiredIDs,
                    Status = original.Status,
                    Statusdatum = original.Statusdatum,
                    Statusgrund = original.Statusgrund,
                    Version = new VersionType(original.Version.Major,original.Version.Minor,original.Version.Revision+1,System.DateTime.Now.Month * 100 + System.DateTime.Now.Day)
                }, Parent = ViewModel
            };
            UpdateTab.EditMode = seltania.controlsWPF.EditModeEventArgs.Modes.Add;
        }
        void CopyCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var parent = (UpdateViewModel)e.Parameter;
            if (parent == null) parent = ViewModel?.SelectedUpdate;
            e.CanExecute = parent != null;
        }
        void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The "UPLOAD" parameter starts the view model's upload and skips edit mode.
            if (e.Parameter?.ToString() == "UPLOAD")
            {
                ViewModel.StartUpload();
                return;
            }
            if (e.Parameter is UpdateViewModel)
            {
                ViewModel.SelectedUpdate = (UpdateViewModel)e.Parameter;
            }
            else
            {
                ViewModel.SelectedUpdate = ViewModel.SelectedUpdate;
            }
            this.UpdateTab.EditMode = seltania.controlsWPF.EditModeEventArgs.Modes.Edit;
        }
        void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (ViewModel?.SelectedUpdate != null);
        }
        void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Taken once, so the removal loop and the list or rollback loop below work on the same
            // items. The dialog defaults to No.
            var Selected = ViewModel.SelectedItems.ToArray();
            
            if(Msg.Show("Updates", "Updates löschen", $"Wollen Sie die ausgewählten Updates wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                foreach (var item in Selected)
                {
                    // Only marks the entities for deletion; rows leave the list after the save
                    // succeeds.
                    db.PriletraInstallations.Remove(item.DbEntry);
                }
                if (SavePage())
                {
                    foreach( var item in Selected) ViewModel.Updates.Remove(item);
                } 
                else
                {
                    // The object overload is needed: the entity overload leaves a Deleted entry as it is.
                    foreach (var item in Selected) db.RejectChanges((object)item.DbEntry);
                }
            }
        }
        void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var Selected = (UpdateViewModel)e.Parameter;
            if (Selected == null) Selected = ViewModel?.SelectedUpdate;
            e.CanExecute = (Selected != null);
        }

        /// <summary>Datenabruf starten</summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Updates werden abgerufen...");  //Busy-Anzeige einblenden

            // Clears the selection together with the list, so after a reload no earlier entry
            // stays selected.
            ViewModel.SelectedUpdate = null;
            ViewModel.Updates.Clear();    //Alte Daten löschen
            // Paired with EndDataUpdate in LoadDataAsyncComplete, which runs on every completion.
            DataListGrid.BeginDataUpdate();
            return true;
        }

        /// <summary>Daten im Hintergrund abrufen </summary>
        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);

            // The page size doubles before each query until it reaches 1000 or more: 100, 200,
            // 400, 800, then 1600 for every later page. A page shorter than the request ends the
            // loop. With 250 records, the pages hold 100 and 150. With exactly 300, a third query
            // returns 0 and stops it.
            int takesize = 50;
            int recordcount = 0;
            int offset = 0;
            do
            {
                if (takesize < 1000)
                    takesize *= 2;

                // Cancellation is checked before each query and before each item; a cancelled load
                // returns null with some rows already delivered.
                if (worker.CancellationPending)
                    return null;

                UpdateViewModel[] updates;
                // The query runs while holding dbLock, and the lock is released before items are
                // handed on. Handing them on never waits on the lock.
                using (dbLock.EnterScope())
                {
                    // Skip and Take apply after the ordering by lower-cased product name, so each
                    // page continues the sequence where the previous one stopped.
                    updates = db.PriletraInstallations
                        .OrderBy(x => x.Produkt.ToLower())
                        .Select(x => new UpdateViewModel { DbEntry = x })
                        .Skip(offset).Take(takesize)
                        .ToArray();
                }

                foreach (var item in updates)
                {
                    if (worker.CancellationPending)
                        return null;
                    // Parent is set here because the entries are built inside the query with only
                    // DbEntry set.
                    item.Parent = ViewModel;
                    //Zeilen dem Grid hinzufügen
                    PartialdataLoaded(item, 0);
                }

                recordcount = updates.Count();
                // Counting what was actually returned moves the offset correctly even for the
                // short last page.
                offset += recordcount;

            } while (recordcount == takesize);

            // The loaded items are delivered one by one through PartialdataLoaded, so no combined
            // result is returned.
            return null;
        }

        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Runs once for each item passed to PartialdataLoaded; anything other than an
            // UpdateViewModel fails the cast.
            ViewModel.Updates.Add((UpdateViewModel)PartialLoadedData);
        }

        /// <summary>Datenabruf freischalten</summary>
        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, System.Exception Exception, bool Canceled)
        {
            ViewModel.ClearBusy();//Busy-Anzeige beenden
            // Resumes the grid suspended by BeginDataUpdate in LoadDataAsyncBegin, also after an
            // error or cancellation.
            DataListGrid.EndDataUpdate();

            if (Exception != null)
            {
                // Only Retry returns false. Abort, Ignore or closing the dialog end the load,
                // keeping whatever rows already arrived.
                if (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Cancel, Exception) == MsgResult.Retry)
                {
                    return false;
                }
            }
            //Wenn true zurückgegeben wird, wird die Routine beendet (das grid ist schon wieder freigeschaltet)
            return true;
        }
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                try
                {
                    // With Cancel set, nothing is written and the call reports success.
                    if (!Cancel)
                    {
                        // DetectChanges runs first, so edits made through bindings show up as
                        // Modified entries before they are checked.
                        db.DetectChanges();
                        foreach (var entry in db.ObjectStateManager.GetObjectStateEntries(Microsoft.EntityFrameworkCore.EntityState.Modified | Microsoft.EntityFrameworkCore.EntityState.Added))
                        {
                            if ((entry.Entity is PriletraInstallations data))
                            {
                                // Statusdatum is set to now for new entries and for entries whose
                                // Status changed; other edits keep the stored date.
                                if((entry.State== Microsoft.EntityFrameworkCore.EntityState.Added) || (entry.GetModifiedPropertyNames().Contains(nameof(PriletraInstallations.Status)))){
                                    data.Statusdatum = System.DateTime.Now;
                                }
                            }
                        }
                        db.SaveChanges();
                    }
                    return true;
                }
                catch (System.Exception ex)
                {
                    // The result decides the outcome: Ignore reports success without saving,
                    // Cancel reports failure, and Retry repeats the whole attempt, including
                    // change detection and date stamping.
                    switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                        default: continue;
                    }
                }
            }
        }

        public override void Print(bool Preview, bool Design)
        {
        }

        public override object GetReturnValue()
        {
            // Returns the selected update, or null when nothing is selected.
            return ViewModel.SelectedUpdate;
        }
        private void BezField_GotFocus(object sender, RoutedEventArgs e)
        {
            // Prefills an empty name when a product is set and the version is above zero: product
            // plus major number plus "." plus minor. The major number is skipped if the product
            // already ends with it. For example, "Tool" with version 2.5 gives "Tool 2.5", and
            // "Tool 2" with version 2.5 also gives "Tool 2.5".
            if ((string.IsNullOrWhiteSpace(ViewModel.SelectedUpdate.Bezeichnung)) &&
                (!string.IsNullOrWhiteSpace(ViewModel.SelectedUpdate.Produkt)) &&
                (ViewModel.SelectedUpdate.Version> VersionType.Zero))
            {
                var major = " " + ViewModel.SelectedUpdate.Version.Major.ToString();
                ViewModel.SelectedUpdate.Bezeichnung = ViewModel.SelectedUpdate.Produkt + (ViewModel.SelectedUpdate.Produkt.EndsWith(major) ? "" : major) + "." + ViewModel.SelectedUpdate.Version.Minor.ToString();
            }
        }
    }
}
