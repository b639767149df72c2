/*
 * Writes the edited billing data of each monthly contingent, and of its participant rows, back to
 * the database through one data context. A contingent is handled only when it has a billing view
 * model with a participant list and ApplyAbrechnungValues reports changed values. Its stored
 * billing row and non-deleted participant rows are then loaded, overwritten from the view models
 * and change-stamped. One SaveChangesAsync at the end stores everything, so an exception inside
 * the loop leaves the database untouched.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.Interfaces;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.DataHelpers;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;


public partial class AsaContingentPageViewModel : PermissionHamburgerMenuViewModelBase, ISupportsActionMenu, ILoadDataAware
{
    


    private async Task UpdateAsaAbrechnungenAsync()
    {
        await using QlDataContext ctx = ConnectionManager.NewDataContext("UpdateAsaAbrechnungenAsync");

        foreach (ISupportsMonthlyContingent contingentItem in Contingents)
        {
            AsaAbrechnungViewModel? asaAbrechnung = contingentItem.Abrechnung;

            if (asaAbrechnung?.Tn is not null)
            {
                // A contingent whose billing values did not change is skipped; the later
                // contingents are still written.
                if (contingentItem.ApplyAbrechnungValues() == false)
                    continue;

                // SingleAsync throws unless exactly one non-deleted row has this id.
                var dbItem = await ctx.AsaAbrechnungen
                    .Where(x => x.Id == asaAbrechnung.Id)
                    .Where(x => x.TechDaten.Geloescht == false)
                    .SingleAsync();

                asaAbrechnung.WriteValues(dbItem);

                // The change stamp is set on the entity loaded from the database.
                if (asaAbrechnung.HasChanges)
                    dbItem.TechDaten.ChangedNow();

                var dbTeilnehmende = await ctx.AsaAbrechnungenTn
                    .Where(x => x.AbrechnungId == asaAbrechnung.Id)
                    .Where(x => x.TechDaten.Geloescht == false)
                    .ToArrayAsync();

                foreach (var dbTnItem in dbTeilnehmende)
                {
                    // Single throws if a stored participant has no view model with its id; view
                    // model participants without a stored row are not written.
                    AsaAbrechnungTnViewModel? vmTnItem = asaAbrechnung.Tn.Single(x => x.Id == dbTnItem.Id);

                    vmTnItem.WriteValues(dbTnItem);

                    if (vmTnItem.HasChanges)
                        dbTnItem.TechDaten.ChangedNow();
                }
            }
        }

        if (ctx.HasChanges())
            await ctx.SaveChangesAsync();
    }
}
