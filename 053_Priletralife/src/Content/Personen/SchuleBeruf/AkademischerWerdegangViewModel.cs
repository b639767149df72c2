/*
 * Loads the active participant's school history into three lists (general, vocational, academic)
 * and writes adds, edits, deletes and current-flag changes straight to the database, each action
 * in its own data context. LoadData must run first: it sets the permission source the commands
 * check, creates a Schuldaten row for the participant if none exists, and builds the lists whose
 * CollectionChanged handlers keep the add-button visibilities in step. Add and edit both go
 * through EditItem, which shows a dialog and passes OK results to SaveItem; SaveItem dispatches to
 * one of three type-specific save methods.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Priletra.Resources;
using Priletra.connect.core;
using Priletra.life;
using Priletra.life.Content.Personen.SchuleBeruf.Models;
using Priletra.life.Content.Personen.SchuleBeruf.ViewModels;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Infrastructure;
using Priletra.life.Managers.Permissions;
using Raldero.Infrastructure.Extensions;
using Strings = Priletra.life.Resources.Strings;

namespace Priletra.life.Content.Personen.SchuleBeruf
{
/// <summary>
/// Holds one observable list per entry kind, with entries wrapped in SchuldatenAllgemeinViewModel,
/// SchuldatenBeruflichViewModel or SchuldatenAkademischViewModel; the runtime type of each wrapper
/// picks the database set, dialog title and target list in every method below.
/// </summary>
public class AkademischerWerdegangViewModel : NavigationAwareDataViewModelBase
{
    /// <summary>
    /// Set in LoadData by casting NavigationViewModel and passed to every PermissionManager call,
    /// so the commands depend on LoadData having run.
    /// </summary>
    private ISupportViewPermission Permissions;

    /// <summary>
    /// Add passes its parameter as object because it may be either an entry or a type object; the
    /// active/inactive commands get CanExecute predicates so that only the one fitting the entry's
    /// IstAktuell state is enabled.
    /// </summary>
    public AkademischerWerdegangViewModel()
    {
        AddCommand = new RelayCommand<object>(AddCommandExecuted);
        EditCommand = new RelayCommand<ISchuldaten>(EditCommandExecuted);
        DeleteCommand = new RelayCommand<ISchuldaten>(DeleteCommandExecuted);
        SetActiveCommand = new RelayCommand<ISchuldaten>(SetActiveCommandExecuted, SetActiveCommandCanExecute);
        SetInactiveCommand = new RelayCommand<ISchuldaten>(SetInactiveCommandExecuted, SetInactiveCommandCanExecute);
    }
 
    /// <summary>
    /// Replaced as a whole on each LoadData; the setter raises the property change so bindings
    /// switch to the new collection.
    /// </summary>
    public ObservableCollection<ISchuldaten> AllgemeineSchulbesuche
    {
        get => GetValue<ObservableCollection<ISchuldaten>>();
        private set => SetValue(value);
    }

    public ObservableCollection<ISchuldaten> BeruflicheSchulbesuche
    {
        get => GetValue<ObservableCollection<ISchuldaten>>();
        private set => SetValue(value);
    }

    public ObservableCollection<ISchuldaten> AkademischeSchulbesuche
    {
        get => GetValue<ObservableCollection<ISchuldaten>>();
        private set => SetValue(value);
    }

    /// <summary>
    /// Turned on for this view; what the base class does with it is not shown here.
    /// </summary>
    protected override bool ChangeTrackingEnabled => true;

    /// <summary>
    /// Bound visibility of the add button for vocational entries, recomputed from the list contents
    /// on load and on each list change.
    /// </summary>
    public Visibility AddBeruflichenSchulbesuchVisibility
    {
        get => GetValue<Visibility>();
        private set => SetValue(value);
    }

    public Visibility AddAkademischenSchulbesuchVisibility
    {
        get => GetValue<Visibility>();
        private set => SetValue(value);
    }

    public Visibility AddAllgemeinenSchulbesuchVisibility
    {
        get => GetValue<Visibility>();
        private set => SetValue(value);
    }

    /// <summary>
    /// Verhindert das Speichern, da von dieser Ansicht direkt gespeichert wird.
    /// </summary>
    /// <param name="data"></param>
    /// <returns>Immer "true" = Ja, Speichern</returns>
    public override bool SaveDataRequested(SaveEventMessage data) => true;

    /// <summary>
    /// Verhindert das Speichern, da von dieser Ansicht direkt gespeichert wird.
    /// </summary>
    public override bool SaveData(SaveEventMessage data) => true;

    /// <summary>
    /// Loading is always allowed; the matching save overrides above return true without writing
    /// because every action in this view commits its own changes.
    /// </summary>
    public override bool LoadDataRequested(LoadEventMessage data) => true;

    public override async void LoadData(LoadEventMessage data)
    {
        // The busy indicator is cleared at the end of this method, so an exception in a query
        // leaves it set.
        SetBusy("Schulischer Werdegang wird abgerufen...");

        Permissions = (ISupportViewPermission)NavigationViewModel;

        // Every query below filters on this ID, so the lists always belong to the participant
        // active at load time.
        var personId = MainModule.TeilnehmerOperations.GetActive().ID;

        // await using disposes the context asynchronously once the method leaves, after all three
        // queries have completed.
        await using var db = ConnectionManager.NewDataContext("LoadData");

        // Creates the participant's Schuldaten row with empty TechDaten when none exists; the
        // three typed queries filter by SchuldatenTeilnehmerID and new entries are saved with that
        // ID.
        if (!db.Schuldaten.Any(x => x.TeilnehmerID == personId))
        {
            db.Schuldaten.Add(new Schuldaten
            {
                TechDaten = new TechDatenType(),
                TeilnehmerID = personId
            });

            try
            {
                // This insert is synchronous and must finish before the typed queries run on the
                // same context.
                db.SaveChanges();
            }
            catch (RetryLimitExceededException dax)
            {
                if (dax.InnerException != null)
                {
                    throw dax.InnerException;
                }
                throw;
            }
            catch
            {
                throw;
            }
        }

        // Rows flagged as deleted in TechDaten are skipped. Sort order: entries with a start date
        // come first (false sorts before true on Von == null), newest start first; ties are broken
        // by end date the same way, then by descending ID. For example, two entries with the same
        // start, one open-ended and one with an end, list the ended one first.
        var allgemeineSchulbesuche = await db.SchuldatenAllgemein.Include(x => x.Schulabschluss)
            .Include(x => x.Institut)
            .Where(x => x.SchuldatenTeilnehmerID == personId && !x.TechDaten.Geloescht)
            .OrderBy(x => x.Zeitraum.Von == null)
            .ThenByDescending(x => x.Zeitraum.Von)
            .ThenBy(x => x.Zeitraum.Bis == null)
            .ThenByDescending(x => x.Zeitraum.Bis)
            .ThenByDescending(x => x.ID)
            .ToArrayAsync();

        // Same filter and ordering as the general list, on the vocational set.
        var beruflicheSchulbesuche = await db.SchuldatenBeruflich.Include(x => x.Schulabschluss)
            .Include(x => x.Institut)
            .Where(x => x.SchuldatenTeilnehmerID == personId && !x.TechDaten.Geloescht)
            .OrderBy(x => x.Zeitraum.Von == null)
            .ThenByDescending(x => x.Zeitraum.Von)
            .ThenBy(x => x.Zeitraum.Bis == null)
            .ThenByDescending(x => x.Zeitraum.Bis)
            .ThenByDescending(x => x.ID)
            .ToArrayAsync();

        // Same filter and ordering as the general list, on the academic set.
        var akademischeSchulbesuche = await db.SchuldatenAkademisch.Include(x => x.Schulabschluss)
            .Include(x => x.Institut)
            .Where(x => x.SchuldatenTeilnehmerID == personId && !x.TechDaten.Geloescht)
            .OrderBy(x => x.Zeitraum.Von == null)
            .ThenByDescending(x => x.Zeitraum.Von)
            .ThenBy(x => x.Zeitraum.Bis == null)
            .ThenByDescending(x => x.Zeitraum.Bis)
            .ThenByDescending(x => x.ID)
            .ToArrayAsync();

        // Each entity is wrapped in a type-specific view model; the wrapper's class is what later
        // methods switch on.
        AllgemeineSchulbesuche = new ObservableCollection<ISchuldaten>(allgemeineSchulbesuche.Select(x => new SchuldatenAllgemeinViewModel(x)));
        BeruflicheSchulbesuche = new ObservableCollection<ISchuldaten>(beruflicheSchulbesuche.Select(x => new SchuldatenBeruflichViewModel(x)));
        AkademischeSchulbesuche = new ObservableCollection<ISchuldaten>(akademischeSchulbesuche.Select(x => new SchuldatenAkademischViewModel(x)));

        // Handlers are attached to the newly created collections, so collections from an earlier
        // load no longer drive the visibilities.
        AllgemeineSchulbesuche.CollectionChanged += AllgemeinCollectionChanged;
        AkademischeSchulbesuche.CollectionChanged += AkademischCollectionChanged;
        BeruflicheSchulbesuche.CollectionChanged += BeruflichCollectionChanged;

        // The initial visibility of each add button comes from whether the list has any entries,
        // mapped through ToVisibilityReverse.
        AddAllgemeinenSchulbesuchVisibility = AllgemeineSchulbesuche.Any().ToVisibilityReverse();
        AddBeruflichenSchulbesuchVisibility = BeruflicheSchulbesuche.Any().ToVisibilityReverse();
        AddAkademischenSchulbesuchVisibility = AkademischeSchulbesuche.Any().ToVisibilityReverse();

        ClearBusy();
    }

    /// <summary>
    /// Runs on every add or remove in the general list, including removals done by delete, type
    /// change and the removed-entry paths.
    /// </summary>
    private void AllgemeinCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        AddAllgemeinenSchulbesuchVisibility = AllgemeineSchulbesuche.Any().ToVisibilityReverse();
    }

    private void BeruflichCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        AddBeruflichenSchulbesuchVisibility = BeruflicheSchulbesuche.Any().ToVisibilityReverse();
    }

    private void AkademischCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        AddAkademischenSchulbesuchVisibility = AkademischeSchulbesuche.Any().ToVisibilityReverse();
    }

    #region CommandProperties

    /// <summary>
    /// Command parameter is an ISchuldaten instance or a type object; see AddCommandExecutedCore.
    /// </summary>
    public RelayCommand<object> AddCommand { get; set; }

    public RelayCommand<ISchuldaten> EditCommand { get; private set; }

    public RelayCommand<ISchuldaten> DeleteCommand { get; private set; }

    public RelayCommand<ISchuldaten> SetActiveCommand { get; private set; }

    public RelayCommand<ISchuldaten> SetInactiveCommand { get; private set; }

    #endregion

    #region CommandMethods

    private void AddCommandExecuted(object? item)
    {
        // The add action runs only if PermissionManager grants write access for this view; the
        // same view key and level guard edit and delete.
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "0F5D5600-7C6D-45FF-A5BB-B33196990DD2", Permissions, () => AddCommandExecutedCore(item));
    }

    /// <summary>
    /// Resolves which entry kind to create: an existing entry contributes its runtime type, a type
    /// object is used directly, and any other parameter, including null, ends the method without a
    /// dialog.
    /// </summary>
    private void AddCommandExecutedCore(object? item)
    {
        Type? type = null;
        if (item is ISchuldaten schuldaten)
        {
            type = schuldaten.GetType();
        }
        else if (item is System.Reflection.TypeInfo ti)
        {
            type = ti;
        }

        if (type == null)
        {
            return;
        }

        // Matching is by class name string, so a renamed view model class falls through to the
        // exception; the new, empty instance has ID 0, which EditItem treats as a new entry.
        ISchuldaten inner = type.Name switch
        {
            "SchuldatenAkademischViewModel" => new SchuldatenAkademischViewModel(),
            "SchuldatenAllgemeinViewModel" => new SchuldatenAllgemeinViewModel(),
            "SchuldatenBeruflichViewModel" => new SchuldatenBeruflichViewModel(),
            _ => throw new ArgumentOutOfRangeException()
        };

        EditItem(inner);
    }

    private void EditCommandExecuted(ISchuldaten item)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "0F5D5600-7C6D-45FF-A5BB-B33196990DD2", Permissions, () => EditItem(item));
    }

    private void DeleteCommandExecuted(ISchuldaten item)
    {
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "0F5D5600-7C6D-45FF-A5BB-B33196990DD2", Permissions, () => DeleteCommandExecutedCore(item));
    }

    /// <summary>
    /// Shows a kind-specific yes/no question; an entry of any other type yields false, so nothing
    /// is asked or deleted.
    /// </summary>
    private void DeleteCommandExecutedCore(ISchuldaten item)
    {
        var confirmDeletion = item switch
        {
            SchuldatenAkademischViewModel => Msg.Show("Schulbesuch löschen", "(Fach-) Hochschulbesuch löschen?", "Möchten Sie den ausgewählten (Fach-) Hochschulbesuch wirklich löschen?",
                           MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes,
            SchuldatenAllgemeinViewModel => Msg.Show("Schulbesuch löschen", "Allgemeinen Schulbesuch löschen?", "Möchten Sie den ausgewählten allgemeinen Schulbesuch wirklich löschen?",
                           MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes,
            SchuldatenBeruflichViewModel => Msg.Show("Schulbesuch löschen", "Berufsschulbesuch löschen?", "Möchten Sie den ausgewählten Berufsschulbesuch wirklich löschen?",
                           MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes,
            _ => false
        };

        if (confirmDeletion)
        {
            DeleteItem(item);
        }
    }

    /// <summary>
    /// Enables "set active" only for a non-null entry that is not already current;
    /// SetInactiveCommandCanExecute is the exact opposite for non-null entries.
    /// </summary>
    private bool SetActiveCommandCanExecute(ISchuldaten? item)
    {
        if (item is null)
            return false;

        return !item.IstAktuell;
    }

    private void SetActiveCommandExecuted(ISchuldaten item)
    {
        // Both active and inactive commands route to the same toggle method under the same
        // permission key; the entry's current IstAktuell decides which way it flips.
        PermissionManager.ProtectCommand("8C5B7E90-E94C-4DCE-B6B5-054520C72F39", Permissions,
            () => ToggleActiveSchulbesuch(item));
    }

    private bool SetInactiveCommandCanExecute(ISchuldaten? item)
    {
        return item is not null && item.IstAktuell;
    }

    private void SetInactiveCommandExecuted(ISchuldaten item)
    {
        PermissionManager.ProtectCommand("8C5B7E90-E94C-4DCE-B6B5-054520C72F39", Permissions,
            () => ToggleActiveSchulbesuch(item));
    }
    #endregion

    #region Methods

    /// <summary>
    /// Flags the entry as deleted through TechDaten.DeletedNow instead of removing the row from its
    /// set; LoadData skips rows whose Geloescht flag is set.
    /// </summary>
    internal void DeleteItem(ISchuldaten schuldaten)
    {
        SetBusy("Eintrag wird gelöscht...");

        using var db = ConnectionManager.NewDataContext("DeleteItem");

        SchuldatenBase item = null;
        // The runtime type of the wrapper selects the table to search; any other type leaves item
        // null and the method returns quietly.
        switch (schuldaten)
        {
            case SchuldatenBeruflichViewModel:
                item = db.SchuldatenBeruflich.SingleOrDefault(x => x.ID == schuldaten.ID);
                break;
            case SchuldatenAllgemeinViewModel:
                item = db.SchuldatenAllgemein.SingleOrDefault(x => x.ID == schuldaten.ID);
                break;
            case SchuldatenAkademischViewModel:
                item = db.SchuldatenAkademisch.SingleOrDefault(x => x.ID == schuldaten.ID);
                break;
        }

        // When another session already removed the row, the busy indicator is cleared and the list
        // is left unchanged.
        if (item == null)
        {
            ClearBusy();
            return;
        }
        
        item.TechDaten.DeletedNow();

        try
        {
            db.SaveChanges();
            // The entry leaves the list only after the save succeeded, so a failed save keeps it
            // visible.
            RemoveItemFromCollection(schuldaten);
        }
        catch (RetryLimitExceededException dax)
        {
            if (dax.InnerException != null)
            {
                throw dax.InnerException;
            }
            throw;
        }
        catch
        {
            throw;
        }
        
        ClearBusy();        
    }

    /// <summary>
    /// Removes by ID rather than by reference, so a different wrapper instance with the same ID
    /// works; Single throws if the list does not hold that ID exactly once.
    /// </summary>
    private void RemoveItemFromCollection(ISchuldaten schuldaten)
    {
        switch (schuldaten)
        {
            case SchuldatenBeruflichViewModel:
                BeruflicheSchulbesuche.Remove(BeruflicheSchulbesuche.Single(x => x.ID == schuldaten.ID));
                break;
            case SchuldatenAllgemeinViewModel:
                AllgemeineSchulbesuche.Remove(AllgemeineSchulbesuche.Single(x => x.ID == schuldaten.ID));
                break;
            case SchuldatenAkademischViewModel:
                AkademischeSchulbesuche.Remove(AkademischeSchulbesuche.Single(x => x.ID == schuldaten.ID));
                break;
        }
    }

    /// <summary>
    /// Shared dialog buttons; the Id values are what EditItem switches on after the dialog closes.
    /// </summary>
    private static readonly UICommand OkDialogCommand = new()
    {
        Id = MessageResult.OK,
        Caption = Strings.ButtonTextSaveAndClose,
        IsCancel = false,
        IsDefault = true
    };

    private static readonly UICommand CancelDialogCommand = new()
    {
        Id = MessageResult.Cancel,
        Caption = Strings.ButtonTextCancelAndDiscard,
        IsCancel = true,
        IsDefault = false
    };

    /// <summary>
    /// Legt fest, ob es sich beim übergebenen Datensatz um eine Neuanlage handelt oder um eine Bearbeitung. Zeigt dann einen
    /// Dialog an, in dem der Datensatz bearbeitet werden kann. Der Dialog wird je nach Eintragstyp angepasst.
    /// </summary>
    /// <param name="schuldaten"></param>
    internal void EditItem(ISchuldaten schuldaten)
    {
        // ID 0 marks an entry that was never saved, as created by AddCommandExecutedCore.
        var isNewItem = schuldaten.ID == 0;

        if (isNewItem)
        { 
            // Sofern es sich um eine Neuanlage handelt werden hier die benötigten Standardwerte
            // für den Eintrag gesetzt und manuelle Vorgaben (Null-Values) initialisiert
            schuldaten.TechDaten = new TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = MainModule.ActUser.Acronym };
            schuldaten.SchuldatenTeilnehmerID = MainModule.TeilnehmerOperations.Active.ID;
            schuldaten.Zeitraum = new ZeitraumType();
        }

        // Any type other than the three wrappers throws before a dialog opens.
        var title = schuldaten switch
        {
            SchuldatenAkademischViewModel => isNewItem
                ? "Neuen Hochschul-/Universitätsbesuch hinzufügen"
                : "Hochschul-/Universitätsbesuch bearbeiten",
            SchuldatenAllgemeinViewModel => isNewItem
                ? "Neuen allgemeinbildenden Schulbesuch hinzufügen"
                : "Allgemeinbildenden Schulbesuch bearbeiten",
            SchuldatenBeruflichViewModel => isNewItem
                ? "Neuen beruflichen Schulbesuch hinzufügen"
                : "Beruflichen Schulbesuch bearbeiten",
            _ => throw new ArgumentOutOfRangeException(nameof(schuldaten), schuldaten, null)
        };

        // The edit view model receives the wrapper itself together with the new/existing flag; the
        // dialog edits against it.
        var schuldatenEditViewModel = new SchulbesucheEditViewModel(schuldaten, isNewItem);        

        var dialogService = GetDialogService("SchulbesuchEditDialog");
        var result = dialogService.ShowDialog([OkDialogCommand, CancelDialogCommand],
            title, schuldatenEditViewModel);

        // A null result (dialog closed without either button) saves nothing and restores nothing.
        if (result == null) return;

        switch (result.Id)
        {
            case MessageResult.OK:
                {
                    // Sonderfall: Eine Änderung des Eintragstyps ist nur bei einer Neuanlage erlaubt
                    if (schuldatenEditViewModel.TypeChanged)
                    {
                        // A changed entry type on a new entry is saved as new; on an existing
                        // entry the dialog result is rejected with an exception and nothing is
                        // written.
                        if (isNewItem)
                        {
                            SaveItem(true, schuldatenEditViewModel);
                        }
                        else
                        {
                            throw new Exception(
                                    "Eine Änderung des Eintragstyps ist nur bei Neuanlage des Eintrags erlaubt. Eine nachträgliche Änderung ist nicht gestattet.");
                        }
                    }
                    else
                    {
                        SaveItem(isNewItem, schuldatenEditViewModel);
                    }
                }
                break;
            case MessageResult.Cancel:
                // Hinweis: Das Zurückrollen der Änderungen erfolgt nur bei bereits vorhandenen Datensätzen.
                if (!isNewItem)
                {
                    // Existing entries get their values reset after a cancel; new entries are just
                    // dropped because they were never added to a list.
                    schuldaten.RestoreOriginalValues();
                }
                break;
        }
    }

    /// <summary>
    /// Saves an item (new or changed) in database and refreshes collection view models
    /// </summary>
    /// <param name="isNewItem">Flag indicating whether item is new and has to be added to collection</param>
    /// <param name="editVm"></param>
    private void SaveItem(bool isNewItem, SchulbesucheEditViewModel editVm)
    {
        // Without changes the method returns before setting busy, so no database context is
        // opened.
        if (!editVm.HasChanges) return;

        SetBusy("Eintrag wird gespeichert...");

        // An entry whose type changed and that already exists in the database cannot be converted
        // in place: the old row is flagged deleted through the shared SchuldatenBase set and the
        // edited data is stored as a new row of the new kind.
        if (editVm.SchuldatenTypeChanged && editVm.StartDaten.ID != 0)
        {
            using var db = ConnectionManager.NewDataContext("SaveItem");

            var item = db.SchuldatenBase.Single(x => x.ID == editVm.StartDaten.ID);
            item.TechDaten.DeletedNow();

            try
            {
                db.SaveChanges();
                // Entferne editVm.StartDaten aus der Auflistung (= alte Collection)
                RemoveItemFromCollection(editVm.StartDaten);
                // Werte des editVm.Schuldaten als neuen Eintrag zurücksetzen (= neue Collection)
                editVm.Schuldaten.ID = 0;
                // ID 0 and fresh TechDaten make the following save insert a new row instead of
                // looking up the old one.
                editVm.Schuldaten.TechDaten = new TechDatenType();
                // Eintrag wird als Neuanlage gespeichert
                isNewItem = true;
            }
            catch (RetryLimitExceededException dax)
            {
                if (dax.InnerException != null)
                {
                    throw dax.InnerException;
                }
                throw;
            }
            catch
            {
                throw;
            }
        }

        // The switch uses the runtime type of the edited data, which after a type change differs
        // from StartDaten's; that puts the entry into the list of its new kind.
        switch (editVm.Schuldaten)
        {
            case SchuldatenAkademischViewModel schuldatenVm:
                SaveAkademischeSchuldaten(isNewItem, editVm, schuldatenVm);
                break;
            case SchuldatenAllgemeinViewModel schuldatenVm:
                SaveAllgemeineSchuldaten(isNewItem, editVm, schuldatenVm);
                break;
            case SchuldatenBeruflichViewModel schuldatenVm:
                SaveBerufsSchuldaten(isNewItem, editVm, schuldatenVm);
                break;
        }

        // Reached only when the save paths do not throw.
        ClearBusy();
    }

    /// <summary>
    /// Zeigt eine entsprechende Meldung an, wenn der Eintrag während der Bearbeitung gelöscht wurde und den Anwender diesen
    /// Eintrag neu anzulegen wünscht (= neuer Datensatz) oder nicht (= Bearbeitung abbrechen).
    /// </summary>
    /// <returns></returns>
    private MsgResult ShowRemovedEntryMsg() => Msg.Show("Schule & Beruf", "Eintrag nicht mehr vorhanden",
        "Dieser Eintrag wurde während der Bearbeitung von einem anderen Benutzer gelöscht. Möchten Sie einen neuen Eintrag mit den gleichen Daten erstellen oder die Bearbeitung abbrechen?", MsgButtons.OKCancel, MsgIcons.Info);

    /// <summary>
    /// Save (new or changed) Akademische Schuldaten to the database
    /// </summary>
    /// <param name="isNewItem">Flag indicating whether the item is new or has to be updated</param>
    /// <param name="editVm"></param>
    /// <param name="schuldatenVm"></param>
    private void SaveAkademischeSchuldaten(bool isNewItem, SchulbesucheEditViewModel editVm, SchuldatenAkademischViewModel schuldatenVm)
    {
        // New context per save, so entities loaded by earlier operations are not reused here.
        using var db = ConnectionManager.NewDataContext(nameof(SaveAkademischeSchuldaten));

        SchuldatenAkademisch? schuldaten = null;
        if (isNewItem)
        {
            // WriteValues copies the view model's values onto the new entity, which is added
            // through the base set; it receives its ID on SaveChanges.
            schuldaten = new SchuldatenAkademisch { SchuldatenTeilnehmerID = editVm.Schuldaten.SchuldatenTeilnehmerID };
            schuldatenVm.WriteValues(schuldaten);
            db.SchuldatenBase.Add(schuldaten);
        }
        else
        {
            // Loads the row with both navigation properties and only if not flagged deleted, so a
            // row deleted elsewhere counts as missing.
            schuldaten = db.SchuldatenAkademisch.Include(x => x.Schulabschluss).Include(x => x.Institut).SingleOrDefault(x => x.ID == editVm.Schuldaten.ID && !x.TechDaten.Geloescht);
            // Eintrag nicht mehr in DB vorhanden (gelöscht durch andere, parallel angemeldete Session)?
            // Dann einen neuen Eintrag mit den bisherigen Daten erstellen.
            if (schuldaten == null)
            {
                if (ShowRemovedEntryMsg() != MsgResult.OK)
                {
                    // On cancel the stale entry is taken out of the list so it matches the
                    // database.
                    RemoveItemFromCollection(schuldatenVm);
                    return;
                }

                // On OK a new row is inserted with the edited data; isNewItem stays false, so the
                // wrapper, already in the list, is not added again.
                schuldaten = new SchuldatenAkademisch { SchuldatenTeilnehmerID = editVm.Schuldaten.SchuldatenTeilnehmerID };
                schuldatenVm.WriteValues(schuldaten);
                db.SchuldatenBase.Add(schuldaten);
            }
            else
            {
                // For an existing row the change stamp is set on the view model before WriteValues
                // copies everything onto the tracked entity.
                schuldatenVm.TechDaten.ChangedNow();
                schuldatenVm.WriteValues(schuldaten);
            }
        }

        try
        {
            db.SaveChanges();

            // Wurde der Zeitraum bearbeitet, dann aktualisiere den angezeigten Zeitraumtext im ViewModel
            if (isNewItem || !Equals(schuldatenVm.OriginalItem.Zeitraum, schuldatenVm.Zeitraum))
            {
                schuldatenVm.RefreshZeitraumDisplayText();
            }

            // Hinweis: Das zugehörige navigation-Objekt muss für die folgenden Änderungen zur Aktualisierung des
            // Datagrids einmal explizit von der Datenhaltung (DB) abgerufen werden. Ohne diese Anweisung würde der enitity
            // framework zwar die in der DB hinterlegten Daten der navigation-Eigenschaft für die Aktualisierung des Arbeitsspeichers
            // übernehmen, die aktuellen Anpassungen aber nicht.
            if (schuldatenVm.HasInstitutIDChanged(schuldatenVm.OriginalItem?.InstitutID))
            {
                schuldaten.Institut = db.Kontakte.First(x => x.ID == schuldatenVm.InstitutID && !x.TechDaten.Geloescht);
            }

            if (schuldatenVm.HasSchulabschlussIDChanged(schuldatenVm.OriginalItem?.SchulabschlussID))
            {
                schuldaten.Schulabschluss = db.Schulabschluesse.First(x => x.ID == schuldatenVm.SchulabschlussID && !x.TechDaten.Geloescht);
            }

            // Reading back copies values set by the save, such as a new ID, into the wrapper;
            // OriginalItem then becomes the baseline for the next comparison.
            schuldatenVm.ReadValues(schuldaten);
            schuldatenVm.OriginalItem = schuldaten;

            if (isNewItem)
            {
                // Adding fires the list's CollectionChanged, which recomputes the add-button
                // visibility.
                AkademischeSchulbesuche.Add(schuldatenVm);
            }
        }
        catch (RetryLimitExceededException dax)
        {
            if (dax.InnerException != null)
            {
                throw dax.InnerException;
            }
            throw;
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Save (new or changed) Allgemeine Schuldaten to the database
    /// </summary>
    /// <param name="isNewItem">Flag indicating whether the item is new or has to be updated</param>
    /// <param name="editVm"></param>
    /// <param name="schuldatenVm"></param>
    private void SaveAllgemeineSchuldaten(bool isNewItem, SchulbesucheEditViewModel editVm, SchuldatenAllgemeinViewModel schuldatenVm)
    {
        // Same flow as the academic save, applied to general school entries.
        using var db = ConnectionManager.NewDataContext(nameof(SaveAllgemeineSchuldaten));

        SchuldatenAllgemein? schuldaten = null;
        if (isNewItem)
        {
            schuldaten = new SchuldatenAllgemein { SchuldatenTeilnehmerID = editVm.Schuldaten.SchuldatenTeilnehmerID };
            schuldatenVm.WriteValues(schuldaten);
            db.SchuldatenBase.Add(schuldaten);
        }
        else
        {
            schuldaten = db.SchuldatenAllgemein.Include(x => x.Schulabschluss).Include(x => x.Institut).SingleOrDefault(x => x.ID == editVm.Schuldaten.ID && !x.TechDaten.Geloescht);
            // Eintrag nicht mehr in DB vorhanden (gelöscht durch andere, parallel angemeldete Session)?
            // Dann einen neuen Eintrag mit den bisherigen Daten erstellen.
            if (schuldaten == null)
            {
                if (ShowRemovedEntryMsg() != MsgResult.OK)
                {
                    RemoveItemFromCollection(schuldatenVm);
                    return;
                }

                // The replacement row takes the participant ID from the wrapper itself, where the
                // other two save methods read it through editVm.Schuldaten.
                schuldaten = new SchuldatenAllgemein { SchuldatenTeilnehmerID = schuldatenVm.SchuldatenTeilnehmerID };
                schuldatenVm.WriteValues(schuldaten);
                db.SchuldatenBase.Add(schuldaten);
            }
            else
            {
                schuldatenVm.TechDaten.ChangedNow();
                schuldatenVm.WriteValues(schuldaten);
            }
        }

        try
        {
            db.SaveChanges();

            // Wurde der Zeitraum bearbeitet, dann aktualisiere den angezeigten Zeitraumtext im ViewModel
            if (isNewItem || !Equals(schuldatenVm.OriginalItem.Zeitraum, schuldatenVm.Zeitraum))
            {
                schuldatenVm.RefreshZeitraumDisplayText();
            }

            // Hinweis: Das zugehörige navigation-Objekt muss für die folgenden Änderungen zur Aktualisierung des
            // Datagrids einmal explizit von der Datenhaltung (DB) abgerufen werden. Ohne diese Anweisung würde der enitity
            // framework zwar die in der DB hinterlegten Daten der navigation-Eigenschaft für die Aktualisierung des Arbeitsspeichers
            // übernehmen, die aktuellen Anpassungen aber nicht.
            if (schuldatenVm.HasInstitutIDChanged(schuldatenVm.OriginalItem?.InstitutID))
            {
                schuldaten.Institut = db.Kontakte.First(x => x.ID == schuldatenVm.InstitutID && !x.TechDaten.Geloescht);
            }

            if (schuldatenVm.HasSchulabschlussIDChanged(schuldatenVm.OriginalItem?.SchulabschlussID))
            {
                schuldaten.Schulabschluss = db.Schulabschluesse.First(x => x.ID == schuldatenVm.SchulabschlussID && !x.TechDaten.Geloescht);
            }

            schuldatenVm.ReadValues(schuldaten);
            schuldatenVm.OriginalItem = schuldaten;

            if (isNewItem)
            {
                // Added only after ReadValues, so the list gets the wrapper with its saved values.
                AllgemeineSchulbesuche.Add(schuldatenVm);
            }
        }
        catch (RetryLimitExceededException dax)
        {
            if (dax.InnerException != null)
            {
                throw dax.InnerException;
            }
            throw;
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Save (new or changed) Berufs Schuldaten to the database
    /// </summary>
    /// <param name="isNewItem">Flag indicating whether the item is new or has to be updated</param>
    /// <param name="editVm"></param>
    /// <param name="schuldatenVm"></param>
    private void SaveBerufsSchuldaten(bool isNewItem, SchulbesucheEditViewModel editVm, SchuldatenBeruflichViewModel schuldatenVm)
    {
        // Same flow as the academic save, applied to vocational entries.
        using var db = ConnectionManager.NewDataContext(nameof(SaveBerufsSchuldaten));

        SchuldatenBeruflich? schuldaten = null;
        if (isNewItem)
        {
            schuldaten = new SchuldatenBeruflich { SchuldatenTeilnehmerID = editVm.Schuldaten.SchuldatenTeilnehmerID };
            schuldatenVm.WriteValues(schuldaten);
            db.SchuldatenBase.Add(schuldaten);
        }
        else
        {
            schuldaten = db.SchuldatenBeruflich.Include(x => x.Schulabschluss).Include(x => x.Institut).SingleOrDefault(x => x.ID == editVm.Schuldaten.ID && !x.TechDaten.Geloescht);
            // Eintrag nicht mehr in DB vorhanden (gelöscht durch andere, parallel angemeldete Session)?
            // Dann einen neuen Eintrag mit den bisherigen Daten erstellen.
            if (schuldaten == null)
            {
                if (ShowRemovedEntryMsg() != MsgResult.OK)
                {
                    RemoveItemFromCollection(schuldatenVm);
                    return;
                }

                schuldaten = new SchuldatenBeruflich { SchuldatenTeilnehmerID = editVm.Schuldaten.SchuldatenTeilnehmerID };
                schuldatenVm.WriteValues(schuldaten);
                db.SchuldatenBase.Add(schuldaten);
            }
            else
            {
                schuldatenVm.TechDaten.ChangedNow();
                schuldatenVm.WriteValues(schuldaten);
            }
        }

        try
        {
            db.SaveChanges();

            // Wurde der Zeitraum bearbeitet, dann aktualisiere den angezeigten Zeitraumtext im ViewModel
            if (isNewItem || !Equals(schuldatenVm.OriginalItem.Zeitraum, schuldatenVm.Zeitraum))
            {
                schuldatenVm.RefreshZeitraumDisplayText();
            }

            // Hinweis: Das zugehörige navigation-Objekt muss für die folgenden Änderungen zur Aktualisierung des
            // Datagrids einmal explizit von der Datenhaltung (DB) abgerufen werden. Ohne diese Anweisung würde der enitity
            // framework zwar die in der DB hinterlegten Daten der navigation-Eigenschaft für die Aktualisierung des Arbeitsspeichers
            // übernehmen, die aktuellen Anpassungen aber nicht.
            if (schuldatenVm.HasInstitutIDChanged(schuldatenVm.OriginalItem?.InstitutID))
            {
                schuldaten.Institut = db.Kontakte.First(x => x.ID == schuldatenVm.InstitutID && !x.TechDaten.Geloescht);
            }

            if (schuldatenVm.HasSchulabschlussIDChanged(schuldatenVm.OriginalItem?.SchulabschlussID))
            {
                schuldaten.Schulabschluss = db.Schulabschluesse.First(x => x.ID == schuldatenVm.SchulabschlussID && !x.TechDaten.Geloescht);
            }

            // Here the wrapper is added to the list before ReadValues runs, unlike the other two
            // save methods.
            if (isNewItem)
            {
                BeruflicheSchulbesuche.Add(schuldatenVm);
            }

            schuldatenVm.ReadValues(schuldaten);
            schuldatenVm.OriginalItem = schuldaten;
        }
        catch (RetryLimitExceededException dax)
        {
            if (dax.InnerException != null)
            {
                throw dax.InnerException;
            }
            throw;
        }
        catch
        {
            throw;
        }
    }

    /// <summary>
    /// Computes the new flag: true only for the toggled entry and only if it was not current
    /// before; every other entry passed in becomes false. Example: entry A is current and the user
    /// activates B; A gets ID mismatch, so false; B matches and was not current, so true.
    /// Deactivating A alone gives true &amp;&amp; false, so false.
    /// </summary>
    private void UpdateIstAktuell(ISchuldaten item, QlDataContext db, int editedSchuldatenId)
    {
        bool istAktuell = (item.ID == editedSchuldatenId) && (!item.IstAktuell);

        // The lookup goes through the shared base set by ID alone, so it finds the entry whatever
        // its kind.
        var oldSchuldaten = db.SchuldatenBase.SingleOrDefault(x => x.ID == item.ID && !x.TechDaten.Geloescht);

        // Eintrag nicht mehr in DB vorhanden (gelöscht durch andere, parallel angemeldete Session)?
        if (oldSchuldaten == null)
        {
            // A row deleted by another session is reported and dropped from the list; its flag is
            // not written.
            Msg.Show("Schule & Beruf", "Eintrag nicht mehr vorhanden",
                $"Der Eintrag '{item.Bezeichnung}' wurde von einem anderen Benutzer gelöscht. Änderungen für diesen Eintrag werden nicht übernommen.",
                MsgButtons.OK, MsgIcons.Warning);

            RemoveItemFromCollection(item);
            return;
        }

        // Both the tracked entity and the wrapper are updated, so the grid reflects the change
        // without a reload; the entity change is written by the caller's SaveChanges.
        oldSchuldaten.IstAktuell = istAktuell;
        item.IstAktuell = istAktuell;
    }


    /// <summary>
    /// Setzt/entfernt den als Aktuell markierten Schulbesuch, wird von den Befehlen SetActive/SetInactive ausgelöst.
    /// </summary>
    /// <param name="schuldaten"></param>
    internal void ToggleActiveSchulbesuch(ISchuldaten schuldaten)
    {
        // Only genericText has a {0} placeholder; with activeText, string.Format ignores the name
        // argument.
        const string genericText = "Sie sind im Begriff, den Eintrag \"{0}\" zum aktuellen Schulbesuch zu machen. Möchten Sie fortfahren?";
        const string activeText = "Sie sind im Begriff den Status \"Aktueller Schulbesuch\" zu entfernen. Fortsetzen?";

        string msg = string.Format(schuldaten.IstAktuell ? activeText : genericText, schuldaten.Bezeichnung);


        // Anything but Yes leaves all flags unchanged and opens no context.
        if (Msg.Show("Aktuelle Schule ändern", "Aktuelle Schule ändern?", msg, MsgButtons.YesNo, MsgIcons.Info) != MsgResult.Yes)
        {
            return;
        }

        using var db = ConnectionManager.NewDataContext(nameof(ToggleActiveSchulbesuch));

        // The toggled ID is captured once and passed to every UpdateIstAktuell call, so each list
        // compares against the same entry.
        int ebeditedSchuldatenId = schuldaten.ID;

        // Picks the toggled entry plus every entry currently marked current, so at most one
        // current entry remains across all three lists. ToArray takes a snapshot because
        // UpdateIstAktuell may remove entries from the list during the loop.
        foreach (var item in AllgemeineSchulbesuche.Where(x => x.ID == schuldaten.ID || x.IstAktuell).ToArray())
        {
            UpdateIstAktuell(item, db, ebeditedSchuldatenId);
        }

        foreach (var item in AkademischeSchulbesuche.Where(x => x.ID == schuldaten.ID || x.IstAktuell).ToArray())
        {
            UpdateIstAktuell(item, db, ebeditedSchuldatenId);
        }

        foreach (var item in BeruflicheSchulbesuche.Where(x => x.ID == schuldaten.ID || x.IstAktuell).ToArray())
        {
            UpdateIstAktuell(item, db, ebeditedSchuldatenId);
        }

        try
        {
            // All flag changes from the three loops are committed together in one SaveChanges.
            db.SaveChanges();
        }
        catch (RetryLimitExceededException dax)
        {
            if (dax.InnerException != null)
            {
                throw dax.InnerException;
            }
            throw;
        }
        catch
        {
            throw;
        }
    }

    #endregion

}
}
