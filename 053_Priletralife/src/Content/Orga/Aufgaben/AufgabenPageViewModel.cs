/*
 * Loads action items into an observable list, shows them through a sorted and filtered collection
 * view, and lets the user add, edit and update them with write-permission checks. LoadData builds
 * the filter entries on the first load, then LoadDataAsync fetches responsibilities, runs the
 * derived class's LoadAction, wraps the models in view models and rebuilds the view. The selected
 * filter's predicate decides both what the view shows and whether an entry stays in Items after a
 * save. IsLoading stops view refreshes while a load runs, and every save goes through
 * View.SavePage against View.db.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Extensions;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Profiling.Views;
using Priletra.life.Content.Orga;
using Priletra.life.Content.Personen;
using Priletra.life.Content.Suche;
using Priletra.life.Content.Ziele;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.StoredProcedureClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Email;
using Priletra.life.Managers.Permissions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Ziele;

namespace Priletra.life.Content.Orga.Aufgaben {
    
    
    /// <summary>
    /// Derived classes supply Mode and LoadAction; everything else about loading, filtering and
    /// saving is shared here.
    /// </summary>
    public abstract class AufgabenPageViewModel : ListDataItemsViewModel<CustomHandlungsbedarfViewModel> {
        
        /// <summary>
        /// Must be set before any dialog or update runs, because both use View.db and
        /// View.SavePage.
        /// </summary>
        public AufgabenPage View;

        /// <summary>
        /// Replaced on every load with Mitarbeiter rows not flagged as deleted, keyed by their ID.
        /// </summary>
        internal Dictionary<int, NameType> CustomerNames;

        /// <summary>
        /// Passed to the entry dialog together with CancelDialogCommand; only an Id of
        /// MessageResult.OK leads to a save.
        /// </summary>
        internal UICommand OkDialogCommand;

        internal UICommand CancelDialogCommand;

        /// <summary>
        /// True for the whole of LoadData, so setting SelectedFilterItem during PrepareFilters does
        /// not call Refresh on an ItemCollectionView that is still null on the first load.
        /// </summary>
        internal bool IsLoading;

        public abstract AufgabenPageModes Mode { get; }

        public ObservableCollection<FilterEntryModel> FilterItems { get; private set; } = new ObservableCollection<FilterEntryModel>();

        /// <summary>
        /// Makes sure the filter entries are built and the default filter is chosen only once, not
        /// on every reload.
        /// </summary>
        internal bool IsFirstLoad = true;

        public AufgabenPageViewModel() {
            this.OkDialogCommand = new UICommand() {
                Id = MessageResult.OK,
                Caption = "Über_nehmen",
                IsCancel = false,
                IsDefault = true
            };
            this.CancelDialogCommand = new UICommand() {
                Id = MessageResult.Cancel,
                Caption = "Abbre_chen",
                IsCancel = true,
                IsDefault = false
            };
        }

        /// <summary>
        /// The order matters: sorting and filtering are attached before MoveCurrentToFirst, so the
        /// first current item is the first visible one under the active filter, and that item
        /// becomes SelectedItem.
        /// </summary>
        private void InitializeViewItems() {
            this.ItemCollectionView = this.InitializeItemCollectionView();
            this.InitializeSortDescriptions();
            this.InitializeFilterDescriptions();
            this.ItemCollectionView.MoveCurrentToFirst();
            this.SelectedItem = ItemCollectionView.CurrentItem as CustomHandlungsbedarfViewModel;
        }

        private void InitializeSortDescriptions() {
            // Sorts by the nested property path, so entries are ordered by their Handlungsbedarf
            // date, earliest first.
            this.ItemCollectionView.SortDescriptions.Add(new SortDescription("Handlungsbedarf.Datum", ListSortDirection.Ascending));
        }

        private void InitializeFilterDescriptions() {
            // Null items are hidden. Every other item is judged by the selected filter's
            // predicate, which is why PrepareFilters must set SelectedFilterItem before the first
            // view is built.
            this.ItemCollectionView.Filter = (x => {
                if ((x != null)) {
                    CustomHandlungsbedarfViewModel item = ((CustomHandlungsbedarfViewModel)(x));
                    return this.SelectedFilterItem.Predicate(item);
                }
                else {
                    return false;
                }
            });
        }

        /// <summary>
        /// The view wraps the current Items instance, so it has to be rebuilt whenever Items is
        /// replaced.
        /// </summary>
        private ICollectionView InitializeItemCollectionView() {
            System.Windows.Data.CollectionViewSource source = new System.Windows.Data.CollectionViewSource();
            source.Source = this.Items;
            return source.View;
        }

        public ICollectionView ItemCollectionView {
            get {
                return this.GetValue<ICollectionView>(nameof(ItemCollectionView));
            }
            set {
                this.SetValue(value, nameof(ItemCollectionView));
            }
        }

        /// <summary>
        /// Both flags depend only on the abstract Mode, so each derived page fixes them once.
        /// </summary>
        public bool ShowBezug => ((Mode == AufgabenPageModes.Customer) || (Mode == AufgabenPageModes.Overall));

        public bool ShowZuständigkeit => ((Mode == AufgabenPageModes.Tn) || (Mode == AufgabenPageModes.Overall));

        /// <summary>
        /// Visible only when this instance is a MaAufgabenPageViewModel.
        /// </summary>
        public Visibility ShowDataSourceVisibility => (this is MaAufgabenPageViewModel).ToVisibility();

        public FilterEntryModel SelectedFilterItem {
            get {
                return this.GetValue<FilterEntryModel>(nameof(SelectedFilterItem));
            }
            set {
                // When the value changes, EndDateChanged runs and re-applies the filter.
                this.SetValue(value, EndDateChanged, nameof(SelectedFilterItem));
            }
        }

        /// <summary>
        /// Refresh re-runs the filter lambda for every item with the newly selected predicate.
        /// </summary>
        private void EndDateChanged() {
            if ((this.IsLoading == false)) {
                this.ItemCollectionView.Refresh();
            }
        }

        /// <summary>
        /// DateTime.Now is read inside each lambda, so the limits are recomputed on every filter
        /// pass rather than fixed when the list is built. The two week entries use six and thirteen
        /// days after the date from DateTimeHelper.GetMondayDate.
        /// </summary>
        private void GenerateFilterItems() {
            this.FilterItems.Clear();
            this.FilterItems.Add(new FilterEntryModel("Flag100Template", "bis Heute", x => this.FilterUntil(x, DateTime.Now.Date)));
            this.FilterItems.Add(new FilterEntryModel("Flag80Template", "bis Morgen", x => this.FilterUntil(x, DateTime.Now.Date.AddDays(1))));
            this.FilterItems.Add(new FilterEntryModel("Flag60Template", "bis Übermorgen", x => this.FilterUntil(x, DateTime.Now.Date.AddDays(2))));
            this.FilterItems.Add(new FilterEntryModel("Flag40Template", "bis Ende der Woche", x => this.FilterUntil(x, DateTimeHelper.GetMondayDate(DateTime.Now).AddDays(6))));
            this.FilterItems.Add(new FilterEntryModel("Flag40Template", "bis Ende nächster Woche", x => this.FilterUntil(x, DateTimeHelper.GetMondayDate(DateTime.Now).AddDays(13))));
            this.FilterItems.Add(new FilterEntryModel("FlagWhiteTemplate", "Alle Handlungsbedarfe", x => this.FilterUntil(x, DateTime.MaxValue)));
            this.FilterItems.Add(new FilterEntryModel("FlagGreenTemplate", "Erledigte Handlungsbedarfe", this.FilterIsDone));
        }

        /// <summary>
        /// An entry without a date always passes the time test, and done entries always fail. For
        /// example, an open entry dated tomorrow is shown under "bis Morgen" and every later limit,
        /// but not under "bis Heute". An entry with status 2 is shown only under "Erledigte
        /// Handlungsbedarfe".
        /// </summary>
        private bool FilterUntil(CustomHandlungsbedarfViewModel Entry, DateTime EndDate) {
            bool timeResult = (Entry.Handlungsbedarf.Datum.HasValue == false) || (Entry.Handlungsbedarf.Datum.Value <= EndDate);
            bool statusResult = this.FilterIsDone(Entry);
            return (timeResult && (statusResult == false));
        }

        /// <summary>
        /// Only status 2 counts as done; a null status counts as open.
        /// </summary>
        private bool FilterIsDone(CustomHandlungsbedarfViewModel Entry) {
            if (Entry.Handlungsbedarf.Status.HasValue) {
                return (Entry.Handlungsbedarf.Status.Value == 2);
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Reloaded on every load and handed to each new CustomHandlungsbedarfViewModel.
        /// </summary>
        public ObservableCollection<object> Responsibilities {
            get {
                return this.GetValue<ObservableCollection<object>>(nameof(Responsibilities));
            }
            set {
                this.SetValue(value, nameof(Responsibilities));
            }
        }

        internal void StartAddEntryDialog(CustomHandlungsbedarfEditViewModel NewEntry) {
            this.StartEntryDialog(NewEntry, EditModes.Add);
        }

        internal void StartEditEntryDialog(CustomHandlungsbedarfEditViewModel EditEntry) {
            this.StartEntryDialog(EditEntry, EditModes.Edit);
        }

        /// <summary>
        /// Shows the dialog and saves only on OK. A new entity is added to View.db before SavePage.
        /// If the save fails, Items is left untouched.
        /// </summary>
        private void StartEntryDialog(CustomHandlungsbedarfEditViewModel Entry, EditModes EditMode) {
            bool IsEdit = (EditMode == EditModes.Edit);
            MessageResult result = (MessageResult)this.GetDialogService("EntryEditDialog").ShowDialog(new UICommand[] {
                    this.OkDialogCommand,
                    this.CancelDialogCommand}, IsEdit == false ? "Neue Aufgabe" : "Aufgabe ändern", Entry).Id;
            if ((result == MessageResult.OK)) {
                Priletra.life.data.EntityClasses.Aufgaben Aufgabe = Entry.Entry;
                if ((EditMode == EditModes.Add)) {
                    this.View.db.EntryBase.Add(Aufgabe);
                }
                bool saveResult = this.View.SavePage();
                if (saveResult) {
                    Entry.EnsureValues();
                    // After a successful save, the active predicate decides the list change. A new
                    // entry that matches is appended, and an edited entry that matches is updated
                    // in place. An edited entry that no longer matches is removed. A new entry
                    // that does not match is saved but not listed.
                    if (this.SelectedFilterItem.Predicate(Entry.EntryVM)) {
                        if ((EditMode == EditModes.Add)) {
                            this.Items.Add(new CustomHandlungsbedarfViewModel(this, this.Responsibilities) {
                                        Bezeichnung = Aufgabe.Beschreibung,
                                        ID = Aufgabe.ID,
                                        Instance = Aufgabe,
                                        TechDaten = Aufgabe.TechDaten,
                                        Handlungsbedarf = Aufgabe.Handlungsbedarf,
                                        Herkunft = HandlungsbedarfArten.Aufgabe
                                    });
                        }
                        else {
                            Entry.EntryVM.Bezeichnung = Aufgabe.Beschreibung;
                            Entry.EntryVM.ApplyChangedValues();
                        }
                    }
                    else if ((EditMode == EditModes.Edit)) {
                        this.Items.Remove(Entry.EntryVM);
                    }
                }
            }
        }

        /// <summary>
        /// Because the method is async void, the PermissionException is raised on the
        /// synchronization context and cannot be caught by the caller.
        /// </summary>
        internal async void UpdateHandlungsbedarf(CustomHandlungsbedarfViewModel Entry) {
            if (this.CheckWritePermission(Entry)) {
                // The entity is loaded lazily from View.db when the view model has no instance
                // yet, so the changed values have an entity to be written to.
                if ((Entry.Instance == null)) {
                    await Entry.LoadInstanceAsync(this.View.db);
                }
                Entry.ApplyChangedValues();
                bool saveResult = this.View.SavePage();
                // For example, an entry set to status 2 while a date filter is active drops out of
                // the list once the save succeeds.
                if ((saveResult && (this.SelectedFilterItem.Predicate(Entry) == false))) {
                    this.Items.Remove(Entry);
                }
            }
            else {
                string message = $"Sie sind nicht keine berechtigt diesen Handlungsbedarf zu ändern, da im entsprechenden Programmbereich keine Schreibberechtigung vorhanden ist.";
                throw new PermissionException(message);
            }
        }

        /// <summary>
        /// Maps the entry's origin to the write permission of the page that owns that kind of data.
        /// Ereignis, Foto, Kompetenzen, Zertifikate, Bewertungsskala and SkalenWert always return
        /// true, and any other value returns false.
        /// </summary>
        private bool CheckWritePermission(CustomHandlungsbedarfViewModel Entry) {
            switch (Entry.Herkunft) {
                case HandlungsbedarfArten.Aufgabe:
                    return PermissionManager.AllowWriteEntry<AufgabenPage>();
                case HandlungsbedarfArten.Kontakt:
                    return PermissionManager.AllowWriteEntry<KontaktePage>();
                case HandlungsbedarfArten.Ereignis:
                    return true;
                case HandlungsbedarfArten.Rolle:
                case HandlungsbedarfArten.Verhalten:
                case HandlungsbedarfArten.Interessen:
                case HandlungsbedarfArten.Eigenschaft:
                case HandlungsbedarfArten.Disposition:
                    return PermissionManager.AllowWriteEntry<ProfilingPage>();
                case HandlungsbedarfArten.Biografie:
                case HandlungsbedarfArten.Lebenssituation:
                    return PermissionManager.AllowWriteEntry<SozialanalysePage>();
                case HandlungsbedarfArten.Foto:
                    return true;
                case HandlungsbedarfArten.Zielvereinbarung:
                case HandlungsbedarfArten.Zielkorrektur:
                    return PermissionManager.AllowWriteEntry<ZielePage>();
                case HandlungsbedarfArten.Kompetenzen:
                    return true;
                case HandlungsbedarfArten.Bericht:
                case HandlungsbedarfArten.Zeugnis:
                    return PermissionManager.AllowWriteEntry<ZeugnisPage>();
                case HandlungsbedarfArten.Zertifikate:
                    return true;
                case HandlungsbedarfArten.Ergebnisse:
                    return PermissionManager.AllowWriteEntry<ErgebnissePage>();
                case HandlungsbedarfArten.Bewertungsskala:
                case HandlungsbedarfArten.SkalenWert:
                    return true;
                case HandlungsbedarfArten.Historie:
                    // Each Eintraege kind checks the permission of EintraegePage for its own entry
                    // type.
                    return PermissionManager.AllowWriteEntry<EintraegePage>(Eintragstypen.Historie);
                case HandlungsbedarfArten.Notiz:
                    return PermissionManager.AllowWriteEntry<EintraegePage>(Eintragstypen.Notiz);
                case HandlungsbedarfArten.Ereigniseintrag:
                    return PermissionManager.AllowWriteEntry<EintraegePage>(Eintragstypen.Ereigniseintrag);
                case HandlungsbedarfArten.Stichwort:
                    return PermissionManager.AllowWriteEntry<EintraegePage>(Eintragstypen.Stichwort);
                case HandlungsbedarfArten.Haltung:
                    return PermissionManager.AllowWriteEntry<EintraegePage>(Eintragstypen.Haltung);
                case HandlungsbedarfArten.Problem:
                    return PermissionManager.AllowWriteEntry<EintraegePage>(Eintragstypen.Problem);
                case HandlungsbedarfArten.Nachricht:
                    return PermissionManager.AllowWriteEntry<EintraegePage>(Eintragstypen.Nachricht);
                default:
                    return false;
            }
        }

        /// <summary>
        /// By default the first entry, "bis Heute", is selected; derived classes may override this
        /// to choose another filter.
        /// </summary>
        internal virtual void SetDefaultView() {
            this.SelectedFilterItem = this.FilterItems.First();
        }

        /// <summary>
        /// GenerateFilterItems has to run first, because First throws on an empty FilterItems.
        /// </summary>
        internal virtual void PrepareFilters() {
            this.GenerateFilterItems();
            this.SetDefaultView();
        }

        /// <summary>
        /// Load and save requests are always accepted.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data) {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data) {
            return true;
        }

        /// <summary>
        /// Runs on the thread pool through Task.Run, so implementations must not touch UI-bound
        /// objects.
        /// </summary>
        internal abstract HandlungsbedarfModel[] LoadAction();

        /// <summary>
        /// The busy message is shown for the whole load, and IsLoading is reset only after
        /// LoadDataAsync has finished.
        /// </summary>
        public override async void LoadData(LoadEventMessage data) {
            this.IsLoading = true;
            this.SetBusy("Aufgaben und Handlungsbedarfe werden abgerufen...");
            if (this.IsFirstLoad) {
                this.PrepareFilters();
                this.IsFirstLoad = false;
            }
            await this.LoadDataAsync(data);
            this.ClearBusy();
            this.IsLoading = false;
        }

        private async Task LoadDataAsync(LoadEventMessage data) {
            // Uses a fresh context just for this load, separate from View.db, and disposes it
            // asynchronously.
            await using (var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync))) {
                // Responsibilities are loaded first because CreateViewEntriesAsync passes
                // this.Responsibilities to every new entry.
                IEnumerable<object> responsibilities = await Task.Run(() => MainModule.Queries.QueryZuständigkeitenSmall(db, Identity.IdentityManager.ClientId));
                this.Responsibilities = new ObservableCollection<object>(responsibilities);

                // Daten laden
                HandlungsbedarfModel[] modelEntries = await Task.Run(this.LoadAction);

                // in ViewEntries konvertieren
                CustomHandlungsbedarfViewModel[] entries = await this.CreateViewEntriesAsync(modelEntries);

                // CustomerNames is assigned before ApplyReponsibilityDisplayText runs on the
                // entries.
                Dictionary<int, NameType> customerNames = await db.Mitarbeiter.AsNoTracking().Where(x => (x.TechDaten.Geloescht == false)).ToDictionaryAsync(x => x.ID, x => x.Name);
                this.CustomerNames = customerNames;

                foreach (CustomHandlungsbedarfViewModel e in entries) {
                    e.ApplyReponsibilityDisplayText();
                }

                // Replacing the collection orphans the old view, so InitializeViewItems must
                // follow.
                this.Items = new ObservableCollection<CustomHandlungsbedarfViewModel>(entries);

                // Sortieren, filtern...
                this.InitializeViewItems();
            }
        }

        /// <summary>
        /// The view-model constructors run on the thread pool, one per model.
        /// </summary>
        private Task<CustomHandlungsbedarfViewModel[]> CreateViewEntriesAsync(HandlungsbedarfModel[] data) {
            return Task.Run(() => data.Select(x => new CustomHandlungsbedarfViewModel(this, x, this.Responsibilities)).ToArray());
        }

        /// <summary>
        /// Nothing is written here; changes are saved through View.SavePage in the dialog and
        /// update methods.
        /// </summary>
        public override bool SaveData(SaveEventMessage data) {
            return true;
        }
    }
}
