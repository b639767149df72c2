/*
 * Handles DeletePersonCommand in three steps: it asks the user for a reason, prints a protocol of
 * the selected person IDs with that reason, and then marks the matching PersonenBase rows through
 * TechDaten.DeletedNow. Because the reason prompt comes first, a blank reason throws in GetReason
 * before anything is printed or changed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers.Data.Abstractions;
using Priletra.life.Managers.Data.Models;
using Priletra.life.Managers.Data.Models.PrintModels;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;

namespace Priletra.life.Managers.Data.Application.Commands
{
    public class DeletePersonCommandHandler : DataManagerCommandHandlerBase<DeletePersonCommand>
    {
        public override async Task HandleAsync(DeletePersonCommand command)
        {
            var reason = GetReason("Aus welchem Grund sollen die von Ihnen gewählten Einträge gelöscht werden?");

            var ids = command.Ids;

            // The protocol is printed before the data context is opened. If printing throws, no
            // person is touched.
            await PrintProtocolAsync(
                PrintSubIds.PersonDelete,
                new PersonIdsPayload(ids, reason));

            await using var db = ConnectionManager.NewDataContext();
            var persons = await GetPersonsFromDatabaseAsync(db, ids);
            await DeleteEntriesAsync(db, persons);
        }

        private async Task DeleteEntriesAsync(QlDataContext db, PersonenBase[] persons)
        {
            foreach (var person in persons)
            {
                // No row is removed from the DbSet. Only DeletedNow is called, and all of these
                // changes are written by the one SaveChangesAsync call below.
                person.TechDaten.DeletedNow();
            }

            await db.SaveChangesAsync();
        }

        private Task<PersonenBase[]> GetPersonsFromDatabaseAsync(
            QlDataContext db,
            HashSet<int> ids)
        {
            // IDs that have no matching row are skipped without error. An empty set gives an empty
            // array, and the save then has nothing to write.
            return db.PersonenBase.Where(x => ids.Contains(x.ID)).ToArrayAsync();
        }
    }
}
