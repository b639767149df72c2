/*
 * Loads, creates, duplicates and saves medication entries for one person, built on a generic entry
 * controller with fixed names and permission IDs. Loading first makes sure a MedDat row exists for
 * the person, then reads the medications that are not deleted. It resolves the prescribing and
 * discontinuing doctors' address IDs to display names in one batched lookup. Saving an edit
 * refreshes both doctor display names through the same lookup before the base save runs. Each
 * method opens and disposes its own data context.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Personen.Medikation.ViewModels;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Personen.Medikation.Controller;
using MedikationViewModel = Priletra.life.Content.Personen.Medikation.ViewModels.MedikationViewModel;

public class MedikationenDataController : EntryBaseDataControllerBase<MedDatMedikation, MedikationViewModel, MedikationEditViewModel>
{
    public MedikationenDataController(Teilnahmeverlauf tn, Func<IDialogService> getDialogAction) : base(tn, getDialogAction)
    {
    }

    protected override string EntitySingularName => "Medikation";
    protected override string EntityPluralName => "Medikationen";

    protected override string EditViewTypeName => "MedikationEditView";
    /// <summary>
    /// Permission identifiers are fixed GUID strings, one each for viewing, editing and deleting
    /// entries.
    /// </summary>
    protected override string ViewPermissionId => "94EF878E-4A2A-4FE0-A6E7-68BE5FCE2B2E";
    protected override string EditPermissionId => "1CFB38E2-9EF5-43E4-B16F-09C7F76F655C";
    protected override string DeletePermissionId => "E6FA2509-74E4-4801-84CD-E054A7D76554";

    internal override async Task<EntryCategories[]> GetMarkierungenAsync(data.QlDataContext db)
    {
        // Markings are fetched for the current client ID and turned into an array.
        return await MainModule.Queries.GetMarkierungenForMedikationPage.Invoke(db, Identity.IdentityManager.ClientId).ToArrayAsync();
    }

    internal override Task<MedDatMedikation> GetSingleAsync(data.QlDataContext db, long id)
    {
        // SingleAsync throws when no row or more than one row has this ID; unlike loading, rows
        // flagged as deleted are not filtered out here.
        return db.MedDatMedikation.SingleAsync(m => m.ID == id);
    }

    protected override async Task<MedikationViewModel[]?> LoadDataCoreAsync(LoadEventMessage parameter)
    {
        // Runs before the query so that a MedDat row exists for PersonId; it uses its own context
        // and saves at once if it inserts one.
        await EnsureMedDatEntityAsync();
        await using var db = ConnectionManager.NewDataContext(nameof(LoadDataCoreAsync));

        MedikationViewModel[]? result;

        // Reads only this person's rows that are not flagged as deleted, with their categories,
        // and without change tracking.
        var items = await db.MedDatMedikation
            .Include(p => p.Categories)
            .AsNoTracking()
            .Where(p => p.TechDaten.Geloescht == false && p.MedDatTeilnehmerID == PersonId)
            .ToArrayAsync();

        // Both doctor ID columns feed one deduplicated list, so all names come from a single
        // query; for example, prescribed by 5 and discontinued by 5 and 7 gives [5, 7].
        var arztIds = items
            .Where(i => i.VerordnungArztAdressID.HasValue)
            .Select(m => m.VerordnungArztAdressID!.Value)
            .Concat(items
                .Where(i => i.AbsetzungArztAdressID.HasValue)
                .Select(m => m.AbsetzungArztAdressID!.Value))
            .Distinct()
            .ToArray();

        var arztNamen = await GetArztNamesAsync(arztIds);

        result = items.Select(i => new MedikationViewModel(i, Markierungen)).ToArray();

        // A display name is set only when its ID is present and found in the lookup; otherwise the
        // view model keeps the value its constructor gave it.
        foreach (var item in result)
        {
            if (item.VerordnungArztAdressId.HasValue && arztNamen.TryGetValue(item.VerordnungArztAdressId.Value, out var vn))
            {
                item.VerordnungArztAnzeigename = vn;
            }
            if (item.AbsetzungArztAdressId.HasValue && arztNamen.TryGetValue(item.AbsetzungArztAdressId.Value, out var an))
            {
                item.AbsetzungArztAnzeigename = an;
            }
        }

        return result;
    }

    /// <summary>
    /// Maps address ID to the trimmed display name of the address's company. ToDictionary throws
    /// if the query returns the same address ID twice.
    /// </summary>
    private static async Task<Dictionary<int, string>> GetArztNamesAsync(int[] addressIds)
    {
        await using var db = ConnectionManager.NewDataContext(nameof(GetArztNamesAsync));
        var data = await db.FirmenAdressen.AsNoTracking().Where(a => addressIds.Contains(a.ID)).Select(a => new
        {
            a.ID,
            Anzeigename = a.Firma.Anzeigename.Trim(),
        }).ToArrayAsync();

        return data.ToDictionary(a => a.ID, a => a.Anzeigename);
    }

    private async Task EnsureMedDatEntityAsync()
    {
        await using var db = ConnectionManager.NewDataContext(nameof(EnsureMedDatEntityAsync));

        // Inserts a MedDat row only when none exists for the person, so repeated loads do not add
        // more rows.
        if (!await db.MedDat.AnyAsync(x => x.PersonId == PersonId))
        {
            await db.MedDat.AddAsync(new Priletra.life.data.EntityClasses.MedDat { PersonId = PersonId });

            await db.SaveChangesAsync();
        }
    }

    internal override void AddObject(data.QlDataContext db, MedDatMedikation item)
    {
        db.MedDatMedikation.Add(item);
    }

    #region CreateNewItemAsync
    internal override async Task<MedikationViewModel?> CreateNewItemAsync(MedikationViewModel? template, object? parameter = null)
    {
        // A template turns creation into duplication; without one, the new entity carries only the
        // person ID and is not added to any context here.
        if (template != null)
        {
            return await DuplicateItemAsync(template, parameter);
        }

        await using var db = ConnectionManager.NewDataContext(nameof(CreateNewItemAsync));

        var entity = new MedDatMedikation
        {
            MedDatTeilnehmerID = PersonId,
        };
        return new MedikationViewModel(entity, Markierungen);
    }

    internal override MedikationViewModel CreateItem(MedDatMedikation item)
    {
        return new MedikationViewModel(item, Markierungen);
    }

    internal override async Task<MedikationViewModel?> DuplicateItemAsync(MedikationViewModel template, object? parameter)
    {
        await using var db = ConnectionManager.NewDataContext(nameof(DuplicateItemAsync));

        // The copy gets the person ID plus the template's doses, drug, form, dates, doctor IDs and
        // flags; the ID and every field not assigned below keep their entity defaults.
        var entity = new MedDatMedikation
        {
            MedDatTeilnehmerID = PersonId,
        };
        entity.DosisA = template.DosisAbends;
        entity.DosisN = template.DosisNachts;
        entity.DosisM = template.DosisMittags;
        entity.DosisF = template.DosisFrüh;
        entity.Medikament = template.Medikament;
        entity.VerordnetAm = template.VerordnetAm;
        entity.VerordnungArztAdressID = template.VerordnungArztAdressId;
        entity.AbsetzungAm = template.AbsetzungAm;
        entity.AbsetzungArztAdressID = template.AbsetzungArztAdressId;
        entity.Bedarfsmedikation = template.Bedarfsmedikation;
        entity.Darreichungsform = template.Darreichungsform;
        entity.Depotpraeparat = template.Depotpräparat;


        return new MedikationViewModel(entity, Markierungen);
    }
    #endregion

    internal override Task<MedikationEditViewModel?> CreateEditItem(MedikationViewModel item)
    {
        return Task.FromResult<MedikationEditViewModel?>(new MedikationEditViewModel(item));
    }

    protected override async Task<bool> UpdateItemSuccessful(bool isAdding, MedikationEditViewModel editItem)
    {
        var dataItem = editItem.Data;

        // Collects whichever of the two doctor IDs are set, without duplicates; for example,
        // Absetzung null and Verordnung 12 gives [12].
        var arztIds = new[] { dataItem.AbsetzungArztAdressId, dataItem.VerordnungArztAdressId }
            .Where(id => id.HasValue)
            .Select(id => id!.Value)
            .Distinct()
            .ToArray();

        var arztNamen = await GetArztNamesAsync(arztIds);

        // Unlike loading, a missing ID or an unresolved name sets the display name to an empty
        // string, so no stale name is left behind.
        dataItem.AbsetzungArztAnzeigename = dataItem.AbsetzungArztAdressId.HasValue && arztNamen.TryGetValue(dataItem.AbsetzungArztAdressId.Value, out var absetzungName)
            ? absetzungName : string.Empty;

        dataItem.VerordnungArztAnzeigename = dataItem.VerordnungArztAdressId.HasValue && arztNamen.TryGetValue(dataItem.VerordnungArztAdressId.Value, out var verordnungName)
            ? verordnungName : string.Empty;

        // Names are refreshed before the base update runs, and its result is returned unchanged.
        return await base.UpdateItemSuccessful(isAdding, editItem);
    }
}
