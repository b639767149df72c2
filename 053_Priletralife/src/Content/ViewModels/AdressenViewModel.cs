/*
 * Loads the addresses of one person or one company and shows them as editable item view models,
 * then writes new, changed and deleted addresses back through Entity Framework. LoadData reads the
 * owner from the navigation parameter and stores it in ReceivedParameters, and the save and
 * permission methods reuse it, so loading must come first. The load and save paths both query the
 * owner's addresses that are not marked deleted. DeletedIds gathers ids until the next save, which
 * marks them deleted and empties the list.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using static Priletra.life.Content.Views.Components.AdressenEdit;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers.Cases;
using Priletra.life.Managers.Permissions;
using System.Collections.ObjectModel;

namespace Priletra.life.Content.ViewModels;

public class AdressenViewModel : NavigationAwareDataViewModelBase
{
    /// <summary>
    /// DeletedIds starts as an empty list, so SaveDataRequested can read its Count before anything
    /// has been deleted.
    /// </summary>
    public AdressenViewModel()
    {
        DeletedIds = new List<int>();
    }

    public ObservableCollection<IAdressenBaseViewModel> Adressen { get => GetValue<ObservableCollection<IAdressenBaseViewModel>>(); set => SetValue(value); }

    /// <summary>
    /// These ids are matched against both Referenznummern and address rows when saving. The list is
    /// emptied after they are marked deleted.
    /// </summary>
    public List<int> DeletedIds { get => GetValue<List<int>>(); set => SetValue(value); }

    public AdressenViewParams ReceivedParameters { get => GetValue<AdressenViewParams>(); set => SetValue(value); }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
        // Indicate whether an action should go on or not
        return true;
    }

    /// <summary>
    /// The navigation parameter must be an AdressenViewParams, or the cast throws. The busy state
    /// is set before loading and cleared after it.
    /// </summary>
    public override async void LoadData(LoadEventMessage data)
    {
        SetBusy("Adressen werden geladen...");

        ReceivedParameters = (AdressenViewParams)NavigationParameter!;

        await LoadDataAsync();

        ClearBusy();
    }

    private async Task LoadDataAsync()
    {
        // Each load opens a new data context, which is disposed when this method exits.
        await using var ctx = ConnectionManager.NewDataContext();
        var owner = ReceivedParameters;

        IEnumerable<int> addressIds;

        List<AdressenBase> adressen;

        // Only the Person and Firma owner types are handled. Any other value throws.
        switch (owner.OwnerType)
        {
            case AdressenOwnerType.Person:

                // Land and FilterfelderAdressen are loaded together with each address, and rows
                // whose TechDaten.Geloescht flag is set are left out.
                var personenAdressen = await ctx.PersonenAdressen
                    .Include(p => p.Land)
                    .Include(p => p.FilterfelderAdressen)
                    .Where(x => x.PersonID == owner.OwnerId && !x.TechDaten.Geloescht).ToArrayAsync();

                // The typed array is copied into a List of the base type, so both branches fill
                // the same variable for the shared steps that follow.
                adressen = [.. personenAdressen];

                addressIds = adressen.Select(x => x.ID);

                break;
            case AdressenOwnerType.Firma:

                var firmenAdressen = await ctx.FirmenAdressen
                    .Include(p => p.Land)
                    .Include(p => p.FilterfelderAdressen)
                    .Where(x => x.FirmaId == owner.OwnerId && !x.TechDaten.Geloescht).ToArrayAsync();

                adressen = [.. firmenAdressen];

                addressIds = adressen.Select(x => x.ID);

                break;
            default:
                throw new Exception("Fehlende Implementierung für diesen EntityType");
        }

        // This query loads the reference numbers, with their Art, for the loaded address ids that
        // are not marked deleted. The Select above runs only when this query is built.
        var referenznummern = await ctx.Referenznummern
            .Include(p => p.Art)
            .Where(x => x.AdresseID.HasValue && addressIds.Contains(x.AdresseID.Value) && !x.TechDaten.Geloescht)
            .ToArrayAsync();

        switch (owner.OwnerType)
        {
            case AdressenOwnerType.Person:
                Adressen = new ObservableCollection<IAdressenBaseViewModel>(
                    adressen.OfType<PersonenAdressen>()
                            .Select(x => new PersonenAdresseViewModel(x)));
                break;
            case AdressenOwnerType.Firma:
                // ToList produces a list that SetInitialDefaults can add a placeholder address to
                // before the entries are wrapped.
                var entityList = adressen.OfType<FirmenAdressen>().ToList();

                SetInitialDefaults(entityList);

                Adressen = new ObservableCollection<IAdressenBaseViewModel>(
                    entityList.Select(x => new FirmenAdresseViewModel(x)));
                break;
            default:
                throw new Exception("Fehlende Implementierung für diesen EntityType");
        }
    }

    /// <summary>
    /// Before any load Adressen is null, so nothing is saved. After loading, a save runs if at
    /// least one item reports unsaved changes or at least one deletion is waiting.
    /// </summary>
    public override bool SaveDataRequested(SaveEventMessage data)
    {
        // Indicate whether an action should go on or not
        return Adressen != null && (Adressen.Any(x => x.HasUnsavedChanges()) || DeletedIds.Count > 0);
    }

    public override bool SaveData(SaveEventMessage data)
    {
        SetBusy("Adressen werden gespeichert...");

        // RunSync blocks until the async save has finished, so ClearBusy and the true result come
        // only after it completes.
        AsyncHelper.RunSync(SaveDataAsync);

        ClearBusy();

        return true;
    }

    private async Task SaveDataAsync()
    {
        await using var ctx = ConnectionManager.NewDataContext();
        var owner = ReceivedParameters!;

        IEnumerable<int> addressIds;

        List<AdressenBase> adressen;

        switch (owner.OwnerType)
        {
            case AdressenOwnerType.Person:
                var personenAdressen = await ctx.PersonenAdressen
                    .Include(p => p.Land)
                    .Include(p => p.FilterfelderAdressen)
                    .Where(x => x.PersonID == owner.OwnerId && !x.TechDaten.Geloescht).ToArrayAsync();

                adressen = [.. personenAdressen];

                addressIds = adressen.Select(x => x.ID);
                break;
            case AdressenOwnerType.Firma:
                var firmenAdressen = await ctx.FirmenAdressen
                    .Include(p => p.Land)
                    .Include(p => p.FilterfelderAdressen)
                    .Where(x => x.FirmaId == owner.OwnerId && !x.TechDaten.Geloescht).ToArrayAsync();

                adressen = [.. firmenAdressen];

                addressIds = adressen.Select(x => x.ID);
                break;
            default:
                throw new Exception("Fehlende Implementierung für diesen EntityType");
        }

        var referenznummern = await ctx.Referenznummern
            .Where(x => x.AdresseID.HasValue && addressIds.Contains(x.AdresseID.Value))
            .ToArrayAsync();

        // vms holds new items, meaning Id 0 with HasChanges. vms2 holds existing items, meaning
        // non-zero Id with unsaved changes.
        var vms = Adressen.Where(x => x.HasChanges && x.Id == 0).ToArray();
        var vms2 = Adressen.Where(x => x.Id != 0 && x.HasUnsavedChanges()).ToArray();

        // Zu löschende Elemente als geändert markieren
        var dataContext = ConnectionManager.NewDataContext();

        if (DeletedIds.Count > 0)
        {
            var ids = DeletedIds.ToArray();

            // Each deletion is a soft delete through TechDaten.DeletedNow, not a row removal. The
            // same id list is applied to reference numbers and to addresses of any subtype.
            foreach (var item in await dataContext.Referenznummern.Where(x => ids.Contains((int)x.ID)).ToArrayAsync())
            {
                item.TechDaten.DeletedNow();
            }

            foreach (var item in await dataContext.Set<AdressenBase>().Where(x => ids.Contains(x.ID)).ToArrayAsync())
            {
                item.TechDaten.DeletedNow();
            }

            // Clearing the list stops SaveDataRequested from asking for another save because of
            // these same ids.
            DeletedIds.Clear();
        }

        // GetDataSource turns each item view model into an entity attached to ctx.
        var entityArray = vms
            .Where(b => adressen.Any(x => x.ID == b.Id))
            .Select(vm => vm.GetDataSource(ctx)!).ToArray();

        // New entities are added and saved together in one call. If there are none, changes to
        // existing items are still saved here.
        if (entityArray.Length > 0)
            { ctx.AddRange(entityArray); await ctx.SaveChangesAsync(); }
        else if (vms2.Length > 0)
            await ctx.SaveChangesAsync();

        if (vms2.Length > 0)
        {
            var entities = vms2.Select(vm => vm.GetDataSource(ctx)!).ToArray();

            if (entities.Length > 0)
                await ctx.SaveChangesAsync();
        }
    }

    /// <summary>
    /// New VMs
    /// - IstKorrespondenzanschrift false
    /// - IstHauptanschrift false
    /// Set the first Element in list IstKorrespondenzanschrift and IstHauptanschrift true or
    /// the default "Wohnort-Adresse"
    /// </summary>
    /// <param name="adressen"></param>
    private static void SetInitialDefaults(ICollection<FirmenAdressen> adressen)
    {
        // Example: for [A, B] with neither flag set, A gets both flags. For an empty list, a new
        // entry named "Wohnort" is added with both flags. If only B is a Korrespondenzanschrift, B
        // also becomes the Hauptanschrift. If a Hauptanschrift already exists, nothing changes.
        var adr = adressen.FirstOrDefault(x => x.IstKorrespondenzanschrift);
        var adr2 = adressen.FirstOrDefault(x => x.IstHauptanschrift);

        if (adr is null && adr2 is null)
        {
            adr2 = adressen.FirstOrDefault();
            if (adr2 is null)
            {
                adr2 = new FirmenAdressen()
                {
                    TechDaten = new(),
                    Anzeigename = "Wohnort"
                };
                adressen.Add(adr2);
            }
            adr2.IstHauptanschrift = true;
            adr2.IstKorrespondenzanschrift = true;
        }
        else if (adr2 is null)
        {
            // adr is not null here, because this branch is reached only when adr2 is null and the
            // two are not both null.
            adr.IstHauptanschrift = true;
        }
    }

    /// <summary>
    /// Klick auf KA und HA
    /// </summary>
    /// <param name="type"></param>
    public void OnCheckPermissionRequested(PermissionType type, Action? continueExecution)
    {
        // For SetKa and SetHa, the continuation runs only when ProtectCommand returns true. For
        // Edit, the continuation is passed on to ProtectView together with the write access level.
        // Other permission types do nothing.
        switch (type)
        {
            case PermissionType.SetKa:
                if (PermissionManager.ProtectCommand(ReceivedParameters!.ViewPermissionId,
                    ReceivedParameters.SetKaPermissionId))
                {
                    continueExecution?.Invoke();
                    break;
                }
                break;
            case PermissionType.SetHa:
                if (PermissionManager.ProtectCommand(ReceivedParameters!.ViewPermissionId,
                    ReceivedParameters.SetHaPermissionId))
                {
                    continueExecution?.Invoke();
                    break;
                }
                break;
            case PermissionType.Edit:
                PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess,
                    ReceivedParameters!.ViewPermissionId,
                    ReceivedParameters.PageViewModel, continueExecution);
                break;
        }
    }
}
