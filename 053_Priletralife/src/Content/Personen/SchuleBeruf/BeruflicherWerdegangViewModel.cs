/*
 * Backs a page that lists four kinds of Berufsdaten entries for the active Teilnehmer
 * (Ausbildungen, Qualifikationen, Praktika and Werdegang) and lets the user add, edit, delete and
 * flag them. LoadData makes sure a parent Berufsdaten row exists, reads the non-deleted rows of
 * the four tables in one shared date order and wraps each row in its view model. Collection-change
 * handlers then keep the four Add...Visibility properties in step with whether each list has
 * entries. Commands pass through PermissionManager with the Permissions object captured in
 * LoadData. Add and edit share one edit dialog and a per-type save routine, delete confirms first
 * and marks rows through TechDaten.DeletedNow, and each of these writes opens its own short-lived
 * data context. SendEmaw turns linked Ausbildungen into KoopBetriebData records for an Emaw wizard
 * window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using DevExpress.Data.Filtering;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Personen.SchuleBeruf.Models;
using Priletra.life.Content.Personen.SchuleBeruf.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;
using Priletra.life.ViewModels;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Personen.SchuleBeruf
{
    /// <summary>
    /// Holds four independent lists that share one pattern. Each list has its own database set,
    /// view model type, save and delete routine, collection-change handler and visibility property.
    /// A fifth entry kind would need a branch in every type switch below.
    /// </summary>
    public class BeruflicherWerdegangViewModel : NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Assigned only in LoadData, by casting NavigationViewModel. Until then it holds null, and
        /// that null is what every PermissionManager call in the command handlers receives.
        /// </summary>
        private ISupportViewPermission Permissions;

        /// <summary>
        /// Every command is wired here. The two active-state commands also get CanExecute
        /// predicates, so the UI can disable them for entries that are not Ausbildung view models
        /// or are already in the target state.
        /// </summary>
        public BeruflicherWerdegangViewModel()
        {
            AddCommand = new RelayCommand<object>(AddCommandExecuted);
            EditCommand = new RelayCommand<IBerufsdaten>(EditCommandExecuted);
            DeleteCommand = new RelayCommand<IBerufsdaten>(DeleteCommandExecuted);
            SetActiveCommand = new RelayCommand<IBerufsdaten>(SetActiveCommandExecuted, SetActiveCommandCanExecute);
            SetInactiveCommand = new RelayCommand<IBerufsdaten>(SetInactiveCommandExecuted, SetInactiveCommandCanExecute);
        }

        #region Properties

        /// <summary>
        /// Replaced with a new collection on every LoadData. The CollectionChanged handler is
        /// attached to that new instance, so code must not cache the collection across loads.
        /// </summary>
        public ObservableCollection<IBerufsdaten> Ausbildungen
        {
            get => GetValue<ObservableCollection<IBerufsdaten>>();
            private set => SetValue(value);
        }

        /// <summary>
        /// Like Ausbildungen, this collection is rebuilt on each load. Its handler keeps
        /// AddQualifikationVisibility current.
        /// </summary>
        public ObservableCollection<IBerufsdaten> Qualifikationen
        {
            get => GetValue<ObservableCollection<IBerufsdaten>>();
            private set => SetValue(value);
        }

        /// <summary>
        /// Rebuilt on each load. Entries are added only by SavePraktikum for new items and removed
        /// only by the delete and missing-row paths.
        /// </summary>
        public ObservableCollection<IBerufsdaten> Praktika
        {
            get => GetValue<ObservableCollection<IBerufsdaten>>();
            private set => SetValue(value);
        }

        /// <summary>
        /// Holds BerufsdatenWerdegangViewModel instances typed as IBerufsdaten, so the shared
        /// commands can receive them.
        /// </summary>
        public ObservableCollection<IBerufsdaten> Werdegang
        {
            get => GetValue<ObservableCollection<IBerufsdaten>>();
            private set => SetValue(value);
        }

        /// <summary>
        /// Computed from Ausbildungen.Any() through ToVisibilityReverse, once in LoadData and again
        /// on every change to the list.
        /// </summary>
        public Visibility AddAusbildungVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        /// <summary>
        /// Follows Qualifikationen.Any() through ToVisibilityReverse. It is recomputed in
        /// QualifikationenCollectionChanged.
        /// </summary>
        public Visibility AddQualifikationVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        /// <summary>
        /// Follows Werdegang.Any() through ToVisibilityReverse. It is recomputed in
        /// WerdegangCollectionChanged.
        /// </summary>
        public Visibility AddWerdegangVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        /// <summary>
        /// Follows Praktika.Any() through ToVisibilityReverse. It is recomputed in
        /// PraktikaCollectionChanged.
        /// </summary>
        public Visibility AddPraktikumVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        #endregion


        protected override bool ChangeTrackingEnabled => true;

        #region Commands

        /// <summary>
        /// Takes an object rather than IBerufsdaten because AddCommandExecutedCore accepts either
        /// an existing entry or a type object as its parameter.
        /// </summary>
        public RelayCommand<object> AddCommand
        {
            get;
            set;
        }

        /// <summary>
        /// The work runs inside the delegate passed to ProtectView. It uses write access level L02
        /// and the same key string as edit and delete.
        /// </summary>
        private void AddCommandExecuted(object item)
        {
            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "39081A45-72A3-484E-99B9-3FCB131DADBD", Permissions, delegate
            {
                AddCommandExecutedCore(item);
            });
        }

        /// <summary>
        /// Works out which entry kind to create from the command parameter. An existing
        /// IBerufsdaten contributes its runtime type, and a TypeInfo is used as is (a runtime Type
        /// such as one from typeof is a TypeInfo, so it matches). Anything else, including null,
        /// returns without a dialog.
        /// </summary>
        private void AddCommandExecutedCore(object item)
        {
            Type type;
            if (item is IBerufsdaten berufsdaten)
                type = berufsdaten.GetType();
            else if (item is TypeInfo typeInfo)
                type = typeInfo;
            else
                return;

            IBerufsdaten berufsdatenTyp;
            // Matches only the simple class name, never the namespace. Passing an existing
            // Praktikum entry therefore yields a fresh, empty BerufsdatenPraktikumViewModel, not a
            // copy of that entry. A name outside the four cases throws
            // ArgumentOutOfRangeException.
            switch (type.Name)
            {
                case nameof(BerufsdatenAusbildungViewModel):
                    berufsdatenTyp = new BerufsdatenAusbildungViewModel();
                    break;
                case nameof(BerufsdatenPraktikumViewModel):
                    berufsdatenTyp = new BerufsdatenPraktikumViewModel();
                    break;
                case nameof(BerufsdatenQualifikationViewModel):
                    berufsdatenTyp = new BerufsdatenQualifikationViewModel();
                    break;
                case nameof(BerufsdatenWerdegangViewModel):
                    berufsdatenTyp = new BerufsdatenWerdegangViewModel();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The new view model still has ID 0, which is what EditItem uses to decide that it is
            // a new entry.
            EditItem(berufsdatenTyp);
        }

        public RelayCommand<IBerufsdaten> EditCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Guarded by the same access level and key as add and delete, so permission to write
        /// covers all three.
        /// </summary>
        private void EditCommandExecuted(IBerufsdaten item)
        {
            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "39081A45-72A3-484E-99B9-3FCB131DADBD", Permissions, delegate
            {
                EditItem(item);
            });
        }

        public RelayCommand<IBerufsdaten> DeleteCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Confirmation and deletion both run inside the permission delegate, so a denied check
        /// never shows the question.
        /// </summary>
        private void DeleteCommandExecuted(IBerufsdaten item)
        {
            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "39081A45-72A3-484E-99B9-3FCB131DADBD", Permissions, delegate
            {
                DeleteCommandExecutedCore(item);
            });
        }

        /// <summary>
        /// Each entry kind gets its own confirmation wording. Only a Yes answer makes result true,
        /// and an unknown type falls to the discard arm and yields false, so nothing is deleted.
        /// </summary>
        private void DeleteCommandExecutedCore(IBerufsdaten item)
        {
            var result = item switch
            {
                BerufsdatenAusbildungViewModel => Msg.Show("Berufsdaten löschen", "Ausbildung löschen?",
                    "Möchten Sie die ausgewählte Ausbildung wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question) ==
                                                  MsgResult.Yes,
                BerufsdatenPraktikumViewModel => Msg.Show("Berufsdaten löschen", "Praktikum löschen?",
                    "Möchten Sie das ausgewählte Praktikum wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question) ==
                                                 MsgResult.Yes,
                BerufsdatenQualifikationViewModel => Msg.Show("Berufsdaten löschen", "Berufliche Qualifikation löschen?",
                    "Möchten Sie die ausgewählte berufliche Qualifikation wirklich löschen?", MsgButtons.YesNo,
                    MsgIcons.Question) == MsgResult.Yes,
                BerufsdatenWerdegangViewModel => Msg.Show("Berufsdaten löschen", "Beruf löschen?",
                    "Möchten Sie den ausgewählten Beruf wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question) ==
                                                 MsgResult.Yes,
                _ => false
            };

            // DeleteItem sets the busy state and dispatches on type again. The type check is
            // therefore done twice, once for the wording here and once for the table there.
            if (result)
                DeleteItem(item);
        }

        public RelayCommand<IBerufsdaten> SetActiveCommand
        {
            get;
            set;
        }

        /// <summary>
        /// True only for an Ausbildung view model whose IstAktuell is false. Null and the other
        /// three entry kinds fail the pattern and disable the command.
        /// </summary>
        private bool SetActiveCommandCanExecute(IBerufsdaten item)
        {
            return item is BerufsdatenAusbildungViewModel { IstAktuell: false };
        }

        /// <summary>
        /// The cast relies on the item being an Ausbildung view model, which is what
        /// SetActiveCommandCanExecute checks. This command uses a different permission key and the
        /// ProtectCommand variant.
        /// </summary>
        private void SetActiveCommandExecuted(IBerufsdaten item)
        {
            PermissionManager.ProtectCommand("B32CEE25-9159-4828-9090-B5EA26C537F1", Permissions, delegate
            {
                // ToggleActiveAusbildung reads the entry's current IstAktuell to decide the
                // direction. SetActive and SetInactive differ only in their CanExecute predicates.
                ToggleActiveAusbildung((BerufsdatenAusbildungViewModel)item);
            });
        }

        public RelayCommand<IBerufsdaten> SetInactiveCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Mirror of SetActiveCommandCanExecute: true only for an Ausbildung view model whose
        /// IstAktuell is true.
        /// </summary>
        private bool SetInactiveCommandCanExecute(IBerufsdaten item)
        {
            return item is BerufsdatenAusbildungViewModel { IstAktuell: true };
        }

        /// <summary>
        /// Same permission key and same toggle routine as SetActiveCommandExecuted. An entry that
        /// is currently active gets cleared.
        /// </summary>
        private void SetInactiveCommandExecuted(IBerufsdaten item)
        {
            PermissionManager.ProtectCommand("B32CEE25-9159-4828-9090-B5EA26C537F1", Permissions, delegate
            {
                ToggleActiveAusbildung((BerufsdatenAusbildungViewModel)item);
            });
        }

        #endregion

        #region Events

        /// <summary>
        /// Always accepts the load request, so LoadData runs whenever the navigation base asks.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Steps run in a fixed order: capture permissions, resolve the active Teilnehmer, make
        /// sure the parent Berufsdaten row exists, then query the four child tables. The four
        /// collections and their visibility flags are assigned only after all queries have
        /// finished.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Beruflicher Werdegang wird abgerufen...");

            // The direct cast throws InvalidCastException if NavigationViewModel does not
            // implement ISupportViewPermission. Loading then stops before any data is read.
            Permissions = (ISupportViewPermission)NavigationViewModel;

            // Every query below filters on this one ID. The same active Teilnehmer is read again
            // in EditItem when new entries are stamped.
            int personId = MainModule.TeilnehmerOperations.Active.ID;

            // The await using keeps the context alive across all four awaited queries and disposes
            // it when the method ends.
            await using var db = ConnectionManager.NewDataContext();

            // falls keine Berufsdaten vorhanden sind, neuen Eintrag anlegen
            if (!db.Berufsdaten.Any(x => x.TeilnehmerID == personId))
            {
                // The child tables are keyed by BerufsdatenTeilnehmerID, so a parent row for this
                // Teilnehmer is created with a fresh TechDatenType the first time the page loads
                // for them.
                db.Berufsdaten.Add(new Berufsdaten
                {
                    TechDaten = new TechDatenType(),
                    TeilnehmerID = personId
                });

                // This SaveChanges is synchronous even though the method is async, so it blocks
                // the calling thread until the insert completes.
                try
                {
                    // On a RetryLimitExceededException the inner exception, when present, is
                    // thrown in place of the retry wrapper. Callers then see the underlying
                    // database error. The bare catch rethrows everything else unchanged.
                    db.SaveChanges();
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw;
                }
                catch
                {
                    throw;
                }
            }

            // Sort rule shared by all four queries. OrderBy(Von == null) places false before true,
            // so dated entries come first, latest Von first. Within the same Von, a missing Bis
            // sorts last, then later Bis first, then higher ID first. For example, Von values
            // later, earlier and null come out in exactly that order. The Includes load the three
            // related entities this view model needs.
            var ausbildungen = await db.BerufsdatenAusbildungen
                .Include(nameof(BerufsdatenAusbildungen.AkademischerAbschluss))
                .Include(nameof(BerufsdatenAusbildungen.Ausbildungsbetrieb))
                .Include(nameof(BerufsdatenAusbildungen.AnsprechpartnerBetrieb))
                .Where(x => x.BerufsdatenTeilnehmerID == personId && !x.TechDaten.Geloescht)
                .OrderBy(x => x.Zeitraum.Von == null)
                .ThenByDescending(x => x.Zeitraum.Von)
                .ThenBy(x => x.Zeitraum.Bis == null)
                .ThenByDescending(x => x.Zeitraum.Bis)
                .ThenByDescending(x => x.ID)
                .ToArrayAsync();

            // Praktika use the same filter and order but load no related entities. SavePraktikum
            // likewise reloads none.
            var praktika = await db.BerufsdatenPraktika
                .Where(x => x.BerufsdatenTeilnehmerID == personId && !x.TechDaten.Geloescht)
                .OrderBy(x => x.Zeitraum.Von == null)
                .ThenByDescending(x => x.Zeitraum.Von)
                .ThenBy(x => x.Zeitraum.Bis == null)
                .ThenByDescending(x => x.Zeitraum.Bis)
                .ThenByDescending(x => x.ID)
                .ToArrayAsync();

            // Qualifikationen use the same filter and order with no Includes.
            var qualifikationen = await db.BerufsdatenQualifikationen
                .Where(x => x.BerufsdatenTeilnehmerID == personId && !x.TechDaten.Geloescht)
                .OrderBy(x => x.Zeitraum.Von == null)
                .ThenByDescending(x => x.Zeitraum.Von)
                .ThenBy(x => x.Zeitraum.Bis == null)
                .ThenByDescending(x => x.Zeitraum.Bis)
                .ThenByDescending(x => x.ID)
                .ToArrayAsync();

            // Werdegang loads Betrieb and AnsprechpartnerBetrieb. SaveWerdegang reloads exactly
            // these two when their IDs change.
            var berufsdaten = await db.BerufsdatenWerdegang
                .Include(nameof(BerufsdatenWerdegang.Betrieb))
                .Include(nameof(BerufsdatenWerdegang.AnsprechpartnerBetrieb))
                .Where(x => x.BerufsdatenTeilnehmerID == personId && !x.TechDaten.Geloescht)
                .OrderBy(x => x.Zeitraum.Von == null)
                .ThenByDescending(x => x.Zeitraum.Von)
                .ThenBy(x => x.Zeitraum.Bis == null)
                .ThenByDescending(x => x.Zeitraum.Bis)
                .ThenByDescending(x => x.ID)
                .ToArrayAsync();

            // Each row is wrapped in its type-specific view model. The resulting
            // ObservableCollections are typed as IBerufsdaten so the shared commands can bind to
            // all four lists.
            Ausbildungen = new ObservableCollection<IBerufsdaten>(ausbildungen.Select(x => new BerufsdatenAusbildungViewModel(x)));
            Qualifikationen = new ObservableCollection<IBerufsdaten>(qualifikationen.Select(x => new BerufsdatenQualifikationViewModel(x)));
            Praktika = new ObservableCollection<IBerufsdaten>(praktika.Select(x => new BerufsdatenPraktikumViewModel(x)));
            Werdegang = new ObservableCollection<IBerufsdaten>(berufsdaten.Select(x => (IBerufsdaten)new BerufsdatenWerdegangViewModel(x)));

            // The handlers are attached after the collections are filled, so the constructor's
            // initial items raise no events. The visibility flags are set explicitly below
            // instead.
            Ausbildungen.CollectionChanged += AusbildungenCollectionChanged;
            Qualifikationen.CollectionChanged += QualifikationenCollectionChanged;
            Werdegang.CollectionChanged += WerdegangCollectionChanged;
            Praktika.CollectionChanged += PraktikaCollectionChanged;

            // Initial visibility for each list, computed the same way the handlers do later.
            AddAusbildungVisibility = Ausbildungen.Any().ToVisibilityReverse();
            AddQualifikationVisibility = Qualifikationen.Any().ToVisibilityReverse();
            AddWerdegangVisibility = Werdegang.Any().ToVisibilityReverse();
            AddPraktikumVisibility = Praktika.Any().ToVisibilityReverse();

            // Runs before ClearBusy, so whatever the callback triggers happens while the busy
            // indicator is still up.
            ExecuteLoadCompletedCallback();

            ClearBusy();
        }

        /// <summary>
        /// Fires on every Add or Remove made by the save, delete and toggle routines, keeping
        /// AddAusbildungVisibility in step with whether the list is empty.
        /// </summary>
        private void AusbildungenCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            AddAusbildungVisibility = Ausbildungen.Any().ToVisibilityReverse();
        }

        private void QualifikationenCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            AddQualifikationVisibility = Qualifikationen.Any().ToVisibilityReverse();
        }

        private void WerdegangCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            AddWerdegangVisibility = Werdegang.Any().ToVisibilityReverse();
        }

        private void PraktikaCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            AddPraktikumVisibility = Praktika.Any().ToVisibilityReverse();
        }

        /// <summary>
        /// Always accepts the save request.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Entries are written to the database when each edit dialog closes or a delete is
        /// confirmed, so this page-level save does no work and reports success.
        /// </summary>
        public override bool SaveData(SaveEventMessage data)
        {
            return true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// An ID of 0 marks a new entry. A new entry gets creation stamps (current time and the
        /// acronym of MainModule.ActUser), the active Teilnehmer's ID and an empty Zeitraum before
        /// the dialog opens. The dialog title depends on the entry kind and on whether it is new.
        /// The entry is saved only on OK, and only if the edit view model reports changes.
        /// </summary>
        internal void EditItem(IBerufsdaten berufsdaten)
        {
            var isNewItem = berufsdaten.ID == 0;

            if (isNewItem)
            {
                // Stamps are set before the dialog so that WriteValues in the save routine copies
                // them into the new database row.
                berufsdaten.TechDaten = new TechDatenType
                {
                    ErstelltDatum = DateTime.Now,
                    ErstelltUser = MainModule.ActUser.Acronym
                };
                berufsdaten.BerufsdatenTeilnehmerID = MainModule.TeilnehmerOperations.Active.ID;
                berufsdaten.Zeitraum = new ZeitraumType();
            }

            // An unknown IBerufsdaten implementation throws here, before any dialog is shown.
            var title = berufsdaten switch
            {
                BerufsdatenAusbildungViewModel => isNewItem ? "Ausbildung hinzufügen" : "Ausbildung bearbeiten",
                BerufsdatenPraktikumViewModel => isNewItem ? "Praktikum hinzufügen" : "Praktikum bearbeiten",
                BerufsdatenQualifikationViewModel => isNewItem ? "Weiterbildung/Qualifikation hinzufügen" : "Weiterbildung/Qualifikation bearbeiten",
                BerufsdatenWerdegangViewModel => isNewItem ? "Werdegang/Tätigkeit hinzufügen" : "Werdegang/Tätigkeit bearbeiten",
                _ => throw new ArgumentOutOfRangeException(nameof(berufsdaten), berufsdaten, null)
            };

            // The edit view model receives the entry itself, not a copy. Edits therefore change
            // the listed item directly, which is why Cancel has to call RestoreOriginalValues.
            var vm = new AusbildungenEditViewModel(berufsdaten, isNewItem);
            var dialogService = GetDialogService("AusbildungenEditDialog");
            // Both buttons come from the static OkDialogCommand and CancelDialogCommand. Their Id
            // values are what the switch below casts back to MessageResult.
            var result = dialogService.ShowDialog(
                new[]
                {
                    OkDialogCommand, CancelDialogCommand
                }, title, vm);

            // A null result returns without saving or restoring, so any edits to an existing entry
            // remain in the view model.
            if (result == null) return;

            switch ((MessageResult)result.Id)
            {
                case MessageResult.OK:
                    // The dialog can switch the entry kind. SaveItem dispatches on
                    // editVm.Berufsdaten rather than on the argument, so the final type decides
                    // the table and the list. For an existing entry a type change throws instead
                    // of saving.
                    if (vm.TypeChanged)
                    {
                        if (isNewItem)
                            SaveItem(true, vm);
                        else
                            throw new Exception("Eine Änderung des Eintragstyps ist nur bei Neuanlage des Eintrags erlaubt. Eine nachträgliche Änderung ist nicht gestattet.");
                    }
                    else
                    {
                        SaveItem(isNewItem, vm);
                    }
                    break;
                // New entries need no rollback because they were never added to a list. Existing
                // ones are reset through RestoreOriginalValues.
                case MessageResult.Cancel:
                    //Änderungen zurücknehmen
                    if (!isNewItem)
                        berufsdaten.RestoreOriginalValues();
                    break;
            }
        }
        
        /// <summary>
        /// Returns before SetBusy when the edit view model reports no changes, so an unchanged OK
        /// does no database work. An entry type outside the four cases falls through with no save.
        /// </summary>
        private void SaveItem(bool isNewItem, AusbildungenEditViewModel editVm)
        {
            if (!editVm.HasChanges) return;
            SetBusy("Eintrag wird gespeichert...");

            switch (editVm.Berufsdaten)
            {
                case BerufsdatenAusbildungViewModel berufsDatenVm:
                    SaveAusbildung(isNewItem, editVm, berufsDatenVm);
                    break;
                case BerufsdatenQualifikationViewModel berufsDatenVm:
                    SaveQualifikation(isNewItem, editVm, berufsDatenVm);
                    break;
                case BerufsdatenPraktikumViewModel berufsDatenVm:
                    SavePraktikum(isNewItem, editVm, berufsDatenVm);
                    break;
                case BerufsdatenWerdegangViewModel berufsDatenVm:
                    SaveWerdegang(isNewItem, editVm, berufsDatenVm);
                    break;
            }

            ClearBusy();
        }

        /// <summary>
        /// OK means recreate the vanished entry from the current values, and Cancel means drop it.
        /// The save routines rely on this pairing.
        /// </summary>
        private MsgResult ShowRemovedEntryMsg()
        {
            return Msg.Show(
                    "Schule & Beruf", 
                    "Eintrag nicht mehr vorhanden",
                    "Dieser Eintrag wurde während der Bearbeitung von einem anderen Benutzer gelöscht. "
                    + "Möchten Sie einen neuen Eintrag mit den gleichen Daten erstellen oder die Bearbeitung abbrechen?",
                    MsgButtons.OKCancel,
                    MsgIcons.Information);
        }

        /// <summary>
        /// Creates or updates one Werdegang row in a fresh context. If the row was deleted
        /// elsewhere, it either recreates it or removes the entry from the list. After a successful
        /// save it refreshes the display text, reloads the related Betrieb and
        /// AnsprechpartnerBetrieb when their IDs changed, makes the saved entity the new
        /// OriginalItem and appends new entries to Werdegang.
        /// </summary>
        private void SaveWerdegang(bool isNewItem, AusbildungenEditViewModel editVm, BerufsdatenWerdegangViewModel berufsDatenVm, int? insertIndex = null)
        {
            using (var db = ConnectionManager.NewDataContext())
            {
                BerufsdatenWerdegang dbWerdegang = null;

                // For a new entry the parent ID comes from the edit view model, and WriteValues
                // then copies the remaining fields into the new entity.
                if (isNewItem)
                {
                    dbWerdegang = new BerufsdatenWerdegang()
                    {
                        BerufsdatenTeilnehmerID = editVm.Berufsdaten.BerufsdatenTeilnehmerID
                    };
                    berufsDatenVm.WriteValues(dbWerdegang);
                    db.BerufsdatenWerdegang.Add(dbWerdegang);
                }
                else
                {
                    // Existing rows are looked up by ID while excluding rows already flagged
                    // Geloescht. A row deleted elsewhere therefore reads as missing here.
                    dbWerdegang = db.BerufsdatenWerdegang
                        .Include(nameof(BerufsdatenWerdegang.Betrieb))
                        .Include(nameof(BerufsdatenWerdegang.AnsprechpartnerBetrieb))
                        .SingleOrDefault(x =>
                            x.ID == editVm.Berufsdaten.ID && !x.TechDaten.Geloescht);
                    // Missing row: Cancel removes the entry from the list and stops. Single
                    // expects exactly one list item with that ID and throws otherwise.
                    if (dbWerdegang == null)
                    {
                        if (ShowRemovedEntryMsg() != MsgResult.OK)
                        {
                            //Eintrag auch aus der CollectionView entfernen
                            Werdegang.Remove(Werdegang.Single(x => x.ID == editVm.Berufsdaten.ID));
                            return;
                        }
                        
                        //neuen Eintrag mit gleichen Daten anlegen
                        dbWerdegang = new BerufsdatenWerdegang()
                        {
                            BerufsdatenTeilnehmerID = editVm.Berufsdaten.BerufsdatenTeilnehmerID
                        };
                        berufsDatenVm.WriteValues(dbWerdegang);
                        db.BerufsdatenWerdegang.Add(dbWerdegang);
                    }
                    else
                    {
                        // ChangedNow runs before WriteValues, so the updated change stamp is among
                        // the values copied into the entity.
                        berufsDatenVm.TechDaten.ChangedNow();
                        berufsDatenVm.WriteValues(dbWerdegang);
                    }
                }

                try
                {
                    // Everything after this line runs only if SaveChanges succeeded. A failure
                    // leaves the list and OriginalItem untouched.
                    db.SaveChanges();

                    // The display text is rebuilt only for new entries or when Zeitraum differs
                    // from OriginalItem's, as judged by Equals on the Zeitraum values.
                    if (isNewItem || !Equals(berufsDatenVm.OriginalItem.Zeitraum, berufsDatenVm.Zeitraum))
                        berufsDatenVm.RefreshZeitraumDisplayText();

                    // The pattern treats both null and 0 as "no Betrieb". The navigation property
                    // is reloaded from Kontakte only for new entries or a changed ID. Single
                    // throws if no non-deleted Kontakte row has that ID.
                    if (berufsDatenVm.BetriebID is not (null or 0))
                    {
                        if (isNewItem || !Equals(berufsDatenVm.BetriebID, berufsDatenVm.OriginalItem.BetriebID))
                        {
                            // This assignment happens after SaveChanges. It fills the navigation
                            // property on the entity that ReadValues receives below.
                            dbWerdegang.Betrieb = db.Kontakte.Single(
                                x => (int?)x.ID == berufsDatenVm.BetriebID && !x.TechDaten.Geloescht
                            );
                        }
                    }

                    // Same rule as for Betrieb: null or 0 means none. The entity is loaded from
                    // KontakteAnsprechpartner only when the entry is new or the ID differs from
                    // OriginalItem.
                    if (berufsDatenVm.AnsprechpartnerBetriebID is not (null or 0))
                    {
                        if (isNewItem || !Equals(berufsDatenVm.AnsprechpartnerBetriebID, berufsDatenVm.OriginalItem.AnsprechpartnerBetriebID))
                        {
                            dbWerdegang.AnsprechpartnerBetrieb = db.KontakteAnsprechpartner.Single(
                                x => (int?)x.ID == berufsDatenVm.AnsprechpartnerBetriebID && !x.TechDaten.Geloescht
                            );
                        }
                    }
                    
                    // From here on the saved entity is the baseline. The Zeitraum and ID
                    // comparisons in the next save of this entry are made against it.
                    berufsDatenVm.OriginalItem = dbWerdegang;

                    berufsDatenVm.ReadValues(dbWerdegang);

                    // Only new entries are appended. Adding to Werdegang raises CollectionChanged,
                    // which updates AddWerdegangVisibility.
                    if (isNewItem)
                    {
                        berufsDatenVm.ReadValues(dbWerdegang);
                        Werdegang.Add(berufsDatenVm);
                    }
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same flow as SaveWerdegang, but Praktika have no related entities, so nothing is
        /// included or reloaded after the save. On success the saved entity becomes OriginalItem,
        /// and new entries are appended to Praktika.
        /// </summary>
        private void SavePraktikum(bool isNewItem, AusbildungenEditViewModel editVm, BerufsdatenPraktikumViewModel berufsDatenVm)
        {
            using (var db = ConnectionManager.NewDataContext())
            {
                BerufsdatenPraktika dbPraktikum = null;

                if (isNewItem)
                {
                    dbPraktikum = new BerufsdatenPraktika
                    {
                        BerufsdatenTeilnehmerID = editVm.Berufsdaten.BerufsdatenTeilnehmerID
                    };
                    berufsDatenVm.WriteValues(dbPraktikum);
                    db.BerufsdatenPraktika.Add(dbPraktikum);
                }
                else
                {
                    // Rows flagged Geloescht count as missing, so the user is asked whether to
                    // recreate the entry.
                    dbPraktikum = db.BerufsdatenPraktika.SingleOrDefault(
                            x => x.ID == editVm.Berufsdaten.ID && !x.TechDaten.Geloescht);
                    if (dbPraktikum == null)
                    {
                        // Cancel removes the entry from Praktika and returns with no database
                        // write.
                        if (ShowRemovedEntryMsg() != MsgResult.OK)
                        {
                            //Eintrag auch aus der CollectionView entfernen
                            Praktika.Remove(Praktika.Single(x => x.ID == editVm.Berufsdaten.ID));
                            return;
                        }
                        
                        //neuen Eintrag mit gleichen Daten anlegen
                        dbPraktikum = new BerufsdatenPraktika()
                        {
                            BerufsdatenTeilnehmerID = editVm.Berufsdaten.BerufsdatenTeilnehmerID
                        };
                        berufsDatenVm.WriteValues(dbPraktikum);
                        db.BerufsdatenPraktika.Add(dbPraktikum);
                    }
                    else
                    {
                        berufsDatenVm.TechDaten.ChangedNow();
                        berufsDatenVm.WriteValues(dbPraktikum);
                    }

                    berufsDatenVm.TechDaten.ChangedNow();
                    berufsDatenVm.WriteValues(dbPraktikum);
                }

                try
                {
                    // A failure here skips the display-text refresh, the OriginalItem update and
                    // the list append.
                    db.SaveChanges();

                    // The Zeitraum display text is rebuilt only for new entries or a changed
                    // Zeitraum.
                    if (isNewItem || !Equals(berufsDatenVm.OriginalItem.Zeitraum, berufsDatenVm.Zeitraum))
                        berufsDatenVm.RefreshZeitraumDisplayText();

                    berufsDatenVm.OriginalItem = dbPraktikum;

                    // Only new entries join Praktika. Existing entries are already the listed
                    // object.
                    if (isNewItem)
                    {
                        berufsDatenVm.ReadValues(dbPraktikum);
                        Praktika.Add(berufsDatenVm);
                    }
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same flow as SavePraktikum, applied to BerufsdatenQualifikationen and the
        /// Qualifikationen list. No related entities are involved.
        /// </summary>
        private void SaveQualifikation(bool isNewItem, AusbildungenEditViewModel editVm, BerufsdatenQualifikationViewModel berufsDatenVm)
        {
            using (var db = ConnectionManager.NewDataContext())
            {
                BerufsdatenQualifikationen dbQualifikation = null;

                if (isNewItem)
                {
                    dbQualifikation = new BerufsdatenQualifikationen
                    {
                        BerufsdatenTeilnehmerID = editVm.Berufsdaten.BerufsdatenTeilnehmerID
                    };
                    berufsDatenVm.WriteValues(dbQualifikation);
                    db.BerufsdatenQualifikationen.Add(dbQualifikation);
                }
                else
                {
                    // The lookup excludes rows flagged Geloescht, so a row deleted elsewhere leads
                    // to the recreate-or-remove question.
                    dbQualifikation = db.BerufsdatenQualifikationen.SingleOrDefault(
                            x => x.ID == editVm.Berufsdaten.ID && !x.TechDaten.Geloescht);
                    if (dbQualifikation == null)
                    {
                        // Cancel removes the entry from Qualifikationen. Single expects exactly
                        // one list item with that ID.
                        if (ShowRemovedEntryMsg() != MsgResult.OK)
                        {
                            //Eintrag auch aus der CollectionView entfernen
                            Qualifikationen.Remove(Qualifikationen.Single(x => x.ID == editVm.Berufsdaten.ID));
                            return;
                        }
                        
                        //neuen Eintrag mit gleichen Daten anlegen
                        dbQualifikation = new BerufsdatenQualifikationen()
                        {
                            BerufsdatenTeilnehmerID = editVm.Berufsdaten.BerufsdatenTeilnehmerID
                        };
                        berufsDatenVm.WriteValues(dbQualifikation);
                        db.BerufsdatenQualifikationen.Add(dbQualifikation);
                    }
                    else
                    {
                        berufsDatenVm.TechDaten.ChangedNow();
                        berufsDatenVm.WriteValues(dbQualifikation);
                    }

                    berufsDatenVm.TechDaten.ChangedNow();
                    berufsDatenVm.WriteValues(dbQualifikation);
                }

                try
                {
                    // The code below runs only after a successful write.
                    db.SaveChanges();

                    if (isNewItem || !Equals(berufsDatenVm.OriginalItem.Zeitraum, berufsDatenVm.Zeitraum))
                        berufsDatenVm.RefreshZeitraumDisplayText();

                    berufsDatenVm.OriginalItem = dbQualifikation;

                    // Appending raises QualifikationenCollectionChanged and so updates
                    // AddQualifikationVisibility.
                    if (isNewItem)
                    {
                        berufsDatenVm.ReadValues(dbQualifikation);
                        Qualifikationen.Add(berufsDatenVm);
                    }
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same flow as SaveWerdegang, with three related entities reloaded after the save:
        /// Ausbildungsbetrieb, AnsprechpartnerBetrieb and AkademischerAbschluss. These lookups use
        /// First, which throws only when no matching non-deleted row exists. The comparisons use
        /// OriginalItem?, so a null OriginalItem counts as a changed ID.
        /// </summary>
        private void SaveAusbildung(bool isNewItem, AusbildungenEditViewModel editVm, BerufsdatenAusbildungViewModel berufsDatenVm)
        {
            using (var db = ConnectionManager.NewDataContext())
            {
                BerufsdatenAusbildungen dbAusbildung = null;

                if (isNewItem)
                {
                    dbAusbildung = new BerufsdatenAusbildungen()
                    {
                        BerufsdatenTeilnehmerID = editVm.Berufsdaten.BerufsdatenTeilnehmerID
                    };
                    berufsDatenVm.WriteValues(dbAusbildung);
                    db.BerufsdatenAusbildungen.Add(dbAusbildung);
                }
                else
                {
                    // The Includes match those in LoadData, so the tracked entity carries the same
                    // related entities the list shows.
                    dbAusbildung = db.BerufsdatenAusbildungen
                        .Include(nameof(BerufsdatenAusbildungen.Ausbildungsbetrieb))
                        .Include(nameof(BerufsdatenAusbildungen.AnsprechpartnerBetrieb))
                        .Include(nameof(BerufsdatenAusbildungen.AkademischerAbschluss))
                        .SingleOrDefault(x =>
                            x.ID == editVm.Berufsdaten.ID && !x.TechDaten.Geloescht);
                    if (dbAusbildung == null)
                    {
                        // Cancel removes the entry from Ausbildungen and returns before any
                        // database write.
                        if (ShowRemovedEntryMsg() != MsgResult.OK)
                        {
                            //Eintrag auch aus der CollectionView entfernen
                            Ausbildungen.Remove(Ausbildungen.Single(x => x.ID == editVm.Berufsdaten.ID));
                            return;
                        }
                        
                        //neuen Eintrag mit gleichen Daten anlegen
                        dbAusbildung = new BerufsdatenAusbildungen()
                        {
                            BerufsdatenTeilnehmerID = editVm.Berufsdaten.BerufsdatenTeilnehmerID
                        };
                        berufsDatenVm.WriteValues(dbAusbildung);
                        db.BerufsdatenAusbildungen.Add(dbAusbildung);
                    }
                    else
                    {
                        berufsDatenVm.TechDaten.ChangedNow();
                        berufsDatenVm.WriteValues(dbAusbildung);
                    }
                    berufsDatenVm.TechDaten.ChangedNow();
                    berufsDatenVm.WriteValues(dbAusbildung);
                }

                try
                {
                    // Everything below runs only if SaveChanges succeeded.
                    db.SaveChanges();

                    if (isNewItem || !Equals(berufsDatenVm.OriginalItem.Zeitraum, berufsDatenVm.Zeitraum))
                        berufsDatenVm.RefreshZeitraumDisplayText();

                    // Null or 0 means no Ausbildungsbetrieb. Otherwise the Kontakte row is
                    // reloaded for new entries or a changed ID.
                    if (berufsDatenVm.AusbildungsbetriebID is not (null or 0))
                    {
                        if (isNewItem || !Equals(berufsDatenVm.AusbildungsbetriebID, berufsDatenVm.OriginalItem?.AusbildungsbetriebID))
                        {
                            dbAusbildung.Ausbildungsbetrieb = db.Kontakte.First(
                                x => (int?)x.ID == berufsDatenVm.AusbildungsbetriebID && !x.TechDaten.Geloescht
                            );
                        }
                    }

                    // Same rule for AnsprechpartnerBetrieb, read from KontakteAnsprechpartner.
                    if (berufsDatenVm.AnsprechpartnerBetriebID is not (null or 0))
                    {
                        if (isNewItem || !Equals(berufsDatenVm.AnsprechpartnerBetriebID, berufsDatenVm.OriginalItem?.AnsprechpartnerBetriebID))
                        {
                            dbAusbildung.AnsprechpartnerBetrieb = db.KontakteAnsprechpartner.First(
                                x => (int?)x.ID == berufsDatenVm.AnsprechpartnerBetriebID && !x.TechDaten.Geloescht
                            );
                        }
                    }

                    // The Schulabschluesse lookup is keyed on the entity's
                    // AkademischerAbschlussID, which WriteValues has already filled. The gate uses
                    // the view model's ID.
                    if (berufsDatenVm.AkademischerAbschlussID is not (null or 0))
                    {
                        if (isNewItem || !Equals(berufsDatenVm.AkademischerAbschlussID, berufsDatenVm.OriginalItem?.AkademischerAbschlussID))
                        {
                            dbAusbildung.AkademischerAbschluss = db.Schulabschluesse.First(
                                x => x.ID == dbAusbildung.AkademischerAbschlussID && !x.TechDaten.Geloescht
                            );
                        }
                    }
                    
                    // The saved entity becomes the baseline used by the next save's comparisons.
                    berufsDatenVm.OriginalItem = dbAusbildung;

                    berufsDatenVm.ReadValues(dbAusbildung);

                    // Appending raises AusbildungenCollectionChanged and so updates
                    // AddAusbildungVisibility.
                    if (isNewItem)
                    {
                        berufsDatenVm.ReadValues(dbAusbildung);
                        Ausbildungen.Add(berufsDatenVm);
                    }
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets the busy state, runs the per-type delete and clears the busy state. An unknown
        /// entry type does nothing between the two busy calls.
        /// </summary>
        internal void DeleteItem(IBerufsdaten Berufsdaten)
        {
            SetBusy("Eintrag wird gelöscht...");

            switch (Berufsdaten)
            {
                case BerufsdatenAusbildungViewModel berufsDatenVm:
                    DeleteAusbildung(berufsDatenVm);
                    break;
                case BerufsdatenQualifikationViewModel berufsDatenVm:
                    DeleteQualifikation(berufsDatenVm);
                    break;
                case BerufsdatenPraktikumViewModel berufsDatenVm:
                    DeletePraktikum(berufsDatenVm);
                    break;
                case BerufsdatenWerdegangViewModel berufsDatenVm:
                    DeleteWerdegang(berufsDatenVm);
                    break;
            }

            ClearBusy();
        }

        /// <summary>
        /// Looks the row up by ID without the Geloescht filter. A missing row only removes the list
        /// entry. An existing row is flagged through TechDaten.DeletedNow rather than removed from
        /// the set, and it leaves the list only after SaveChanges succeeds.
        /// </summary>
        private void DeleteAusbildung(BerufsdatenAusbildungViewModel berufsDatenVm)
        {
            using (var db = ConnectionManager.NewDataContext())
            {
                var dbItem = db.BerufsdatenAusbildungen.SingleOrDefault(x => x.ID == berufsDatenVm.ID);

                if (dbItem == null)
                {
                    // The row is already gone from the database, so only the in-memory list is
                    // brought in line.
                    Ausbildungen.Remove(Ausbildungen.Single(x => x.ID == berufsDatenVm.ID));
                    return;
                }

                dbItem.TechDaten.DeletedNow();

                try
                {
                    db.SaveChanges();
                    // Removal after the save keeps the list entry in place if SaveChanges throws.
                    // Single expects exactly one list item with that ID.
                    Ausbildungen.Remove(Ausbildungen.Single(x => x.ID == berufsDatenVm.ID));
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same flag-then-save flow as DeleteAusbildung, applied to BerufsdatenQualifikationen and
        /// the Qualifikationen list.
        /// </summary>
        private void DeleteQualifikation(BerufsdatenQualifikationViewModel berufsDatenVm)
        {
            using (var db = ConnectionManager.NewDataContext())
            {
                var dbItem = db.BerufsdatenQualifikationen.SingleOrDefault(x => x.ID == berufsDatenVm.ID);

                if (dbItem == null)
                {
                    Qualifikationen.Remove(Qualifikationen.Single(x => x.ID == berufsDatenVm.ID));
                    return;
                }

                dbItem.TechDaten.DeletedNow();

                try
                {
                    // The list entry is removed only after this write succeeds.
                    db.SaveChanges();
                    Qualifikationen.Remove(Qualifikationen.Single(x => x.ID == berufsDatenVm.ID));
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same flag-then-save flow, applied to BerufsdatenPraktika and the Praktika list.
        /// </summary>
        private void DeletePraktikum(BerufsdatenPraktikumViewModel berufsDatenVm)
        {
            using (var db = ConnectionManager.NewDataContext())
            {
                var dbItem = db.BerufsdatenPraktika.SingleOrDefault(x => x.ID == berufsDatenVm.ID);

                if (dbItem == null)
                {
                    Praktika.Remove(Praktika.Single(x => x.ID == berufsDatenVm.ID));
                    return;
                }

                dbItem.TechDaten.DeletedNow();

                try
                {
                    // A failure here leaves the entry in Praktika and rethrows.
                    db.SaveChanges();
                    Praktika.Remove(Praktika.Single(x => x.ID == berufsDatenVm.ID));
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same flag-then-save flow, applied to BerufsdatenWerdegang and the Werdegang list.
        /// </summary>
        private void DeleteWerdegang(BerufsdatenWerdegangViewModel berufsDatenVm)
        {
            using (var db = ConnectionManager.NewDataContext())
            {
                var dbItem = db.BerufsdatenWerdegang.SingleOrDefault(x => x.ID == berufsDatenVm.ID);

                if (dbItem == null)
                {
                    Werdegang.Remove(Werdegang.Single(x => x.ID == berufsDatenVm.ID));
                    return;
                }

                dbItem.TechDaten.DeletedNow();

                try
                {
                    // The entry leaves Werdegang only after this write succeeds.
                    db.SaveChanges();
                    Werdegang.Remove(Werdegang.Single(x => x.ID == berufsDatenVm.ID));
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Flips the IstAktuell mark after a Yes confirmation. The wording of the question depends
        /// on whether the entry is currently marked.
        /// </summary>
        internal void ToggleActiveAusbildung(BerufsdatenAusbildungViewModel berufsdaten)
        {
            var message = berufsdaten.IstAktuell
                ? "Sie sind im Begriff den Status \"Aktuelle Ausbildung\" zu entfernen. Möchten Sie fortfahren?"
                : $"Sie sind im Begriff, die Ausbildung \"{berufsdaten.Ausbildungsberuf}\" zur aktuellen Ausbildung zu machen. Möchten Sie fortfahren?";

            // Any answer other than Yes returns before a data context is opened.
            if (Msg.Show("Aktuelle Ausbildung ändern",
                    "Aktuelle Ausbildung ändern?",
                    message, MsgButtons.YesNo, MsgIcons.Information) != MsgResult.Yes)
                return;

            // The loop visits only entries that are currently marked plus the chosen one. Each
            // visited entry's new flag is true only for the chosen entry, and only if it was not
            // marked before. Example: with A marked and B chosen, A gets false and B gets true.
            // With A marked and A chosen, A gets false and nothing ends up marked.
            using (var db = ConnectionManager.NewDataContext())
            {
                // wir müssen zuerst alle auf die id != selektierte berufsdaten.id auf false setzen, bevor die selektierte berufsdaten.id auf true gesetzt werden kann
                foreach (var item in Ausbildungen.Select(x => (BerufsdatenAusbildungViewModel)x).Where(x => x.IstAktuell || x.ID == berufsdaten.ID)) //performance optimierung
                {
                    // markierten eintrag auf aktuelle ausbildung setzen, andere zurücksetzen
                    var istAktuell = item.ID == berufsdaten.ID && !berufsdaten.IstAktuell;

                    // prüfen ob Ausbildung in DB vorhanden
                    var dbItem = db.BerufsdatenAusbildungen.SingleOrDefault(x => x.ID == item.ID && !x.TechDaten.Geloescht);

                    // The lookup excludes rows flagged Geloescht, so an entry deleted elsewhere
                    // triggers the warning even if its row still exists.
                    if (dbItem == null)
                    {
                        Msg.Show("Schule & Beruf", "Eintrag nicht mehr vorhanden",
                                $"Der Eintrag '{item.Bezeichnung}' wurde von einem anderen Benutzer gelöscht. Änderungen für diesen Eintrag werden nicht übernommen.",
                                MsgButtons.OK, MsgIcons.Warning);
                        // Removing the item while the filtered sequence is being read is followed
                        // at once by return, so enumeration does not continue.
                        Ausbildungen.Remove(item);

                        // Returns before SaveChanges, so none of the database flags changed during
                        // this pass are written.
                        return;
                    }
                    else
                    {
                        // The database flag and the view model flag get the same value. The list
                        // shows the new state once the save below succeeds.
                        dbItem.IstAktuell = istAktuell;
                        item.IstAktuell = istAktuell;
                    }
                }
                // A single SaveChanges writes every flag from the loop.
                try
                {
                    db.SaveChanges();
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
                {
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Continues only if at least one listed Ausbildung has TeilnahmeverlaufID equal to the
        /// given Teilnahmeverlauf's ID. It reloads those rows with the related entities needed for
        /// the message, keeps the ones that have both an AnsprechpartnerBetrieb and an
        /// Ausbildungsbetrieb, fills any null parts of the resulting records with empty instances
        /// and hands the list to StartEmawDialog.
        /// </summary>
        internal async void SendEmaw(Teilnahmeverlauf teilnahmeverlauf, EmawSendTypes SendungsArt)
        {
            // The cast assumes Ausbildungen holds only Ausbildung view models, which LoadData and
            // SaveAusbildung ensure.
            var ausbildungensVms = Ausbildungen.Select(x => (BerufsdatenAusbildungViewModel)x).ToArray();

            // With no linked Ausbildung, the message explains that the "Zug. Maßnahme" field must
            // be set, and the method returns without opening a data context.
            if (!ausbildungensVms.Any(a => a.TeilnahmeverlaufID.HasValue && a.TeilnahmeverlaufID.Value == teilnahmeverlauf.ID))
            {
                Msg.Show("Schule & Beruf",
                    "Vorgang nicht möglich",
                    "Es wurde keine valide Ausbildung gefunden." +
                    "<br/><br/>Stellen Sie sicher, dass min. eine Ausbildung eingetragen ist und Sie bei der gewünschten Ausbildung das Feld \"Zug. Maßnahme\" ausgewählt haben." +
                    "<br/><br/>Der Vorgang wird abgebrochen.",
                    MsgButtons.OK,
                    MsgIcons.Report);

                return;
            }

            await using (var db = ConnectionManager.NewDataContext())
            {
                List<KoopBetriebData> ausbildungenList = new();

                // ids is deferred and is evaluated inside the query below, where Contains
                // restricts the rows to the linked entries.
                var ids = ausbildungensVms.Where(x => x.TeilnahmeverlaufID.HasValue && x.TeilnahmeverlaufID == teilnahmeverlauf.ID).Select(x => x.ID);
                // Besides the linked IDs, a row must have a Teilnahmeverlauf with at least one
                // EmawDaten entry whose RegistrierungID equals the row's TeilnahmeverlaufID. The
                // nested Includes load the addresses and reference numbers, including their Art,
                // that CreateNewKoopBetrieb reads.
                var kooperationBetrieb = await db.BerufsdatenAusbildungen
                    .Include(nameof(BerufsdatenAusbildungen.Teilnahmeverlauf))
                    .Include(nameof(BerufsdatenAusbildungen.AnsprechpartnerBetrieb))
                    .Include(nameof(BerufsdatenAusbildungen.Ausbildungsbetrieb))
                    .Include(nameof(BerufsdatenAusbildungen.Ausbildungsbetrieb) + "." + nameof(BerufsdatenAusbildungen.Ausbildungsbetrieb.Adressen))
                    .Include(nameof(BerufsdatenAusbildungen.Ausbildungsbetrieb) + "." + nameof(BerufsdatenAusbildungen.Ausbildungsbetrieb.Referenznummern))
                    .Include(nameof(BerufsdatenAusbildungen.Ausbildungsbetrieb) + "." + nameof(BerufsdatenAusbildungen.Ausbildungsbetrieb.Referenznummern) + ".Art")
                    .Where(a => ids.Contains(a.ID) && a.Teilnahmeverlauf.EmawDaten.Any(x => a.TeilnahmeverlaufID.Value == x.RegistrierungID))
                    .ToArrayAsync();

                foreach (var ausbildung in kooperationBetrieb)
                {
                    // Rows without an AnsprechpartnerBetrieb or an Ausbildungsbetrieb are skipped
                    // silently. The resulting list can therefore be empty even after the earlier
                    // check passed.
                    if (ausbildung.AnsprechpartnerBetrieb == null)
                        continue;
                    if (ausbildung.Ausbildungsbetrieb == null)
                        continue;

                    ausbildungenList.Add(CreateNewKoopBetrieb(ausbildung, SendungsArt));
                }

                // Each of the six parts left null by CreateNewKoopBetrieb gets an empty instance,
                // so the wizard receives non-null values for ApKommunikation, ApName,
                // BetriebAdresse, both Ereignis fields and Zeitraum.
                foreach (var koopbetrieb in ausbildungenList.Cast<KoopBetriebData>())
                {
                    if (koopbetrieb.ApKommunikation == null)
                        koopbetrieb.ApKommunikation = new KommunikationType();

                    if (koopbetrieb.ApName == null)
                        koopbetrieb.ApName = new NameType();

                    if (koopbetrieb.BetriebAdresse == null)
                        koopbetrieb.BetriebAdresse = new AdressenType();

                    if (koopbetrieb.KoopBetriebEreignis == null)
                        koopbetrieb.KoopBetriebEreignis = new Ereignis();

                    if (koopbetrieb.WechselAusbEreignis == null)
                        koopbetrieb.WechselAusbEreignis = new Ereignis();

                    if (koopbetrieb.Zeitraum == null)
                        koopbetrieb.Zeitraum = new ZeitraumType();
                }

                // The whole list travels as the single element of the object array.
                StartEmawDialog(teilnahmeverlauf, SendungsArt, new object[] { ausbildungenList });
            }
        }

        /// <summary>
        /// The flags depend on the send type. KooperationBetriebV2 makes the Ansprechpartner
        /// optional and the Betriebsnummer required. WechselAusbildungsformV2 makes both required.
        /// Any other type keeps the Ansprechpartner required and the Betriebsnummer optional.
        /// Communication data comes from the first Ansprechpartner address flagged
        /// IstKorrespondenzanschrift, the Betriebsnummer from the first reference number whose Art
        /// matches RefNrArten.Betriebsnummer, and the address from the first IstHauptanschrift
        /// entry. Missing matches stay null.
        /// </summary>
        internal static KoopBetriebData CreateNewKoopBetrieb(BerufsdatenAusbildungen ausbildung, EmawSendTypes sendungsArt)
        {
            var isV2 = sendungsArt is EmawSendTypes.KooperationBetriebV2;
            var isWechselV2 = sendungsArt is EmawSendTypes.WechselAusbildungsformV2;

            KoopBetriebData KoopBetrieb = new KoopBetriebData
            {
                IsApOptional = isV2,
                IsZeitraumOptional = false,
                Anzeigename = $"Ausbildung: {ausbildung.Ausbildungsberuf}",
                AusbildungsformInt = ausbildung.Ausbildungsform,
                ApName = ausbildung.AnsprechpartnerBetrieb?.Name,
                ApKommunikation = ausbildung.AnsprechpartnerBetrieb?.Adressen?.Where(a => a.IstKorrespondenzanschrift)?.Select(a => a.Kommunikation)?.FirstOrDefault(),
                Betrieb = ausbildung.Ausbildungsbetrieb.Anzeigename,
                IsBetriebNrOptional = !isV2 && !isWechselV2,
                BetriebNr = ausbildung.Ausbildungsbetrieb?.Referenznummern?.Where(nr => nr.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.Betriebsnummer)?.Select(nr => nr.Wert)?.FirstOrDefault(),
                BetriebAdresse = ausbildung.Ausbildungsbetrieb.Adressen?.Where(a => a.IstHauptanschrift)?.Select(a => a.Anschrift)?.FirstOrDefault(),
                Zeitraum = ausbildung.Zeitraum,
                KoopBetriebEreignis = ausbildung.KooperationBetriebEreignis,
                WechselAusbEreignis = ausbildung.WechselAusbildungsformEreignis,
            };

            return KoopBetrieb;
        }

        /// <summary>
        /// Builds a record from a Kontakte row and an optional Ansprechpartner. It sets no Zeitraum
        /// or Ereignis values, and isV2 alone decides which parts are optional (for example, false
        /// gives a required Ansprechpartner and an optional Betriebsnummer). The address is read
        /// only when b is a FirmenBase; otherwise the as-cast yields null and BetriebAdresse stays
        /// null.
        /// </summary>
        internal static KoopBetriebData CreateNewKoopBetrieb(Kontakte b, KontakteAnsprechpartner ap, bool isV2 = false)
        {
            KoopBetriebData KoopBetrieb = new KoopBetriebData
            {
                IsApOptional = isV2,
                IsZeitraumOptional = false,
                Anzeigename = $"Betrieb: {b.Anzeigename}",
                ApName = ap?.Name,
                ApKommunikation = ap?.Adressen?.Where(a => a.IstKorrespondenzanschrift)?.Select(a => a.Kommunikation)?.FirstOrDefault(),
                Betrieb = b.Anzeigename,
                IsBetriebNrOptional = isV2 is false,
                BetriebNr = b.Referenznummern?.Where(nr => nr.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.Betriebsnummer)?.Select(nr => nr.Wert)?.FirstOrDefault(),
                BetriebAdresse = (b as FirmenBase)?.Adressen?.Where(a => a.IstHauptanschrift)?.Select(a => a.Anschrift)?.FirstOrDefault(),
            };

            return KoopBetrieb;
        }

        /// <summary>
        /// Only a result of exactly false counts as failure. Then the error text is shown if Err is
        /// not blank, and otherwise the method returns quietly. Any other result shows the success
        /// message about the outbox.
        /// </summary>
        private void StartEmawDialog(Teilnahmeverlauf teilnahmeverlauf, EmawSendTypes sendungsArt, object[] objects)
        {
            var wizzard = new Priletra.life.emawUi.EmawWizardWindow(teilnahmeverlauf, sendungsArt, objects);
            var ret = wizzard.ShowDialog(false);

            if (ret is false)
            {
                if (!string.IsNullOrWhiteSpace(wizzard.Err))
                    Msg.ShowThread(Strings.EmawSchnittstelle, "Ereignis fehlerhaft",
                        $"Das erstellte Ereignis ist Fehlerhaft: {wizzard.Err}",
                        MsgButtons.OK, MsgIcons.NoEntry);

                return;
            }

            Msg.ShowThread(Strings.EmawSchnittstelle, "Nachricht erfolgreich erstellt",
                $"Die Nachricht wurde erfolgreich erstellt und im Postausgang abgelegt." +
                "<br/><br/>" +
                "Die Nachrichten im Postausgang werden automatisch zu den veröffentlichen Terminen einmal täglich gesendet. Bis dahin haben Sie die Möglichkeit, ausgehende Nachrichten zu ändern oder zu löschen.",
                MsgButtons.OK, MsgIcons.Checkmark);
        }

        /// <summary>
        /// Shared by every edit dialog. EditItem casts its Id back to MessageResult.OK to decide
        /// that the entry should be saved.
        /// </summary>
        internal static readonly UICommand OkDialogCommand = new UICommand
        {
            Id = MessageResult.OK,
            Caption = Strings.ButtonTextSaveAndClose,
            IsCancel = false,
            IsDefault = true
        };

        /// <summary>
        /// Its Id maps to MessageResult.Cancel, which makes EditItem restore an existing entry.
        /// IsCancel marks it as the dialog's cancel button.
        /// </summary>
        internal static readonly UICommand CancelDialogCommand = new UICommand
        {
            Id = MessageResult.Cancel,
            Caption = Strings.ButtonTextCancelAndDiscard,
            IsCancel = true,
            IsDefault = false
        };

        #endregion

    }
}
