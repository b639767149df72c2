using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Z.EntityFramework.Extensions;

// ReSharper disable once CheckNamespace
static class MigrationSetExtensions
{
    /// <summary>
    ///     An extension method to improve the seeding method: The method can add or update all the entities in the collection
    ///     with a single query
    /// </summary>
    /// <typeparam name="T">Generic type.</typeparam>
    /// <param name="set">The IDbSet instance.</param>
    /// <param name="entities">Source list used to seed the database.</param>
    public static void AddOrUpdateList<T>(this IDbSet<T> set, List<T> entities) where T : class
    {
        // The class has no access modifier, so it is internal and these helpers can only be called
        // from this assembly. AddOrUpdate matches each entity on its primary key: a match is
        // updated and anything else is inserted. List.ToArray copies the list into the params
        // array, so a null list throws NullReferenceException here before AddOrUpdate runs.
        set.AddOrUpdate(entities.ToArray());
    }

    /// <summary>
    ///     An extension method to improve the seeding method: The method can add or update a key per entity in the collection
    ///     with a single query
    /// </summary>
    /// <typeparam name="T">Generic type.</typeparam>
    /// <param name="set">The IDbSet instance.</param>
    /// <param name="keyExpression">An expression that present the key.</param>
    /// <param name="entities">Source list used to seed the database.</param>
    public static void AddOrUpdateListByKey<T>(this IDbSet<T> set, Expression<Func<T, object>> keyExpression, List<T> entities) where T : class
    {
        // Rows are matched on the properties the expression selects instead of the primary key.
        // For example, p => p.Code matches on one column and p => new { p.Code, p.Region } matches
        // on two. Each selected value set should identify at most one existing row. The list is
        // copied to an array as in AddOrUpdateList.
        set.AddOrUpdate(keyExpression, entities.ToArray());
    }

    /// <summary>
    ///     An extension method to improve the seeding method: The method can add or update all the entities with a single query
    /// </summary>
    /// <typeparam name="T">Generic type.</typeparam>
    /// <param name="set">The IDbSet instance.</param>
    /// <param name="entities">Source list used to seed the database.</param>
    public static void AddOrUpdateArray<T>(this IDbSet<T> set, params T[] entities) where T : class
    {
        // With params, callers can pass entities one by one or as an existing array, and passing
        // none gives an empty array. Unlike the list overloads, the array is handed over as-is
        // with no copy.
        set.AddOrUpdate(entities);
    }

    /// <summary>
    ///     An extension method to improve the seeding method: The method can add or update a key per entity in the collection
    ///     with a single query
    /// </summary>
    /// <typeparam name="T">Generic type.</typeparam>
    /// <param name="set">The IDbSet instance.</param>
    /// <param name="keyExpression">An expression that present the key.</param>
    /// <param name="entities">Source list used to seed the database.</param>
    public static void AddOrUpdateArrayByKey<T>(this IDbSet<T> set, Expression<Func<T, object>> keyExpression, params T[] entities) where T : class
    {
        // This uses the same key matching as AddOrUpdateListByKey but takes the entities as
        // params, so no copy is made here.
        set.AddOrUpdate(keyExpression, entities);
    }
}

/// <summary>
/// These delete-by-key helpers take the concrete DbSet&lt;TEntity&gt;, not IDbSet&lt;TEntity&gt;,
/// so only sets typed as DbSet can call them. Every overload forwards to DeleteByKeyManager. The
/// overloads differ only in how the key arguments are shaped and whether a cancellation token is
/// passed along.
/// </summary>
public static class DbSetExtensions
{
    /// <summary>
    ///     Asynchronously deletes entity by using the key provided. It will not be saved to the database until
    ///     SaveChanges()/SaveChangesAsync() is called.
    /// </summary>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateConcurrencyException">
    ///     A database command did not affect the expected number of rows.
    ///     This usually indicates an optimistic concurrency violation; that is, a row has been changed in the database since it
    ///     was queried.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateException">
    ///     An error occurred sending updates to the database.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Validation.DbEntityValidationException">
    ///     The save was aborted because validation of entity property values failed.
    /// </exception>
    /// <exception cref="T:System.NotSupportedException" accessor="set">
    ///     An attempt was made to use unsupported behavior such as executing multiple
    ///     asynchronous queries concurrently on the same context instance.
    /// </exception>
    /// <exception cref="T:System.ObjectDisposedException">
    ///     The context or connection have been disposed.
    /// </exception>
    /// <param name="dbSet">The DbSet instance.</param>
    /// <param name="entityOrKeyValue">The entity with keys defined or the key value.</param>
    /// <code>context.Products.<font color="blue">DeleteByKey</font>(product);</code>
    /// <code>context.Products.<font color="blue">DeleteByKey</font>(1);</code>
    /// <returns>The number of affected rows.</returns>
    public static Task<int> DeleteByKeyAsync<TEntity, T>(this DbSet<TEntity> dbSet, T entityOrKeyValue)
        where TEntity : class
    {
        // With a single argument the compiler prefers this generic overload over the params one.
        // One entity or key value therefore lands here and is wrapped as a one-element array,
        // which is the same shape the params overload delivers. default(CancellationToken) equals
        // CancellationToken.None, so no cancellation is ever requested.
        return DeleteByKeyManager.DeleteByKeyAsync<TEntity>(dbSet, default(CancellationToken), new object[] { entityOrKeyValue });
    }

    /// <summary>
    ///     Asynchronously deletes entity by using the keys provided. It will not be saved to the database until
    ///     SaveChanges()/SaveChangesAsync() is called.
    /// </summary>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateConcurrencyException">
    ///     A database command did not affect the expected number of rows.
    ///     This usually indicates an optimistic concurrency violation; that is, a row has been changed in the database since it
    ///     was queried.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateException">
    ///     An error occurred sending updates to the database.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Validation.DbEntityValidationException">
    ///     The save was aborted because validation of entity property values failed.
    /// </exception>
    /// <exception cref="T:System.NotSupportedException" accessor="set">
    ///     An attempt was made to use unsupported behavior such as executing multiple
    ///     asynchronous queries concurrently on the same context instance.
    /// </exception>
    /// <exception cref="T:System.ObjectDisposedException">
    ///     The context or connection have been disposed.
    /// </exception>
    /// <param name="dbSet">The DbSet instance.</param>
    /// <param name="keyValues">The key values of the entity.</param>
    /// <code>context.Products.<font color="blue">DeleteByKey</font>(10, 20);</code>
    /// <returns>Task containing the number of affected rows.</returns>
    public static Task<int> DeleteByKeyAsync<TEntity>(this DbSet<TEntity> dbSet, params object[] keyValues)
        where TEntity : class
    {
        // The array goes through unchanged. A caller passing an explicit object[] reaches this
        // overload rather than the generic one, so its elements are treated as separate key
        // values. For example, DeleteByKeyAsync(10, 20) arrives as [10, 20]. No cancellation token
        // is supplied.
        return DeleteByKeyManager.DeleteByKeyAsync<TEntity>(dbSet, default(CancellationToken), keyValues);
    }

    /// <summary>
    ///     Asynchronously deletes entity by using the key provided. It will not be saved to the database until
    ///     SaveChanges()/SaveChangesAsync() is called.
    /// </summary>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateConcurrencyException">
    ///     A database command did not affect the expected number of rows.
    ///     This usually indicates an optimistic concurrency violation; that is, a row has been changed in the database since it
    ///     was queried.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateException">
    ///     An error occurred sending updates to the database.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Validation.DbEntityValidationException">
    ///     The save was aborted because validation of entity property values failed.
    /// </exception>
    /// <exception cref="T:System.NotSupportedException" accessor="set">
    ///     An attempt was made to use unsupported behavior such as executing multiple
    ///     asynchronous queries concurrently on the same context instance.
    /// </exception>
    /// <exception cref="T:System.ObjectDisposedException">
    ///     The context or connection have been disposed.
    /// </exception>
    /// <param name="dbSet">The DbSet instance.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <param name="entityOrKeyValue">The entity with keys defined or the key value.</param>
    /// <code>context.Products.<font color="blue">DeleteByKey</font>(product);</code>
    /// <code>context.Products.<font color="blue">DeleteByKey</font>(1);</code>
    /// <returns>Task containing the number of affected rows.</returns>
    public static Task<int> DeleteByKeyAsync<TEntity, T>(this DbSet<TEntity> dbSet,
        CancellationToken cancellationToken, T entityOrKeyValue) where TEntity : class
    {
        // The wrapping is the same as in the token-less single-value overload. The caller's token
        // is handed to the manager unchanged.
        return DeleteByKeyManager.DeleteByKeyAsync<TEntity>(dbSet, cancellationToken, new object[] { entityOrKeyValue });
    }

    /// <summary>
    ///     Asynchronously deletes entity by using the keys provided. It will not be saved to the database until
    ///     SaveChanges()/SaveChangesAsync() is called.
    /// </summary>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateConcurrencyException">
    ///     A database command did not affect the expected number of rows.
    ///     This usually indicates an optimistic concurrency violation; that is, a row has been changed in the database since it
    ///     was queried.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateException">
    ///     An error occurred sending updates to the database.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Validation.DbEntityValidationException">
    ///     The save was aborted because validation of entity property values failed.
    /// </exception>
    /// <exception cref="T:System.NotSupportedException" accessor="set">
    ///     An attempt was made to use unsupported behavior such as executing multiple
    ///     asynchronous queries concurrently on the same context instance.
    /// </exception>
    /// <exception cref="T:System.ObjectDisposedException">
    ///     The context or connection have been disposed.
    /// </exception>
    /// <param name="dbSet">The DbSet instance.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <param name="keyValues">The key values of the entity.</param>
    /// <code>context.Products.<font color="blue">DeleteByKey</font>(10, 20);</code>
    /// <returns>Task containing the number of affected rows.</returns>
    public static Task<int> DeleteByKeyAsync<TEntity>(this DbSet<TEntity> dbSet, CancellationToken cancellationToken,
        params object[] keyValues) where TEntity : class
    {
        // The token has to come before the keys because a params array must be the last parameter.
        return DeleteByKeyManager.DeleteByKeyAsync<TEntity>(dbSet, cancellationToken, keyValues);
    }

    /// <summary>
    ///     Asynchronously deletes entities by using the value provided. It will not be saved to the database until
    ///     SaveChanges()/SaveChangesAsync() is called.
    /// </summary>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateConcurrencyException">
    ///     A database command did not affect the expected number of rows.
    ///     This usually indicates an optimistic concurrency violation; that is, a row has been changed in the database since it
    ///     was queried.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateException">
    ///     An error occurred sending updates to the database.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Validation.DbEntityValidationException">
    ///     The save was aborted because validation of entity property values failed.
    /// </exception>
    /// <exception cref="T:System.NotSupportedException" accessor="set">
    ///     An attempt was made to use unsupported behavior such as executing multiple
    ///     asynchronous queries concurrently on the same context instance.
    /// </exception>
    /// <exception cref="T:System.ObjectDisposedException">
    ///     The context or connection have been disposed.
    /// </exception>
    /// <param name="dbSet">The DbSet instance.</param>
    /// <param name="entities">The entities with keys defined.</param>
    /// <code>context.Products.<font color="blue">DeleteByKey</font>(product);</code>
    /// <code>context.Products.<font color="blue">DeleteByKey</font>(1);</code>
    /// <returns>Task containing the number of affected rows.</returns>
    public static Task<int> DeleteRangeByKeyAsync<TEntity, T>(this DbSet<TEntity> dbSet, IEnumerable<T> entities)
        where TEntity : class where T : class
    {
        // The class constraint on T rules out value-type sequences such as List<int>. This
        // overload therefore takes entities or other reference-type items, not plain numeric keys.
        // The sequence is not enumerated here and is passed straight to the manager with no
        // cancellation.
        return DeleteByKeyManager.DeleteByKeyListAsync<TEntity>(dbSet, default(CancellationToken), entities);
    }


    /// <summary>
    ///     Asynchronously deletes entities by using the value provided. It will not be saved to the database until
    ///     SaveChanges()/SaveChangesAsync() is called.
    /// </summary>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateConcurrencyException">
    ///     A database command did not affect the expected number of rows.
    ///     This usually indicates an optimistic concurrency violation; that is, a row has been changed in the database since it
    ///     was queried.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateException">
    ///     An error occurred sending updates to the database.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Validation.DbEntityValidationException">
    ///     The save was aborted because validation of entity property values failed.
    /// </exception>
    /// <exception cref="T:System.NotSupportedException" accessor="set">
    ///     An attempt was made to use unsupported behavior such as executing multiple
    ///     asynchronous queries concurrently on the same context instance.
    /// </exception>
    /// <exception cref="T:System.ObjectDisposedException">
    ///     The context or connection have been disposed.
    /// </exception>
    /// <param name="dbSet">The DbSet instance.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <param name="entities">The entities with keys defined.</param>
    /// <code>context.Products.<font color="blue">DeleteByKey</font>(product);</code>
    /// <code>context.Products.<font color="blue">DeleteByKey</font>(1);</code>
    /// <returns>Task containing the number of affected rows.</returns>
    public static Task<int> DeleteRangeByKeyAsync<TEntity, T>(this DbSet<TEntity> dbSet,
        CancellationToken cancellationToken, IEnumerable<T> entities) where TEntity : class where T : class
    {
        // This matches the token-less range overload, with the caller's token forwarded.
        return DeleteByKeyManager.DeleteByKeyListAsync<TEntity>(dbSet, cancellationToken, entities);
    }

    /// <summary>
    ///     Deletes entities by using the value provided. It will not be saved to the database until
    ///     SaveChanges()/SaveChangesAsync() is called.
    /// </summary>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateConcurrencyException">
    ///     A database command did not affect the expected number of rows.
    ///     This usually indicates an optimistic concurrency violation; that is, a row has been changed in the database since it
    ///     was queried.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateException">
    ///     An error occurred sending updates to the database.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Validation.DbEntityValidationException">
    ///     The save was aborted because validation of entity property values failed.
    /// </exception>
    /// <exception cref="T:System.NotSupportedException" accessor="set">
    ///     An attempt was made to use unsupported behavior such as executing multiple
    ///     asynchronous queries concurrently on the same context instance.
    /// </exception>
    /// <exception cref="T:System.ObjectDisposedException">
    ///     The context or connection have been disposed.
    /// </exception>
    /// <param name="dbSet">The DbSet instance.</param>
    /// <param name="entities">The entities with keys defined.</param>
    /// <code>context.Products.<font color="blue">DeleteByKey</font>(product);</code>
    /// <code>context.Products.<font color="blue">DeleteByKey</font>(1);</code>
    /// <returns>The number of affected rows.</returns>
    public static int DeleteRangeByKey<TEntity, T>(this DbSet<TEntity> dbSet, IEnumerable<T> entities)
        where TEntity : class where T : class
    {
        // This is the synchronous counterpart of DeleteRangeByKeyAsync. It returns only once the
        // manager has finished and takes no token. The class constraint on T applies here as well.
        return DeleteByKeyManager.DeleteByKeyList<TEntity>(dbSet, entities);
    }

    /// <summary>
    ///     Deletes entity by using the key provided. It will not be saved to the database until
    ///     SaveChanges()/SaveChangesAsync() is called.
    /// </summary>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateConcurrencyException">
    ///     A database command did not affect the expected number of rows.
    ///     This usually indicates an optimistic concurrency violation; that is, a row has been changed in the database since it
    ///     was queried.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateException">
    ///     An error occurred sending updates to the database.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Validation.DbEntityValidationException">
    ///     The save was aborted because validation of entity property values failed.
    /// </exception>
    /// <exception cref="T:System.NotSupportedException" accessor="set">
    ///     An attempt was made to use unsupported behavior such as executing multiple
    ///     asynchronous queries concurrently on the same context instance.
    /// </exception>
    /// <exception cref="T:System.ObjectDisposedException">
    ///     The context or connection have been disposed.
    /// </exception>
    /// <param name="dbSet">The DbSet instance.</param>
    /// <param name="entityOrKeyValue">The entity with keys defined or the key value.</param>
    /// <code>context.Products.<font color="blue">DeleteByKey</font>(product);</code>
    /// <code>context.Products.<font color="blue">DeleteByKey</font>(1);</code>
    /// <returns>The number of affected rows.</returns>
    public static int DeleteByKey<TEntity, T>(this DbSet<TEntity> dbSet, T entityOrKeyValue) where TEntity : class
    {
        // A single entity or key is wrapped into a one-element array, as in DeleteByKeyAsync. The
        // generic form is what the compiler picks for one argument.
        return DeleteByKeyManager.DeleteByKey<TEntity>(dbSet, new object[] { entityOrKeyValue });
    }

    /// <summary>
    ///     Deletes entity by using the keys provided. It will not be saved to the database until
    ///     SaveChanges()/SaveChangesAsync() is called.
    /// </summary>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateConcurrencyException">
    ///     A database command did not affect the expected number of rows.
    ///     This usually indicates an optimistic concurrency violation; that is, a row has been changed in the database since it
    ///     was queried.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Infrastructure.DbUpdateException">
    ///     An error occurred sending updates to the database.
    /// </exception>
    /// <exception cref="T:System.Data.Entity.Validation.DbEntityValidationException">
    ///     The save was aborted because validation of entity property values failed.
    /// </exception>
    /// <exception cref="T:System.NotSupportedException" accessor="set">
    ///     An attempt was made to use unsupported behavior such as executing multiple
    ///     asynchronous queries concurrently on the same context instance.
    /// </exception>
    /// <exception cref="T:System.ObjectDisposedException">
    ///     The context or connection have been disposed.
    /// </exception>
    /// <param name="dbSet">The DbSet instance.</param>
    /// <param name="keyValues">The key values of the entity.</param>
    /// <code>context.Products.<font color="blue">DeleteByKey</font>(10, 20);</code>
    /// <returns>The number of affected rows.</returns>
    public static int DeleteByKey<TEntity>(this DbSet<TEntity> dbSet, params object[] keyValues)
        where TEntity : class
    {
        // This overload is reached by calls with two or more values or with an explicit object[].
        // With no values the array is empty.
        return DeleteByKeyManager.DeleteByKey<TEntity>(dbSet, keyValues);
    }
}
