/*
 * Lists, edits and stores the bank details of a person or a company. LoadData reads the owner type
 * and id from the navigation parameter and loads the owner's rows that are not flagged as deleted.
 * SaveData runs synchronously: it marks the queued ids with DeletedNow, merges the edited view
 * models through SaveCollectionAsync, and commits everything in one SaveChangesAsync. If new rows
 * were saved, it then reloads the list.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.SdKontakt;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.ViewModels;

public class BankverbindungenViewModel : CollectionNavViewModelBase
{
    /// <summary>
    /// Assigned in LoadData; both the loading and saving paths and the permission check depend on
    /// it.
    /// </summary>
    private BankverbindungenViewParams ReceivedParameters;

    public BankverbindungenViewModel()
    {
        // Starts empty so SaveDataRequested can read Count before anything has been deleted.
        DeletedIds = [];
    }

    // Zur Anzeige stehende Bankverbindungen
    public ObservableCollection<BankverbindungViewModel> Bankverbindungen 
    { 
        get => GetValue<ObservableCollection<BankverbindungViewModel>>(nameof(Bankverbindungen)); 
        set => SetValue(value, nameof(Bankverbindungen)); 
    }

    // IDs der zu löschenden Bankverbindungen
    public List<int> DeletedIds 
    { 
        get => GetValue<List<int>>(nameof(DeletedIds)); 
        set => SetValue(value, nameof(DeletedIds)); 
    }

    public override async void LoadData(LoadEventMessage data)
    {
        SetBusy("Bankverbindungen werden abgerufen...");
        // The unboxing cast throws if the navigation parameter is not a
        // BankverbindungenViewParams.
        ReceivedParameters = (BankverbindungenViewParams)NavigationParameter;
        await LoadDataAsync();
        ClearBusy();

    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    private async Task LoadDataAsync()
    {
        await using var db = ConnectionManager.NewDataContext("LoadDataAsync");

        int ownerId = ReceivedParameters.GetOwnerId();
        // The filter depends on the owner type; for example, Person with owner id 42 selects rows
        // with PersonID 42 whose Geloescht flag is false. Any other owner type throws.
        var dbItems =
            ReceivedParameters.OwnerType switch
            {
                BankverbindungOwnerType.Person => await db.Bankverbindungen.Where(x => x.PersonID == ownerId && x.TechDaten.Geloescht == false).ToArrayAsync(),
                BankverbindungOwnerType.Firma => await db.Bankverbindungen.Where(x => x.FirmaID == ownerId && x.TechDaten.Geloescht == false).ToArrayAsync(),
                _ => throw new Exception("Fehlende Implementierung für diesen OwnerType"),
            };

        // Replaces the whole collection instead of filling the existing one, so bindings see a new
        // instance after each load.
        Bankverbindungen = new ObservableCollection<BankverbindungViewModel>(dbItems.Select(x => new BankverbindungViewModel(x)));
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        // True if any row has changes or at least one id is queued for deletion.
        return Bankverbindungen.Any(x => x.HasChanges) || DeletedIds.Count > 0;
    }

    public override bool SaveData(SaveEventMessage data)
    {
        SetBusy("Bankverbindungen werden gespeichert...");
        // Blocks until SaveDataAsync finishes; the method always returns true once no exception
        // escaped.
        AsyncHelper.RunSync(SaveDataAsync);
        ClearBusy();

        return true;
    }

    private async Task SaveDataAsync()
    {
        var db = ConnectionManager.NewDataContext("SaveDataAsync");
        try
        {
            // Captured before the merge, so the later reload depends on which rows were new at the
            // start of the save.
            var hasNewItems = Bankverbindungen.Any(x => x.Id == 0);

            if (DeletedIds.Count > 0)
            {
                // For example, DeletedIds [3, 7] loads those two rows and calls DeletedNow on
                // each; the change is only written by the SaveChangesAsync call below.
                var dbItemsToDel = await db.Bankverbindungen.Where(x => DeletedIds.Contains(x.ID)).ToArrayAsync();
                foreach (var dbItem in dbItemsToDel)
                    dbItem.TechDaten.DeletedNow();
                // Cleared only after SaveChangesAsync succeeds, so a failed save keeps the ids.
            }

            await SaveCollectionAsync(
                Bankverbindungen, db.Bankverbindungen,
                isNewItemFunc: item => item.Id == 0,
                getDbItems: items =>
                {
                    var ids = items.Select(b => b.Id).ToArray();
                    return db.Bankverbindungen.Where(x => ids.Contains(x.ID)).ToArrayAsync();
                },
                getVmItem: (dbItems, item) => dbItems.SingleOrDefault(x => x.ID == item.Id),
                setDefaults: item =>
                {
                    // New rows are attached to the owner through PersonID or FirmaID, depending on
                    // the owner type; any other type throws.
                    switch (ReceivedParameters.OwnerType)
                    {
                        case BankverbindungOwnerType.Person:
                            item.PersonID = ReceivedParameters.GetOwnerId();
                            break;
                        case BankverbindungOwnerType.Firma:
                            item.FirmaID = ReceivedParameters.GetOwnerId();
                            break;
                        default:
                            throw new Exception("Fehlende Implementierung für diesen OwnerType");
                    }
                }
            );

            // Deletions and merged edits are committed together in this single call.
            await db.SaveChangesAsync();
            DeletedIds.Clear();

            // The reload runs through LoadDataAsync with its own context, while this context is
            // still open until the finally block.
            if (hasNewItems)
            {
                // Daten nochmal laden, wenn Elemente hinzugefügt wurden
                await LoadDataAsync();
            }
        }
        finally
        {
            // The context is disposed even when the save throws.
            if (db != null)
                await db.DisposeAsync();
        }
    }

    public void OnCheckPermissionRequested(
        Action continueExecution)
    {
        // continueExecution is passed to ProtectView along with the write access level, the view
        // permission id and the page view model.
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ReceivedParameters.ViewPermissionId,
            ReceivedParameters.PageViewModel, continueExecution);
    }
}
