/*
 * Record carrying a set of ids as a data manager command.
 */
using Priletra.life.Managers.Data.Models;

namespace Priletra.life.Managers.Data.Application.Commands;

public record DeletePersonCommand(HashSet<int> Ids) : IDataManagerCommand;
