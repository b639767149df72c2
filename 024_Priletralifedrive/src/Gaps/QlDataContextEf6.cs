using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;

namespace Priletra.life.drive
{
    /// <summary>
    /// The EF6 ObjectContext members the program calls, on Priletra.life.data's EF Core context.
    /// </summary>
    internal static class QlDataContextEf6
    {
        extension(QlDataContext context)
        {
            /// <summary>The store connection of the context.</summary>
            internal DbConnection Connection => context.Database.GetDbConnection();

            internal int SaveData(bool acceptChangesDuringSave = true) => context.SaveChanges(acceptChangesDuringSave);
        }

        internal static void AddObject<TEntity>(this DbSet<TEntity> set, TEntity entity) where TEntity : class => set.Add(entity);
    }
}
