/*
 * Extension methods on Entity Framework contexts. One resets the cached model, bulk column
 * mappings, schema data and delegate caches for a context. The others adapt an ObjectContext,
 * either by recovering or wrapping a DbContext or by walking its type hierarchy.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Runtime.Caching;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

public static partial class DbContextExtensions
{
    /// <summary>
    /// Rebuild cache for database columns, column types, primary keys,
    /// and mappings. Useful if you change the database schema while the
    /// application is still running.
    /// </summary>
    public static void RefreshModel(this DbContext @this)
    {
        var key = "Z.EntityFramework.Extensions.GetModel;" +
                  BuildModelCacheKey(@this);

        var cache = EntityFrameworkManager.Cache;

        // The model entry is removed only if it is present, but the caches below are reset either
        // way.
        if (cache.Contains(key))
        {
            cache.Remove(key);
        }

        BulkMappingExtensions.MappingCache = new ConcurrentDictionary<string, List<SqlBulkCopyColumnMapping>>();

        InformationSchemaManager.ClearInformationSchemaTable();

        DelegateCaches.ClearCaches();
    }

    public static DbContext GetOrCreateDbContext(this ObjectContext @this)
    {
        // When no DbContext is found, a new one wraps the ObjectContext. Passing false means
        // disposing that wrapper does not dispose the ObjectContext.
        return DataExportExtensions.TryGetDbContext(@this, out DbContext dbContext) ? dbContext : new DbContext(@this, false);
    }

    public static Type GetRealType(this ObjectContext @this)
    {
        var type = @this.GetType();

        // Climbs base types from the runtime type until it reaches ObjectContext itself, so a
        // derived context yields ObjectContext.
        while (type != typeof(ObjectContext))
            type = type.BaseType;

        return type;
    }
}
