/*
 * Handles RestorePersonCommand. It gets a reason from the user, prints a PersonRestore protocol
 * with a PersonIdsPayload, then loads the PersonenBase rows for command.Ids, calls RestoreItem on
 * each and saves. The prompt comes first, so a blank reason ends the handler before anything is
 * printed or changed.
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

namespace Priletra.life.Managers.Data.Application.Commands;

public class RestorePersonCommandHandler : DataManagerCommandHandlerBase<RestorePersonCommand>
{
    public override async Task HandleAsync(RestorePersonCommand command)
    {
        var reason = GetReason("Aus welchem Grund sollen die von Ihnen gewählten Personen wiederhergestellt werden?");

        // The protocol is printed before any database access, so a failed print leaves all persons
        // unchanged.
        await PrintProtocolAsync(
            PrintSubIds.PersonRestore,
            new PersonIdsPayload(command.Ids, reason));

        await using var db = ConnectionManager.NewDataContext();
        var personen = await GetDataFromDatabaseAsync(db, command.Ids);
        await ChangeDataAsync(db, personen);
    }

    private async Task ChangeDataAsync(QlDataContext db, PersonenBase[] personen)
    {
        foreach (var person in personen)
        {
            // RestoreItem changes only the tracked entity. Nothing reaches the database until the
            // save below.
            person.RestoreItem();
        }
        
        await db.SaveChangesAsync();
    }

    private Task<PersonenBase[]> GetDataFromDatabaseAsync(
        QlDataContext db,
        HashSet<int> ids)
    {
        // Requested IDs without a row are skipped without error. An empty set returns an empty
        // array.
        return db.PersonenBase.Where(x => ids.Contains(x.ID)).ToArrayAsync();
    }
}
