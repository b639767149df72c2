/*
 * Exposes an object's ObjectChangeTracker, which callers can read but not replace.
 */
namespace Priletra.emaw.data
{
    public interface IObjectWithChangeTracker {
        ObjectChangeTracker ChangeTracker { get; }
    }
}
