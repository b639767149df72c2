/*
 * Builds print data for one Vorgang by reading it, with its related records, from a fresh data
 * context that is disposed when loading ends. CreateAsync runs one no-tracking query with
 * includes. It then loads the customer and the contact person, each with their addresses, and
 * copies every status-change reason into the model. The properties expose the loaded Vorgang, the
 * contact's communication and name, and two flags.
 */
using System.Collections.ObjectModel;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Seltania.Vorgänge.PrintModels;
using Vorgänge = Priletra.life.data.EntityClasses.Vorgänge;

public class VorgangPrintModel
{
    public static async Task<VorgangPrintModel> CreateAsync(int id)
    {
        await using var context = ConnectionManager.NewDataContext();
        
        // Deleted records are filtered out here, so a soft-deleted Vorgang counts as not found.
        var vorgang = await context.Vorgänge
            .Include(x => x.VorgangsfilterReg)
            .Include(x => x.Arbeitsschritte)!.ThenInclude(x => x.FeedbackAnsprechpartner)
            .Include(x => x.Arbeitsschritte).ThenInclude(x => x.Zuständigkeit)
            .Include(x => x.Zuständigkeit)
            .Include(x => x.Kontaktart)
            .Include(x => x.Statuswechselgrund)
            .Include(x => x.Status)
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.ID == id && x.TechDaten.Geloescht == false);

        // A missing or deleted Vorgang gives no print data; BasePage.Print then shows its
        // "no data" message.
        if (vorgang is null)
            return null;

        // A KundeID of 0 means no customer is linked, so the customer and its addresses are not
        // loaded.
        if (vorgang.KundeID != 0)
        {
            await context.Entry(vorgang).Reference(x => x.Kunde).LoadAsync();
            await context.Entry(vorgang.Kunde).Collection(x => x.Adressen).LoadAsync();
        }

        // Both null and 0 mean no contact person is linked.
        if (vorgang.KundeAnsprechpartnerID is not null and not 0)
        {
            await context.Entry(vorgang).Reference(x => x.KundeAnsprechpartner).LoadAsync();
            await context.Entry(vorgang.KundeAnsprechpartner).Collection(x => x.Adressen).LoadAsync();
        }

        var wechselgrunde = await context.VorgängeStatuswechselGründe.AsNoTracking().ToListAsync();
            
        var personLoggedIn = vorgang.GeschlossenDurchMaID is not null
            ? await context.PersonenBase.FirstOrDefaultAsync(x => x.ID == vorgang.GeschlossenDurchMaID.Value)
            : null;
            
        // The first contact address that is both main and correspondence address supplies
        // ApKommunikation. This is null when there is no contact person, no addresses or no such
        // address.
        var model = new VorgangPrintModel()
        {
            Vorgang = vorgang,
            ApKommunikation = vorgang.KundeAnsprechpartner?.Adressen?.FirstOrDefault(x =>
                x.IstHauptanschrift && x.IstKorrespondenzanschrift)?.Kommunikation ?? null,
            Name =  vorgang.KundeAnsprechpartner?.Name ?? null,
            Wechselgründe = new ObservableCollection<VorgängeStatuswechselGründe>(),
        };

        // The model gets every status-change reason in the table, not only those of this Vorgang.
        foreach (var w in wechselgrunde)
            model.Wechselgründe.Add(w);

        return model;
    }

    public KommunikationType? ApKommunikation { get; set; }
    public ObservableCollection<VorgängeStatuswechselGründe> Wechselgründe { get; set; } = null!;
    public Vorgänge Vorgang { get; set; } = null!;
    public NameType? Name { get; set; }
    
    /// <summary>
    /// If PriletraDatenbank is not loaded or is null, this reads as false.
    /// </summary>
    public bool IstQL5 => Vorgang.PriletraDatenbank?.IstQL5 ?? false;
    /// <summary>
    /// Like IstQL5, this reads as false when PriletraDatenbank is null.
    /// </summary>
    public bool IstQL6 => Vorgang.PriletraDatenbank?.IstQL6 ?? false;
}
