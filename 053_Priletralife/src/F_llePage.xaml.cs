/*
 * Lists cases in a DevExpress grid, filtered by the current client, and lets the user add, open
 * and soft-delete them. LoadDataAsync runs on a BackgroundWorker and pages through the database in
 * growing chunks. Each row is reported to LoadDataAsyncPartial, which appends it to the observable
 * Fälle collection bound to the grid. Deletions only flag rows in the shared db context under
 * dbLock, and SaveData later writes them with SaveChanges. The optional exceptIds list is set by
 * the constructor or NavigatedTo. It chooses the load query and decides whether GetReturnValue
 * hands back one selected row or all of them.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Raldero.Components.Controls;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.Navigator;
using Priletra.connect.core;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using Priletra.life.Resources;
using Priletra.bamf.inge;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Priletra.life
{
    public partial class FällePage : BasePage
    {
        /// <summary>
        /// Null selects the broad query that also includes cases shared through MandantAccess. Any
        /// non-null value, even empty, restricts loading to the own client and makes GetReturnValue
        /// return the whole selection as a list.
        /// </summary>
        private IEnumerable<int> exceptIds;
        /// <summary>
        /// Aktiviert das Aktionsmenü
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, Strings.CloseAndSaveActionMenu, Icons.Save);
            AddMenuItem(CancelActionMenu, Strings.CancelActionMenu, Icons.Cancel);
            AddMenuItem(AddCommand, "Neuer Fall", Icons.Add, true);
            AddMenuItem(EditCommand, Strings.EditCommand, Icons.Edit, false, IconColors.Blue);
            AddMenuItem(DelCommand, Strings.DelCommand, Icons.Delete, false, IconColors.Red);
        }

        /// <summary>
        /// Returns Normal whatever page name or flag is passed.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Normal;
        /// <summary>
        /// Instance counterpart that likewise ignores ChangeRights and returns Normal.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Normal;

        #region Eigene Elemente

        /// <summary>
        /// Lightweight row projected from the case entity, so the grid does not hold tracked
        /// entities.
        /// </summary>
        public class SimpleFälle
        {
            /// <summary>
            /// Filled from the entity's reference numbers during projection; the indexer and the
            /// dynamic grid columns read it.
            /// </summary>
            public IEnumerable<Referenznummern> Referenznummern;

            /// <summary>
            /// Returns the value of the first non-deleted reference number whose ArtID matches, or
            /// null if there is none. For example, the dynamic column bound to "[7]" shows the
            /// first live number of kind 7.
            /// </summary>
            public string this[int ArtID] => Referenznummern
                .Where(r => r.ArtID == ArtID && !r.TechDaten.Geloescht)
                .Select(r => r.Wert)
                .FirstOrDefault();

            /// <summary>
            /// Reads the reference-number kind currently chosen in the shared static participant
            /// filter, so the result changes when that filter changes.
            /// </summary>
            public string GetActualReferenceNo()
            {
                return this[TeilnehmerFilter.TnFilterListe.RefNrArt.ID];
            }

            /// <summary>
            /// Label of the same filter-selected kind, matching GetActualReferenceNo.
            /// </summary>
            public string GetActualReferenceNoType()
            {
                return TeilnehmerFilter.TnFilterListe.RefNrArt.Bezeichnung;
            }

            public int ID { get; set; }
            public string Fallbezeichnung { get; set; }
            public string Bemerkungen { get; set; }
            public AdressenBase Adresse { get; set; }
            public TechDatenType TechDaten { get; set; }
        }

        #endregion

        /// <summary>
        /// Fälle, die auf dieser Seite angezeigt werden
        /// </summary>
        private readonly ObservableCollection<SimpleFälle> Fälle = [];

        /// <summary>
        /// Hinzufügen Befehl
        /// </summary>
        public static RoutedCommand AddCommand = new();
        /// <summary>
        /// Enabled only while a row is selected (see EditCommandCanExecute).
        /// </summary>
        public static RoutedCommand EditCommand = new();
        /// <summary>
        /// Enabled while at least one row is selected; acts on the whole selection.
        /// </summary>
        public static RoutedCommand DelCommand = new();

        #region Ereignishandler

        /// <summary>
        /// Wird aufgerufen, wenn auf das Symbol "Neu" gedrückt wird
        /// </summary>
        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Reloads the list only when the wizard dialog reports success; Cancel or close leaves
            // the grid as it is.
            if (new NeuerTeilnehmerWizardWindow(typeof(Fälle)).ShowDialog() == true)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Wird aufgerufen, wenn auf das Symbol "Neu" gedrückt wird
        /// </summary>
        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding does not depend on the selection, so it is permanently enabled.
            e.CanExecute = true;
        }

        /// <summary>
        /// Wird aufgerufen, wenn auf das Symbol "Bearbeiten" gedrückt wird.
        /// </summary>
        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // In modal use, editing means picking: the selection becomes the return value and no
            // navigation happens.
            if (IsModal)
            {
                ModalReturnValue = GetReturnValue();
                return;
            }
            // CanExecute keeps this non-null; only the focused row is opened, even with several
            // selected.
            var resultItem = DataListGrid.SelectedItem as SimpleFälle;
            var code = typeof(Content.Stammdaten.SdPersonPage);
            // Passes the case ID as the single navigation parameter and the case label as the page
            // caption.
            MainModule.NavigateTo(code,
                [resultItem.ID],
                resultItem.Fallbezeichnung);
        }

        /// <summary>
        /// Wird aufgerufen, wenn auf das Symbol "Bearbeiten" gedrückt wird.
        /// </summary>
        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Guards EditCommandExecuted, which dereferences the selected item without a null
            // check.
            e.CanExecute =
                DataListGrid.SelectedItem != null;
        }

        /// <summary>
        /// Wird aufgerufen, wenn auf das Symbol "Löschen" gedrückt wird.
        /// </summary>
        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var topic = "Fälle Löschen";
            var title = "Löschen bestätigen";
            var text = "Möchten sie die ausgewählten ";
            // The count shown in the confirmation is the full selection, matching the rows deleted
            // below.
            var count = DataListGrid.SelectedItems.Count;
            if (Msg.Show(topic, title, text + count + " Fälle wirklich Löschen?") == MsgResult.Yes)
            {
                // Copied to an array first, because removing rows from Fälle inside the loop
                // changes the grid's selection.
                var selected = DataListGrid.SelectedItems.OfType<SimpleFälle>().ToArray();
                foreach (var resultItem in selected)
                {
                    // Each item takes the lock separately, so a background load is blocked only
                    // for one item at a time.
                    lock (dbLock)
                    {
                        var t = new { FälleID = resultItem.ID };
                        // Excludes already-deleted rows. If another user removed the case
                        // meanwhile, nothing is flagged, but the row still leaves the list.
                        var FälleCollection = db.Fälle.Where(m => m.ID == t.FälleID && m.TechDaten.Geloescht == false).SingleOrDefault();
                        if (FälleCollection != null)
                        {
                            // Soft delete: the row stays in the database, only its TechDaten is
                            // flagged with time and user acronym. Nothing is written until
                            // SaveData calls SaveChanges.
                            var del = FälleCollection.TechDaten;
                            del.Geloescht = true;
                            del.GeloeschtDatum = DateTime.Now;
                            del.GeloeschtUser = MainModule.ActUser.Acronym;
                            var FälleAdr = db.PersonenAdressen;
                            // Address links are matched by PersonID equal to the case ID, and each
                            // live one gets the same deletion flag.
                            foreach (var FalAdr in FälleAdr.Where(adr => adr.PersonID == t.FälleID && adr.TechDaten.Geloescht == false).ToArray())
                            {
                                var delAdr = FalAdr.TechDaten;
                                delAdr.Geloescht = true;
                                delAdr.GeloeschtDatum = DateTime.Now;
                                delAdr.GeloeschtUser = MainModule.ActUser.Acronym;
                            }
                        }
                    }
                    // Removes the row from the bound collection so the grid updates at once,
                    // independent of whether a record was found.
                    Fälle.Remove(resultItem);
                }
            }
        }

        /// <summary>
        /// Wird aufgerufen, wenn auf das Symbol "Löschen" gedrückt wird.
        /// </summary>
        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Also checks the grid for null, since CanExecute can be queried before the grid
            // exists.
            e.CanExecute = (DataListGrid != null) && (DataListGrid.SelectedItems.Count > 0);
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // Refreshes the context before querying, using the worker passed in.
            RenewContext(worker);

            // Chunk size doubles before each query while below 1000: 100, 200, 400, 800, then
            // stays at 1600. With 350 cases, the first batch returns 100 rows at offset 0 and the
            // second returns 200 at 100. The third asks for 400 at 300, gets 50 and ends the loop.
            int chunk = 50;
            int current, last;
            last = 0;
            current = 0;
            do
            {
                if (chunk < 1000)
                    chunk *= 2;
                IEnumerable<object> data;
                // The database lock is held only while a batch is queried, not while its rows are
                // reported to the UI.
                using (dbLock.EnterScope())
                {
                    // Cancellation is checked before each query, so a cancelled load stops without
                    // another round trip.
                    if (worker.CancellationPending)
                        return null;
                    if (exceptIds == null)
                    {
                        // Cases of the own client, plus cases linked via a non-deleted
                        // MandantAccess entry for this client. That entry must have its UserID
                        // equal to the case ID and must be valid now, with open bounds treated as
                        // unlimited. Ordering by surname gives Skip/Take a consistent sequence
                        // across batches.
                        data = db.Fälle
                            .AsNoTracking()
                            .Where(Fälle => (Fälle.MandantID == IdentityManager.ClientId || db.MandantAccess.Where(m => m.MandantID == IdentityManager.ClientId && m.UserID == Fälle.ID && m.TechDaten.Geloescht == false && (m.Gültigkeit.Von == null || m.Gültigkeit.Von < DateTime.Now) && (m.Gültigkeit.Bis == null || m.Gültigkeit.Bis > DateTime.Now)).Any()) && Fälle.TechDaten.Geloescht == false)
                            .OrderBy(Fälle => Fälle.Name.Nachname)
                            .Select(Fälle => new SimpleFälle
                            {
                                ID = Fälle.ID,
                                Referenznummern = Fälle.Referenznummern,
                                Fallbezeichnung = Fälle.Fallbezeichnung,
                                Bemerkungen = Fälle.Bemerkungen,
                                Adresse = Fälle.Adressen.Where(a => a.TechDaten.Geloescht == false && a.IstHauptanschrift == true).FirstOrDefault(),
                                TechDaten = Fälle.TechDaten
                            })
                            .Skip(current)
                            .Take(chunk)
                            .ToArray();
                    }
                    else
                    {
                        // A non-empty list excludes its IDs. An empty list falls to the else
                        // branch, which applies the own-client filter without exclusion.
                        if (exceptIds.Any())
                        {
                            data = db.Fälle
                            .AsNoTracking()
                            .Where(Fälle => Fälle.MandantID == IdentityManager.ClientId && Fälle.TechDaten.Geloescht == false && exceptIds.Contains(Fälle.ID) == false)
                            .OrderBy(Fälle => Fälle.Name.Nachname)
                            .Select(Fälle => new SimpleFälle
                            {
                                ID = Fälle.ID,
                                Referenznummern = Fälle.Referenznummern,
                                Fallbezeichnung = Fälle.Fallbezeichnung,
                                Bemerkungen = Fälle.Bemerkungen,
                                Adresse = Fälle.Adressen.Where(a => a.TechDaten.Geloescht == false && a.IstHauptanschrift == true).FirstOrDefault(),
                                TechDaten = Fälle.TechDaten
                            })
                            .Skip(current)
                            .Take(chunk)
                            .ToArray();
                        }
                        else
                        {
                            data = db.Fälle
                            .AsNoTracking()
                            .Where(Fälle => Fälle.MandantID == IdentityManager.ClientId && Fälle.TechDaten.Geloescht == false)
                            .OrderBy(Fälle => Fälle.Name.Nachname)
                            .Select(Fälle => new SimpleFälle
                            {
                                ID = Fälle.ID,
                                Referenznummern = Fälle.Referenznummern,
                                Fallbezeichnung = Fälle.Fallbezeichnung,
                                Bemerkungen = Fälle.Bemerkungen,
                                Adresse = Fälle.Adressen.Where(a => a.TechDaten.Geloescht == false && a.IstHauptanschrift == true).FirstOrDefault(),
                                TechDaten = Fälle.TechDaten
                            })
                            .Skip(current)
                            .Take(chunk)
                            .ToArray();
                        }
                    }

                }
                // Each row is sent through ReportProgress, so LoadDataAsyncPartial adds it on the
                // UI thread. The percentage argument is always 0.
                foreach (var x in data)
                {
                    if (worker.CancellationPending)
                        return null;
                    worker.ReportProgress(0, x);
                }
                // A batch shorter than the requested chunk ends paging. A final batch of exactly
                // chunk rows costs one more query that returns nothing.
                last = data.Count();
                current += last;
            } while (last == chunk);

            // Rows have already been delivered one by one, so no aggregate result is returned.
            return null;
        }


        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Runs once per reported row; the cast relies on LoadDataAsync reporting only
            // SimpleFälle.
            Fälle.Add((SimpleFälle)PartialLoadedData);
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // On a load error the user may choose Abort or Ignore. Both only hide the busy
                // indicator; rows already added stay visible, and the method then reaches return
                // true.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden,
                Strings.TextFehlerLaden, MsgButtons.AbortIgnore, MsgIcons.Error, MsgResult.Abort, Exception))
                {
                    case MsgResult.Abort:
                    case MsgResult.Ignore:
                        {
                            BusyIndicator.IsBusy = false;
                        }
                        break;
                        return false;
                }
            }
            else
            {
                BusyIndicator.IsBusy = false;
            }

            return true;
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Clearing here prevents a reload from appending duplicates to rows from the previous
            // load.
            BusyIndicator.IsBusy = true;
            Fälle.Clear();
            return true;
        }

        #endregion Ereignishandler

        #region BasePage-Implementierung

        /// <summary>
        /// Initiiert den Druckvorgang der Seite
        /// </summary>
        /// <param name="Preview">Gibt an, ob der Bericht vor dem Druckvorgang angezeigt werden soll</param>
        /// <param name="Design">Gibt an, ob für den Bericht der Designer aufgerufen werden soll</param>
        public override void Print(bool Preview, bool Design)
        {
        }

        /// <summary>
        /// Initiiert den Speichervorgang der Seite
        /// </summary>
        /// <returns>Gibt true zurück, wenn die Seite geschlossen werden darf, ansonsten false.</returns>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Holds dbLock for the whole save-and-retry loop, so no delete or load batch can touch
            // the context meanwhile.
            lock (dbLock)
            {
                // The loop repeats only after a failed save when the dialog returns something
                // other than Ignore or Abort, such as Cancel. SaveChanges is then retried.
                while (true)
                {
                    BusyIndicator.BusyContent = Strings.BusySaveData;
                    BusyIndicator.IsBusy = true;
                    try
                    {
                        // With Cancel set, nothing is written, yet true is returned so the page
                        // may still close.
                        if (!Cancel)
                            db.SaveChanges();
                        BusyIndicator.IsBusy = false;
                        return true;
                    }
                    catch (Exception ex)
                    {
                        BusyIndicator.IsBusy = false;
                        switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle,
                            Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortIgnoreCancel, MsgIcons.Error, MsgResult.Abort, ex))
                        {
                            // Ignore accepts the failure and allows closing; pending changes stay
                            // in the context unsaved.
                            case MsgResult.Ignore:
                                return true;

                            // Abort keeps the page open by returning false.
                            case MsgResult.Abort:
                                return false;

                                break;
                        }
                    }
                }
            }
        }

        #endregion BasePage-Implementierung

        public FällePage()
        {
            // InitializeComponent must run first, because FindResource and DataListGrid depend on
            // the loaded XAML.
            InitializeComponent();
            ((CollectionViewSource)FindResource("FälleViewSource")).Source = Fälle;

            // Adds one grid column per reference-number kind marked IstPerson.
            foreach (var refnrart in Listings.ReferenzNrArten.Where(r => r.IstPerson))
            {

                // The binding "[" + ID + "]" targets the SimpleFälle indexer, so the column shows
                // that kind's number.
                var newColumn = new GridColumn
                {
                    Binding = new Binding("[" + refnrart.ID + "]"),
                    UnboundType= UnboundColumnType.String,
                    Header = refnrart.Bezeichnung,
                    Width = 120,
                };
                // Each inserted column goes just before the last existing column, so that column
                // stays at the end.
                DataListGrid.Columns.Insert(DataListGrid.Columns.Count - 1, newColumn);
            }
            // Null selects the broad query that includes shared cases.
            this.exceptIds = null;
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        public FällePage(IEnumerable<int> exceptIds) : this()
        {
            // Chains to the default constructor for grid setup, then stores the exclusion list.
            this.exceptIds = exceptIds;
        }

        /// <summary>
        /// Sets Init only when the filter really changes, so repeated navigation with the same
        /// parameters leaves the loaded list alone.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            // With no parameters, any previous exclusion list is dropped, returning to the broad
            // query.
            if (Params.Any() == false)
            {
                if (exceptIds != null)
                {
                    exceptIds = null;
                    Init = true;
                }
            }
            else
            {
                // The first parameter is cast to IEnumerable<int>, so callers must pass that type.
                if (exceptIds == null || !collectionEqual(exceptIds, (IEnumerable<int>)Params[0]))
                {
                    exceptIds = (IEnumerable<int>)Params[0];
                    Init = true;
                }
            }
        }

        /// <summary>
        /// Order-sensitive comparison: [1,2] and [2,1] count as different, so a reordered list
        /// triggers reinitialization.
        /// </summary>
        private bool collectionEqual(IEnumerable<int> list1, IEnumerable<int> list2) 
        {             
            // Comparing counts first ensures e2.MoveNext never runs past the end inside the loop.
            if (list1.Count() != list2.Count()) 
            {                 
                return false;             
            }             
            IEnumerator<int> e1 = list1.GetEnumerator();             
            IEnumerator<int> e2 = list2.GetEnumerator();             
            while (e1.MoveNext()) {                 
                e2.MoveNext();                 
                if (e1.Current != e2.Current) 
                {                     
                    return false;                 
                }             
            }             
            return true;         
        } 

        public override object GetReturnValue()
        {
            // Under an exclusion filter the page acts as a multi-picker and returns every selected
            // row as a list.
            if (exceptIds != null) 
            {
                return DataListGrid.SelectedItems.OfType<SimpleFälle>().ToList();
            }
            // Otherwise a one-element array holding the focused row, which is null if nothing is
            // selected.
            return new object[] { DataListGrid.SelectedItem as SimpleFälle };
        }
    }

}
