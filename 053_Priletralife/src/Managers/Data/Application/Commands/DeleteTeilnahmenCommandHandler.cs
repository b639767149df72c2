/*
 * Handles DeleteTeilnahmenCommand. It asks the user for a reason, prints a DocumentationDelete
 * protocol with the IDs and that reason, then loads the matching Teilnahmeverlauf rows and calls
 * TechDaten.DeletedNow on each before saving once. A blank reason stops the handler inside
 * GetReason, before any printing or database work.
 */
using System.Collections.Generic;
using Priletra.life.Managers.Data.Models;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers.Data.Abstractions;
using Priletra.life.Managers.Data.Models.PrintModels;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;

namespace Priletra.life.Managers.Data.Application.Commands
{
    public class DeleteTeilnahmenCommandHandler : DataManagerCommandHandlerBase<DeleteTeilnahmenCommand>
    {
        public override async Task HandleAsync(DeleteTeilnahmenCommand command)
        {
            var reason = GetReason("Aus welchem Grund möchten Sie die ausgewählten Teilnahmen löschen?");

            var ids = command.Ids;

            // The printout happens before the change, so a failed print leaves the Teilnahmen
            // untouched.
            await PrintProtocolAsync(
                PrintSubIds.DocumentationDelete,
                new IdsPayload(ids, reason));

            await using var db = ConnectionManager.NewDataContext();
            var teilnahmen = await GetEntriesFromDatabaseAsync(db, ids);
            await DeleteEntriesAsync(db, teilnahmen);
        }

        private async Task DeleteEntriesAsync(QlDataContext db, Teilnahmeverlauf[] teilnahmen)
        {
            foreach (var teilnahme in teilnahmen)
            {
                // Each entity stays in the table. Only its TechDaten is updated, and the change
                // tracker collects every update for the single save below.
                teilnahme.TechDaten.DeletedNow();
            }

            await db.SaveChangesAsync();
        }

        private Task<Teilnahmeverlauf[]> GetEntriesFromDatabaseAsync(
            QlDataContext db,
            HashSet<int> ids)
        {
            // Only IDs present in the table come back. Unknown IDs are dropped without error, and
            // an empty set yields an empty array.
            return db.Teilnahmeverlauf.Where(x => ids.Contains(x.ID)).ToArrayAsync();
        }
    }
}
