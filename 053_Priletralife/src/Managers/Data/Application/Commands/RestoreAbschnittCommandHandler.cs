/*
 * Handles RestoreAbschnittCommand for TeilnahmeverlaufsStufen rows. It prompts for a reason,
 * prints a ParticipationPartRestore protocol for command.Ids, then loads the rows with those IDs,
 * calls RestoreItem on each and saves once. The same ID set feeds both the protocol and the query,
 * so the printout lists every requested ID, even those that match no row.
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
    public class RestoreAbschnittCommandHandler : DataManagerCommandHandlerBase<RestoreAbschnittCommand>
    {
        public override async Task HandleAsync(RestoreAbschnittCommand command)
        {
            var reason = GetReason(
                "Aus welchem Grund sollen die von Ihnen gewählten Teilnahmeabschnitte wiederhergestellt werden?");

            // If printing throws, the data context is never opened and nothing is restored.
            await PrintProtocolAsync(
                PrintSubIds.ParticipationPartRestore,
                new IdsPayload(command.Ids, reason));

            await using var db = ConnectionManager.NewDataContext();
            var abschnitte = await GetDataFromDatabaseAsync(db, command.Ids);
            await RestoreEntriesAsync(db, abschnitte);
        }

        private async Task RestoreEntriesAsync(QlDataContext db, TeilnahmeverlaufsStufen[] abschnitte)
        {
            foreach (var abschnitt in abschnitte)
            {
                // The state change is done by RestoreItem on the entity. This handler only
                // collects the entities and persists them.
                abschnitt.RestoreItem();
            }

            // One SaveChangesAsync call writes all restored rows together. With no matching rows
            // there is nothing to write.
            await db.SaveChangesAsync();
        }

        private Task<TeilnahmeverlaufsStufen[]> GetDataFromDatabaseAsync(
            QlDataContext db,
            HashSet<int> ids)
        {
            // The set is passed into the query filter, so only rows whose ID is in the set are
            // loaded.
            return db.TeilnahmeverlaufsStufen.Where(x => ids.Contains(x.ID)).ToArrayAsync();
        }
    }
}
