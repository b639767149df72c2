/*
 * Fills a certificate view model's entries from a template and stores the certificate.
 * ApplyVorlage loads the template's entries in their own data context, clears the view model's
 * entries and adds one per template entry, but saves nothing. SaveZeugnis opens a second context,
 * loads the stored certificate when Data.ID is non-zero or else creates a new one, and lets the
 * view model write its values into it. After the save it re-reads the view model from the saved
 * entity.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Personen;

internal class ZeugnisAddNewHelper
{
    public ZeugnisDataViewModel Data;


    public ZeugnisAddNewHelper(ZeugnisDataViewModel dataVm)
    {
        Data = dataVm;
    }

    public async Task ApplyVorlage(ZeugnisseVorlagen vorlage)
    {
        var vorlageneinträge = await LoadVorlagenEinträgeAsync(vorlage);

        Data.ClearEintraege();

        foreach (var vorlagenEintrag in vorlageneinträge)
        {
            Data.AddEintrag(vorlagenEintrag);
        }
    }

    private async Task<ZeugnisseVorlagenEintraege[]> LoadVorlagenEinträgeAsync(ZeugnisseVorlagen vorlage)
    {
        var fS = $"{nameof(LoadVorlagenEinträgeAsync)}";
        await using QlDataContext db = ConnectionManager.NewDataContext(fS);
        // Include(Fach) gives each template entry its subject, and the filter on
        // Fach.TechDaten.Geloescht drops entries whose subject was soft-deleted.
        return await db.ZeugnisseVorlagenEintraege.Where(x => x.ZeugnisvorlageID == vorlage.ID && x.Fach.TechDaten.Geloescht == false).Include(x => x.Fach).Select(x => x).ToArrayAsync();
    }

    public void SaveZeugnis()
    {
        string fS = $"{nameof(SaveZeugnis)}";
        using QlDataContext context = ConnectionManager.NewDataContext(fS);

        // True when the view model already has a stored ID, so the existing row is loaded; an ID
        // of zero means a new certificate.
        bool IstNeuerEintrag = Data.ID != 0;


        Zeugnisse Eintrag;
        if (IstNeuerEintrag)
        {

            Eintrag = context.Zeugnisse.Include(nameof(Zeugnisse.Categories)).Single(x => x.ID == Data.ID);
            var eintraege = context.ZeugnisseEintraege.Where(x => x.ZeugnisID == Data.ID && !x.TechDaten.Geloescht).Include(nameof(ZeugnisseEintraege.Categories)).ToArray();
        }
        else
        {
            Eintrag = new();
        }

        Data.TechDaten.ChangedNow();

        Data.WriteValues(Eintrag);

        try
        {
            // Only a freshly created certificate is added to the context; a loaded one is already
            // tracked, so SaveChanges picks up whatever WriteValues changed on it.
            if (!IstNeuerEintrag)
                context.EntryBase.Add(Eintrag);

            context.SaveChanges();

            Data.OriginalItem = Eintrag;
            // Re-reading after the save brings database-assigned IDs back into the view model and
            // empties its queue of removed entries.
            Data.ReadValues(Eintrag);
        }
        catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
        {
            // Rethrows the inner exception of a retry-limit failure, so callers see the underlying
            // database error; without one, the original exception is rethrown.
            if (ex.InnerException != null)
                throw ex.InnerException;
            else
                throw;
        }
        catch
        {
            throw;
        }
    }
}
