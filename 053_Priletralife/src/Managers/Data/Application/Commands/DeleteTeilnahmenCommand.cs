/*
 * Command carrying the set of Teilnahmen IDs to delete.
 */
using Priletra.life.Managers.Data.Models;
using System.Collections.Generic;

namespace Priletra.life.Managers.Data.Application.Commands
{
    public record DeleteTeilnahmenCommand(HashSet<int> Ids) : IDataManagerCommand;
}
