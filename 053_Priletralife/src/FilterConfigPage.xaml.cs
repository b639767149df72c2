/*
 * Lets the user edit one kind of category list (address books, participant groups, process
 * categories or markings), chosen by the filter type given to the constructor and limited to the
 * current client unless the global flag is set. The constructor stores type and flag in a
 * FilterConfigViewModel. RefreshData packs them into an object array, and LoadDataAsync unpacks it
 * on a background worker and reads rows in chunks of 100. Each row is reported as partial data,
 * and LoadDataAsyncPartial appends it to ViewModel.Einträge. The Add and Delete commands write to
 * db at once, while edits to existing rows are stored by SaveData. NavigatedTo swaps in a new view
 * model when the page is reopened with different parameters.
 */
using Microsoft.Win32;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.Navigator;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Raldero.Types.Enums;
using Priletra.life.Identity;
using Priletra.life.Interfaces;
using Priletra.life.Reporting;
using Raldero.Components.Editors;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    public partial class FilterConfigPage : BasePage
    {
        /// <summary>
        /// Holds _FilterType and _IsGlobalFilter, which every command, loader and menu method
        /// branches on. NavigatedTo can replace this instance, so code should read the field each
        /// time rather than keep a copy.
        /// </summary>
        private FilterConfigViewModel ViewModel;

        public FilterConfigPage(Type FilterType, bool GlobalFilter)
            : base()
        {
            InitializeComponent();

            // Any subclass of FilterCategoriesBase passes, and EntryCategories passes by exact
            // type. FilterCategoriesBase itself fails IsSubclassOf and is rejected.
            if (!FilterType.IsSubclassOf(typeof(FilterCategoriesBase)) && FilterType != typeof(EntryCategories))
                throw new ArgumentException("The Filtertype must inherits from FilterCatogeriesBase", "FilterType");

            ViewModel = new FilterConfigViewModel(FilterType, GlobalFilter);
            DataContext = ViewModel;

            // GetTitle returns null for any type it does not list, so a valid subclass without a
            // title makes the page close itself straight after construction.
            Title = GetTitle(FilterType);
            if (Title == null)
                ClosePage(true);
        }


        /// <summary>
        /// Rights for this page are always scoped to the Mandant, whatever ChangeRights says.
        /// </summary>
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return  PageRightZuständigkeitart.Mandant;
        }

        /// <summary>
        /// Static form that gives the same Mandant scope without an instance, ignoring both
        /// arguments.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Mandant;
        }

        /// <summary>
        /// Matches by exact type equality, so a subclass of one of these types also gets null.
        /// </summary>
        public static string GetTitle(Type FilterType)
        {
            if (FilterType == typeof(Kontaktefilter))
                return "Adressbücher konfigurieren";
            else if (FilterType == typeof(Teilnehmerfilter))
                return "Teilnehmergruppen konfigurieren";
            else if (FilterType == typeof(Vorgangsfilter))
                return "Vorgangskategorien konfigurieren";
            else if (FilterType == typeof(Bausteinfilter))
                return "Berichtsmodulkategorien konfigurieren";
            else if (FilterType == typeof(EntryCategories))
                return "Markierungen konfigurieren";

            return null;
        }

        /// <summary>
        /// Computed from the view model's type each time it is read; the setter discards any value.
        /// Returns null if read before the constructor has assigned ViewModel.
        /// </summary>
        public override string RightsTitle
        {
            get
            {
                if (ViewModel != null)
                    return GetTitle(ViewModel._FilterType);

                return null;
            }
            set { }
        }

        /// <summary>
        /// Returns an empty string, not null, both when ViewModel is unset and for an unlisted
        /// type; assignments are ignored.
        /// </summary>
        public override string RightsDescription
        {
            get
            {
                if (ViewModel == null)
                    return "";

                if (ViewModel._FilterType == typeof(Kontaktefilter))
                    return "Dieser Programmbereich dient zum konfigurieren der Adressbücher";
                else if (ViewModel._FilterType == typeof(Teilnehmerfilter))
                    return "Dieser Programmbereich dient zum konfigurieren der Gruppen";
                else if (ViewModel._FilterType == typeof(Vorgangsfilter))
                    return "Dieser Programmbereich dient zum konfigurieren der Vorgangskategorien";
                else if (ViewModel._FilterType == typeof(EntryCategories))
                    return "Dieser Programmbereich dient zum konfigurieren der Markierungen";
                else if (ViewModel._FilterType == typeof(Bausteinfilter))
                    return "Dieser Programmbereich dient zum konfigurieren der Kategorien für Berichtsmodule";

                return "";
            }
            set { }
        }


        #region Commands

        /// <summary>
        /// Creates a new category of the current type with default name and colours, stores it
        /// immediately and selects it.
        /// </summary>
        public static RoutedCommand AddCommand = new RoutedCommand("Filter_ADD|Kategorie hinzufügen|fügt einen Eintrag hinzu", typeof(FilterConfigPage));
        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CommonEntityBase Kategory = null;

            if (ViewModel._FilterType == typeof(Kontaktefilter))
            {
                // The address book is always bound to the current client, even in global mode,
                // unlike a participant group.
                Kategory = new Kontaktefilter()
                {
                    MandantID = IdentityManager.ClientId
                };

                Kontaktefilter kat = (Kontaktefilter)Kategory;
                kat.Bezeichnung = "Neues Adressbuch";
                kat.KategorieArt = 12;
                // Puts the new entry after every non-deleted entry of this type that is visible in
                // the current scope. With visible orders 1, 2 and 5, the new book gets 6.
                kat.Reihenfolge = db.FilterCategoriesBase.OfType<Kontaktefilter>().Where(kat =>
                    kat.TechDaten.Geloescht == false && (ViewModel._IsGlobalFilter || kat.MandantID == null || kat.MandantID == IdentityManager.ClientId)).
                    Select(kat => kat.Reihenfolge).MaxSafe() + 1;
                kat.IstStandard = false;
                kat.Farbe = "#FF9ACCFF";
                kat.Schriftfarbe = "#FF000000";
            }
            else if (ViewModel._FilterType == typeof(Teilnehmerfilter))
            {
                Kategory = new Teilnehmerfilter();
                Teilnehmerfilter kat = (Teilnehmerfilter)Kategory;
                // A global participant group keeps a null MandantID, and the loader's MandantID ==
                // null test then shows it to every client.
                if (ViewModel._IsGlobalFilter == false)
                    kat.MandantID = IdentityManager.ClientId;
                kat.Bezeichnung = "Neue TeilnehmerGruppe";
                kat.Reihenfolge = db.FilterCategoriesBase.OfType<Teilnehmerfilter>().Where(kat =>
                   kat.TechDaten.Geloescht == false && (ViewModel._IsGlobalFilter || kat.MandantID == null || kat.MandantID == IdentityManager.ClientId)).
                   Select(kat => kat.Reihenfolge).MaxSafe() + 1;
                kat.IstStandard = false;
                kat.Farbe = "#FF9ACCFF";
                kat.Schriftfarbe = "#FF000000";
            }
            else if (ViewModel._FilterType == typeof(Vorgangsfilter))
            {
                Kategory = new Vorgangsfilter()
                {
                    MandantID = IdentityManager.ClientId
                };
                Vorgangsfilter kat = (Vorgangsfilter)Kategory;
                kat.Bezeichnung = "Neue Kategorie";
                kat.Reihenfolge = db.FilterCategoriesBase.OfType<Vorgangsfilter>().Where(kat =>
                   kat.TechDaten.Geloescht == false && (ViewModel._IsGlobalFilter || kat.MandantID == null || kat.MandantID == IdentityManager.ClientId)).
                   Select(kat => kat.Reihenfolge).MaxSafe() + 1;
                kat.IstStandard = false;
                kat.Farbe = "#FF9ACCFF";
                kat.Schriftfarbe = "#FF000000";
            }
            else if (ViewModel._FilterType == typeof(EntryCategories))
            {
                // Markings are always client-bound, get every Programm flag switched on and get no
                // Reihenfolge, because the loader sorts them by Bezeichnung.
                Kategory = new EntryCategories()
                {
                    MandantID = IdentityManager.ClientId
                };
                EntryCategories kat = (EntryCategories)Kategory;
                kat.Bezeichnung = "Neue Markierung";
                kat.ProgrammAce = true;
                kat.ProgrammDokumente = true;
                kat.ProgrammFinanzen = true;
                kat.ProgrammNote = true;
                kat.ProgrammOrganisation = true;
                kat.ProgrammQualifizierung = true;
                kat.ProgrammWorx = true;
                kat.Farbe = "#FF9ACCFF";
            }

            // FilterCategoriesBase subclasses and EntryCategories live in separate entity sets, so
            // the entity's runtime kind picks the set.
            if (Kategory is FilterCategoriesBase)
                db.FilterCategoriesBase.AddObject((FilterCategoriesBase)Kategory);
            else
                db.EntryCategories.AddObject((EntryCategories)Kategory);

            // DetectChanges runs before SaveData so the property values set above are included.
            // The row is stored now, not when the page is saved.
            db.DetectChanges();
            db.SaveData();
            // The entry is added to the list only after the save, and selecting it moves the
            // editor to the new row.
            ViewModel.Einträge.Add(Kategory);

            ViewModel.SelectedEntry = Kategory;
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding is always allowed, with no check on selection or rights.
            e.CanExecute = true;
        }



        /// <summary>
        /// Deletes the selected category, but refuses while any links still point to it; otherwise
        /// the row is only flagged as deleted.
        /// </summary>
        public static RoutedCommand DelCommand = new RoutedCommand("Filter_DEL|Kategorie löschen|löscht einen Eintrag", typeof(FilterConfigPage));
        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Captured before the dialogs, because SelectedEntry is reassigned at the end.
            CommonEntityBase Selected = ViewModel.SelectedEntry;

            int Count = 0;

            if (ViewModel._FilterType == typeof(Kontaktefilter))
            {
                // For address books, only links whose contact is not deleted count, so a book
                // referenced only by deleted contacts can be removed.
                int ID = ((Kontaktefilter)ViewModel.SelectedEntry).ID;
                Count = db.KontaktefilterReg.Where(f => f.KategorieID == ID && f.Kontakt.TechDaten.Geloescht == false).CountSafe();
            }
            else if (ViewModel._FilterType == typeof(Teilnehmerfilter))
            {
                int ID = ((Teilnehmerfilter)ViewModel.SelectedEntry).ID;
                Count = db.TeilnehmerfilterReg.Where(f => f.KategorieID == ID).CountSafe();
            }
            else if (ViewModel._FilterType == typeof(Vorgangsfilter))
            {
                int ID = ((Vorgangsfilter)ViewModel.SelectedEntry).ID;
                Count = db.VorgangsfilterReg.Where(f => f.VorgangsfilterID == ID).CountSafe();
            }
            else if (ViewModel._FilterType == typeof(EntryCategories))
            {
                int ID = ((EntryCategories)ViewModel.SelectedEntry).ID;
                Count = db.EntryBaseCategoryLinks.Where(f => f.CategoryID == ID).CountSafe();
            }
            else
                throw new Exception("The FilterCategories type " + ViewModel._FilterType.ToString() + " is not implemented.");

            // Any remaining link blocks the delete and shows the link count; the confirmation is
            // asked only when the count is 0.
            if (Count > 0)
            {
                Msg.Show("Eintrag löschen",
                         "Löschen nicht möglich",
                         "Der ausgewählte Eintrag kann nicht gelöscht werden da noch " + Count + " Einträge mit ihm verknüpft sind.",
                         MsgButtons.OK, MsgIcons.Error, MsgResult.None);
            }
            else if (Msg.Show("Eintrag löschen", "Löschen bestätigen", "Möchten Sie den ausgewählten Eintrag wirklich löschen?", MsgButtons.YesNo, MsgIcons.Attention, MsgResult.None) == MsgResult.Yes)
            {
                if (Selected is FilterCategoriesBase)
                {
                    FilterCategoriesBase Deleted = (FilterCategoriesBase)Selected;
                    // Soft delete: the row stays in the database with its TechDaten flags set, and
                    // every loader and Reihenfolge query skips it through Geloescht == false.
                    Deleted.TechDaten.Geloescht = true;
                    Deleted.TechDaten.GeloeschtDatum = DateTime.Now;
                    Deleted.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;

                    // Closes the gap in Reihenfolge among the loaded entries. Deleting order 3 out
                    // of 1..5 turns 4 and 5 into 3 and 4; the deleted entry keeps its own value.
                    foreach (FilterCategoriesBase i in ViewModel.Einträge.OfType<FilterCategoriesBase>())
                        if (i.Reihenfolge > Deleted.Reihenfolge)
                            i.Reihenfolge--;
                }
                else if (Selected is EntryCategories)
                {
                    // Markings have no order to renumber, because they are listed by name.
                    TechDatenType Freigabe = ((EntryCategories)Selected).TechDaten;
                    Freigabe.Geloescht = true;
                    Freigabe.GeloeschtDatum = DateTime.Now;
                    Freigabe.GeloeschtUser = MainModule.ActUser.Acronym;
                }

                // Saves the soft delete at once. Removing the entry then selects the first
                // remaining one, or null when the list is empty, which disables Delete.
                db.SaveData();

                ViewModel.Einträge.Remove(Selected);
                ViewModel.SelectedEntry = ViewModel.Einträge.FirstOrDefault();
            }
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Delete needs a selection; ViewModel is checked too, because CanExecute can be
            // queried while no view model is set.
            e.CanExecute = ViewModel != null && ViewModel.SelectedEntry != null;
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Runs when a property of a ComboBoxEdit changes. For an address book it disables that
        /// editor once any KontaktefilterReg row uses the book, counting links to deleted contacts
        /// too, unlike the delete check.
        /// </summary>
        private void DataChangedItem(object sender, DependencyPropertyChangedEventArgs e)
        {
            ComboBoxEdit Item = (ComboBoxEdit)sender;

            if (Item.DataContext != null && ViewModel._FilterType == typeof(Kontaktefilter) && (Item.DataContext is Kontaktefilter))
            {
                int KatID = ((Kontaktefilter)Item.DataContext).ID;

                Item.IsEnabled = !db.KontaktefilterReg.OfType<KontaktefilterReg>().Where(kreg => kreg.KategorieID == KatID).AnySafe();
            }
        }

        protected override Boolean LoadDataAsyncBegin(object Argument)
        {
            // Runs before the worker starts: shows the busy text and empties the list, so a reload
            // does not append duplicates.
            ViewModel.SetBusy("Kategorien werden abgerufen...");
            ViewModel.Einträge.Clear();

            return true;
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // The context is renewed before any query, so the worker reads through a fresh db.
            RenewContext(worker);

            // Pages through the rows 100 at a time while a chunk comes back full. 250 rows give
            // chunks of 100, 100 and 50; exactly 200 rows need a third, empty query before the
            // loop stops.
            int skip = 0;
            // Argument must be the two-element array built by RefreshData: index 0 is the filter
            // type and index 1 is the global flag.
            Type FilterType = (Type)((object[])Argument)[0];
            bool IsGlobalFilter = (bool)((object[])Argument)[1];
            int? ActMandantID = IdentityManager.ClientId;

            IEnumerable<CommonEntityBase> objectsChunk;

            do
            {
                if (worker.CancellationPending) break;

                if (FilterType == typeof(Kontaktefilter))
                {
                    // Address books are limited to the category IDs the rights manager grants, and
                    // that ID list is fetched again for every chunk.
                    List<int> kIDs = ((Managers.Permissions.RightsGuard)MainWindow.PageManager.RightManager).GetKategorieIDs().ToList();
                    objectsChunk = db.FilterCategoriesBase.OfType<Kontaktefilter>().Where(f => kIDs.Contains(f.ID) && (f.TechDaten.Geloescht == false) &&
                                                                                              (IsGlobalFilter || f.MandantID == null || f.MandantID == ActMandantID)).
                                                                                    OrderBy(f => f.Reihenfolge).Skip(skip).Take(100).ToArraySafe();
                }
                else if (FilterType == typeof(Teilnehmerfilter))
                    objectsChunk = db.FilterCategoriesBase.OfType<Teilnehmerfilter>().Where(f => f.TechDaten.Geloescht == false &&
                                                                                             (IsGlobalFilter || f.MandantID == null || f.MandantID == ActMandantID)).
                                                                                    OrderBy(f=>f.Reihenfolge).Skip(skip).Take(100).ToArraySafe();
                else if (FilterType == typeof(Vorgangsfilter))
                    objectsChunk =  db.FilterCategoriesBase.OfType<Vorgangsfilter>().Where(f => f.TechDaten.Geloescht == false &&
                                                                                            (IsGlobalFilter || f.MandantID == null || f.MandantID == ActMandantID)).
                                                                                    OrderBy(f=>f.Reihenfolge).Skip(skip).Take(100).ToArraySafe();
                else if (FilterType == typeof(EntryCategories))
                    objectsChunk =  db.EntryCategories.OfType<EntryCategories>().Where(f => f.TechDaten.Geloescht == false && f.MandantID == IdentityManager.ClientId).
                                                OrderBy(f => f.Bezeichnung).Skip(skip).Take(100).ToArraySafe();
                else
                    throw new Exception("The FilterCategories type " + FilterType.ToString() + " is not implemented.");

                // The inner cancellation check only leaves this foreach; the check at the top of
                // the do loop then ends paging.
                foreach (CommonEntityBase E in objectsChunk)
                {
                    if (worker.CancellationPending) break;

                    // Each entity is reported as partial data with percentage 0, and
                    // LoadDataAsyncPartial adds such data to Einträge.
                    PartialdataLoaded(E, 0);
                }

                skip += 100;
            } while(objectsChunk.Count() == 100);

            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, Object PartialLoadedData, int PercentageLoaded)
        {
                // Einträge grows one entry at a time as the chunks arrive.
                ViewModel.Einträge.Add((CommonEntityBase)PartialLoadedData);
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, Object LoadedData, Exception Exception, bool Canceled)
        {
            // On a load error the user chooses: Retry returns false, and Cancel clears the busy
            // state and returns true.
            if (Exception != null)
            {
                MsgResult mr = Msg.Show(
                    Priletra.life.Resources.Strings.TopError,
                    Priletra.life.Resources.Strings.TopFehlerLaden,
                    Priletra.life.Resources.Strings.TextFehlerLaden, Raldero.Components.Dialogs.MsgButtons.RetryCancel, Raldero.Components.Dialogs.MsgIcons.Error,
                    Raldero.Components.Dialogs.MsgResult.Cancel, Exception);
                switch (mr)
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

            // Selects the first loaded entry, or null when nothing was loaded.
            ViewModel.SelectedEntry = ViewModel.Einträge.FirstOrDefault();

            ViewModel.ClearBusy();

            return true;
        }

        public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
        {
            // Any Argument passed in is discarded and replaced by the view model's type and flag,
            // the layout LoadDataAsync expects.
            Argument = new object[] { ViewModel._FilterType, ViewModel._IsGlobalFilter };

            return base.RefreshData(Argument, ForceRefresh);
        }

        protected override Boolean SaveData(Boolean Cancel, Boolean Closing = false)
        {
            try
            {
                // With Cancel set nothing is written and the method still returns true.
                if (Cancel == false)
                {
                    db.DetectChanges();

                    // Writes only when the context reports changes, for example edits made in the
                    // list after loading.
                    if (db.HasChanges(true))
                    {
                        db.SaveData();

                        // After a save, other views are told to refresh: process categories clear
                        // their cached listing, and address books mark KontaktePage for reload.
                        if (ViewModel._FilterType == typeof(Vorgangsfilter))
                            Listings.ClearCache(CachedListToClear.VorgängeKategorien);
                        else if (ViewModel._FilterType == typeof(Kontaktefilter))
                            MustReload(typeof(KontaktePage));
                    }
                }

                return true;
            }
            catch (Exception Ex)
            {
                // Ignore reports success without saving, and Cancel returns false. Retry, or any
                // other result, calls SaveData again with the same arguments, repeating until the
                // save succeeds or the user picks something else.
                switch(Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry,
                       Raldero.Components.Dialogs.MsgButtons.IgnoreCancelRetry, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Cancel, Ex))
                {
                    case MsgResult.Ignore:
                        return true;
                    case MsgResult.Cancel:
                        return false;
                    case MsgResult.Retry:
                    default:
                        return SaveData(Cancel, Closing);
                }
            }
        }


        #endregion

        #region Navigation
        public override void NavigatedTo(object[] Params)
        {
            //This methode is called from navigation system if the page is called from another page within the application

            if (Params.Length == 2)
            {
                // Starts from the current values; Init is set only when a parameter has the
                // expected type and differs. Calls with other than two parameters change nothing.
                Type FilterType = ((FilterConfigViewModel)ViewModel)._FilterType;
                bool IsGlobalFilter = ((FilterConfigViewModel)ViewModel)._IsGlobalFilter;
                //Evaluate needed reload
                if (Params[0] is Type && ((FilterConfigViewModel)ViewModel)._FilterType != (Type)Params[0])
                {
                    FilterType = (Type)Params[0];
                    Init = true;
                }
                if (Params[1] is bool && ((FilterConfigViewModel)ViewModel)._IsGlobalFilter != (bool)Params[1])
                {
                    IsGlobalFilter = (bool)Params[1];
                    Init = true;
                }

                //Reload with new Parameters
                if (Init)
                {

                    // The new view model is handed to DataContext and to the ViewModel
                    // resource.
                    ViewModel = new FilterConfigViewModel(FilterType, IsGlobalFilter);
                    DataContext = ViewModel;
                    ((ObjectDataProvider)FindResource("ViewModel")).ObjectInstance = ViewModel;
                }
            }
        }
        #endregion

        protected override void ActivateActionMenu()
        {
            // Save-and-close and cancel are always offered. Add and Delete appear only for address
            // books, markings and process categories.
            AddMenuItem(CloseAndSaveActionMenu, "Speichern & schließen", Icons.save_close, false);
            AddMenuItem(CancelActionMenu, "Abbrechen", Icons.close, false);

            if (ViewModel.IsKontakteFilter)
            {
                AddMenuItem(AddCommand, "Neues Adressbuch erstellen", Icons.addToList);
                AddMenuItem(DelCommand, "Adressbuch löschen", Icons.delete, false);
            }
            else if (ViewModel.IsMarkierung)
            {
                AddMenuItem(AddCommand, "Neue Markierung anlegen", Icons.addToList);
                AddMenuItem(DelCommand, "Markierung löschen", Icons.delete, false);
            }
            else if (ViewModel.IsVorgängeFilter)
            {
                AddMenuItem(AddCommand, "Neue Kategorie erstellen", Icons.addToList);
                AddMenuItem(DelCommand, "Kategorie löschen", Icons.delete, false);
            }
        }

        public override void MandantClosed()
        {
            // A client-specific list belongs to the client being closed, so the page closes. A
            // global list stays open.
            if (ViewModel._IsGlobalFilter == false)
                ClosePage(false);

            base.MandantClosed();
        }

        /// <summary>
        /// Printing is not supported; both flags are ignored.
        /// </summary>
        public override void Print(bool Preview, bool Design) { return; /*Nicht unterstützt */ }
    }
}
