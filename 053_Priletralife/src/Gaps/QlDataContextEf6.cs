using Microsoft.EntityFrameworkCore;
using Priletra.life.data;

namespace Priletra.life
{
    /// <summary>
    /// The EF6 ObjectContext members that 053's pages call, on Priletra.life.data's EF Core context
    /// (as 024 has them for its own files): an entity is added to its set, or marked deleted, and
    /// written with the next SaveData.
    /// </summary>
    internal static class QlDataContextEf6
    {
        internal static void AddObject<TEntity>(this DbSet<TEntity> set, TEntity entity) where TEntity : class => set.Add(entity);

        internal static void DeleteObject(this QlDataContext context, object entity) => context.Remove(entity);
    }
}
