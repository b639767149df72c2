/*
 * Shortcuts over EF Core change-tracking entries, plus a Future method that returns its query
 * unchanged, so callers get ordinary deferred execution.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace Priletra.life.data.Extensions
    {
        public static class EntityEntryExtensions {

            public static void ChangeState(this EntityEntry entity, EntityState NewState)
            {
                entity.State = NewState;
            }

            public static IEnumerable<PropertyEntry> GetModifiedProperties(this EntityEntry entity)
            {
                // Lazily evaluated, so it reflects the flags as they are when enumerated;
                // navigations are not included.
                return entity.Properties.Where(x => x.IsModified);
            }

            public static IEnumerable<string> GetModifiedPropertyNames(this EntityEntry entity)
            {
                return entity.Properties.Where(x => x.IsModified).Select(x => x.Metadata.Name);
            }

            public static QlDataContext QlDataContext(this EntityEntry entity)
            {
                // Throws InvalidCastException if the entry belongs to a context of another type.
                return (QlDataContext)entity.Context;
            }

        }

        public static class IQueryableCompatibilityExtensions {
        


            public static IQueryable<TEntity> Future<TEntity>(this IQueryable<TEntity> value)
            {
                // Nothing is batched; the query runs whenever it is enumerated.
                return value;  
            }


        }
    
  
}
