/*
 * Command carrying the set of Abschnitt IDs to restore.
 */
using Priletra.life.Managers.Data.Models;
using System.Collections.Generic;

namespace Priletra.life.Managers.Data.Application.Commands
{
    public record RestoreAbschnittCommand(HashSet<int> Ids) : IDataManagerCommand;
}
