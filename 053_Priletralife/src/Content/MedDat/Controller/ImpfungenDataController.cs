/*
 * Serves MedDatImpfungen records of one person to the generic EntryBaseDataControllerBase by
 * overriding its hooks for loading, creating, duplicating and editing. Loading reads that person's
 * non-deleted rows with their categories and wraps each in an ImpfungViewModel with the shared
 * Markierungen. New items start from the current time or are copied from a template, and
 * ActivatePerson switches which person all of these target.
 */
using Priletra.life.data;
using System.Linq.Expressions;

using DevExpress.Mvvm;

using Microsoft.EntityFrameworkCore;

using Priletra.life.Content.Doku;
using Priletra.life.Content.Personen.MedDat.ViewModels.Editing;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.MedDat.Controller;

public class ImpfungenDataController(int personId, Teilnahmeverlauf tn, Func<IDialogService> getDialogAction) : EntryBaseDataControllerBase<MedDatImpfungen, ImpfungViewModel, ImpfungEditViewModel>(tn, getDialogAction)
{
    internal int PersonId { get; private set; } = personId;

    internal bool IsDataInitialized { get; private set; } = false;
    /// <summary>
    /// Later loads and new items use the new id, and IsDataInitialized is reset to false.
    /// </summary>
    public void ActivatePerson(int personId)
    {
        PersonId = personId;
        IsDataInitialized = false;
    }

    #region Overrides of DataControllerBase<ImpfungViewModel,ImpfungEditViewModel>

    protected override string EntitySingularName => "Impfung";
    protected override string EntityPluralName => "Impfungen";
    protected override string EditViewTypeName => "ImpfungEditView";
    protected override string ViewPermissionId => "765D6360-465B-4795-A0DF-93592820911A";
    protected override string EditPermissionId => "2880F9B9-86CB-4267-9FFD-C2FDA9CEDEA0";
    protected override string DeletePermissionId => "27CE9161-54E4-4B05-A5FB-CCE2215E4741";
    protected override string CopyToTnPermissionId => string.Empty;
    protected override async Task<ImpfungViewModel[]> LoadDataCoreAsync(Raldero.Infrastructure.Messages.LoadEventMessage? parameter)
    {
        // A fresh context is made per call and disposed in the finally block, even when the query
        // throws.
        var db = ConnectionManager.NewDataContext(nameof(LoadDataCoreAsync));
        try
        {

            // Rows are read untracked and with Categories included, so the view models can use
            // them after the context is gone. Rows flagged TechDaten.Geloescht are left out.
            var impfungen = await db.MedDatImpfungen.AsNoTracking()
                .Include(i => i.Categories)
                .Where(x => x.MedDatTeilnehmerID == PersonId && !x.TechDaten.Geloescht)
                .ToArrayAsync();
            return impfungen.Select(i => new ImpfungViewModel(i, Markierungen, false, false)).ToArray();
        }
        finally
        {
            await db.DisposeAsync();
        }
    }

    internal override void AddObject(QlDataContext db, MedDatImpfungen item)
    {
        db.MedDatImpfungen.Add(item);
    }
    internal override async Task<ImpfungViewModel> CreateNewItemAsync(ImpfungViewModel? template, object? parameter = null)
    {
        if (template != null)
        {
            // With a template, the new item is a copy of it rather than a blank entry.
            return await DuplicateItemAsync(template, true);
        }
            
        // A blank entry is dated now and belongs to the current PersonId.
        var item = new MedDatImpfungen()
        {
            VerabreichtAm = DateTime.Now, 
            MedDatTeilnehmerID = PersonId
        };

        return CreateItem(item);
    }

    internal override ImpfungViewModel CreateItem(MedDatImpfungen item)
    {
        return new ImpfungViewModel(item, Markierungen, false, false);
    }

    internal override Task<ImpfungViewModel> DuplicateItemAsync(ImpfungViewModel template, object? parameter)
    {
        // ID is not copied, so saving adds a new row, and the copy goes to the current PersonId
        // rather than the template's person.
        var item = new MedDatImpfungen()
        {
            MedDatTeilnehmerID = PersonId, 
            Bemerkungen = template.Bemerkungen, 
            Bezeichnung = template.Bezeichnung, 
            Eigenschaften = template.Eigenschaften,
            MitarbeiterID = template.MitarbeiterID, 
            SchutzBis = template.SchutzBis, 
            VerabreichtAm = template.VerabreichtAm, 
            Name = template.Name,
            Sichtbarkeit = (int) template.Sichtbarkeit
        };
        foreach (var tagLink in template.TagLinks)
        {
            // New link objects carrying only CategoryID are made, so the template's own link rows
            // are not reused.
            item.Categories.Add(new EntryBaseCategoryLinks() { CategoryID = tagLink.CategoryID, });
        }
        return Task.FromResult(new ImpfungViewModel(item, Markierungen, false, false));
    }

    internal override Task<ImpfungEditViewModel> CreateEditItem(ImpfungViewModel item) => Task.FromResult(new ImpfungEditViewModel(item));

    internal override async Task<EntryCategories[]> GetMarkierungenAsync(QlDataContext db) 
        => await MainModule.Queries.GetMarkierungenForMedizinischeDaten(db, Priletra.life.Identity.IdentityManager.ClientId).ToArrayAsync();

    internal override Task<MedDatImpfungen> GetSingleAsync(QlDataContext db, long id)
    {
        // Unlike LoadDataCoreAsync, this query is tracked and does not skip deleted rows;
        // SingleAsync throws when no row or more than one row has the id.
        return db.MedDatImpfungen.Include(u => u.Categories).SingleAsync(u => u.ID == id);
    }

    #endregion Overrides of DataControllerBase<ImpfungViewModel,ImpfungEditViewModel>
}
