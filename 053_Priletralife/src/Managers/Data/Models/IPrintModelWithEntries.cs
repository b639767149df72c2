/*
 * Gives a print model a read-only entry list set at initialization.
 */
namespace Priletra.life.Managers.Data.Models;

public interface IPrintModelWithEntries<T>
{
    IReadOnlyList<T> Entries { get; init; }
}
