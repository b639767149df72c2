/*
 * Command carrying the set of person IDs to restore.
 */
using System.Collections.Generic;
using Priletra.life.Managers.Data.Models;

namespace Priletra.life.Managers.Data.Application.Commands
{
    public record RestorePersonCommand(HashSet<int> Ids) : IDataManagerCommand;
}
