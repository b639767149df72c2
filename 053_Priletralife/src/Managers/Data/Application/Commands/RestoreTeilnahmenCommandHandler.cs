/*
 * Handles RestoreTeilnahmenCommand. It asks for a reason, prints a DocumentationRestore protocol
 * with an IdsPayload, then loads the matching Teilnahmeverlauf rows, calls RestoreItem on each and
 * saves them in one call. A blank reason throws in GetReason before any printing or loading
 * happens.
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
    public class RestoreTeilnahmenCommandHandler : DataManagerCommandHandlerBase<RestoreTeilnahmenCommand>
    {
        public override async Task HandleAsync(RestoreTeilnahmenCommand command)
        {
            var reason = GetReason("Aus welchem Grund sollen die von Ihnen gewählten Teilnahmen wiederhergestellt werden?");

            // Printing comes before the data change, so a print failure leaves the Teilnahmen as
            // they were.
            await PrintProtocolAsync(
                PrintSubIds.DocumentationRestore,
                new IdsPayload(command.Ids, reason));
            
            await using var db = ConnectionManager.NewDataContext();
            var teilnahmen = await GetDataFromDatabaseAsync(db, command.Ids);
            await SaveChangesAsync(db, teilnahmen);
        }

        /// <summary>
        /// Despite its name, this method first restores each entity and then persists them all with
        /// a single SaveChangesAsync call on the context.
        /// </summary>
        private async Task SaveChangesAsync(QlDataContext db, Teilnahmeverlauf[] teilnahmen)
        {
            foreach (var teilnahme in teilnahmen)
            {
                teilnahme.RestoreItem();
            }
            
            await db.SaveChangesAsync();
        }

        private Task<Teilnahmeverlauf[]> GetDataFromDatabaseAsync(
            QlDataContext db,
            HashSet<int> commandIds)
        {
            // Only rows whose ID is in commandIds are loaded. Unknown IDs simply produce fewer
            // results, and an empty set produces none.
            return db.Teilnahmeverlauf.Where(x => commandIds.Contains(x.ID)).ToArrayAsync();
        }
    }
}
