using System;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

// ReSharper disable once CheckNamespace

/// <summary>A database context extensions.</summary>
public static partial class DbContextExtensions
{
    #region SaveChanges

    /// <summary>Prepares the pending changes of the context and validates their constraints and referential integrity.</summary>
    /// <param name="this">The @this to act on.</param>
    internal static void PersistChangesWithValidation(DbContext @this)
    {
        object stateManager = null, adapter = null;

        // ReSharper disable once SuspiciousTypeConversion.Global
        var objectContext = ((IObjectContextAdapter) @this).ObjectContext;

        // The value read from the non-public "_adapter" field of the ObjectContext is held in
        // stateManager. It is this object, not the ObjectContext, that the following steps
        // receive.
        stateManager = objectContext.GetType().GetField("_adapter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objectContext);

        // The adapter's Connection is set to the DbContext's entity connection before the
        // UpdateTranslator is built. The translator then works against the same connection as the
        // context.
        objectContext.GetType().Assembly.GetType("System.Data.Entity.Core.EntityClient.Internal.IEntityAdapter").GetProperty("Connection").SetValue(stateManager,
            DatabaseExtensions2.GetEntityConnection(@this.Database), null);

        // UpdateTranslator is internal, so it is created through Activator with the adapter object
        // as its only constructor argument.
        adapter = Activator.CreateInstance(objectContext.GetType().Assembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.UpdateTranslator"),
            stateManager);

        // The lookup includes both Public and NonPublic flags, so it finds the method whichever
        // visibility it has.
        var pullModifiedEntriesFromStateManager = adapter.GetType().GetMethod("PullModifiedEntriesFromStateManager",
            BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

        // Methods called through reflection throw TargetInvocationException. The real error is in
        // InnerException, so each catch block below unwraps it.
        try
        {
            // Modified entries are pulled first. Constraint and referential checks read what this
            // step collects, so it must run before them.
            pullModifiedEntriesFromStateManager.Invoke(adapter, null);
        }
        catch (Exception ex)
        {
            // An UpdateException is passed through the internal context's WrapUpdateException. The
            // caller then gets the same exception type that a normal SaveChanges would raise. Any
            // other inner exception is rethrown as it is.
            if ((object) ex.InnerException is UpdateException)
            {
                // _internalContext is a non-public field on DbContext. It is read only when an
                // UpdateException needs wrapping.
                var context = typeof(DbContext).GetField("_internalContext", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(@this);
                var method = context.GetType().GetMethod("WrapUpdateException",
                    BindingFlags.Instance | BindingFlags.Public);
                // WrapUpdateException returns the wrapped exception rather than throwing it, so
                // this code throws the result itself.
                throw (Exception) method.Invoke(context, new object[] {ex.InnerException});
            }
            // Rethrowing the inner exception hides the reflection wrapper from callers.
            throw ex.InnerException;
        }

        // Unchanged entries are pulled after the modified ones and before validation, so the
        // validator sees the full set of tracked entries. This call sits outside any try block, so
        // a failure here reaches the caller as the raw reflection exception, not unwrapped.
        adapter.GetType().GetMethod("PullUnchangedEntriesFromStateManager", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(
            adapter, null);

        // The constraint validator is read from the translator's private field after both pulls,
        // so it holds the collected entries.
        var constraintValidator = adapter.GetType()
            .GetField("_constraintValidator", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
            .GetValue(adapter);
        // Public and non-public flags are combined here as well, so either visibility of
        // ValidateConstraints is found.
        var validateConstraints = constraintValidator.GetType().GetMethod("ValidateConstraints",
            BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

        // A constraint failure is unwrapped and translated the same way as a failure during the
        // pull step.
        try
        {
            // ValidateConstraints takes no arguments and works on the state the pulls left in the
            // validator.
            validateConstraints.Invoke(constraintValidator, null);
        }
        catch (Exception ex)
        {
            // Same rule as the first catch block: only an UpdateException is wrapped, and every
            // other inner exception is rethrown unchanged.
            if ((object) ex.InnerException is UpdateException)
            {
                var context = typeof(DbContext).GetField("_internalContext", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(@this);
                var method = context.GetType().GetMethod("WrapUpdateException",
                    BindingFlags.Instance | BindingFlags.Public);
                throw (Exception) method.Invoke(context, new object[] {ex.InnerException});
            }
            throw ex.InnerException;
        }

        // KeyManager is a non-public instance property of the translator. It is read only after
        // validation has passed.
        var keyManager = adapter.GetType().GetProperty("KeyManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(adapter, null);

        // The referential-integrity check runs last. It is only reached when both earlier steps
        // succeed, so each kind of failure surfaces on its own.
        try
        {
            // The explicit empty Type array picks the parameterless overload of
            // ValidateReferentialIntegrityGraphAcyclic.
            keyManager.GetType().GetMethod("ValidateReferentialIntegrityGraphAcyclic",
                    BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { }, null)
                .Invoke(keyManager, null);
        }
        catch (Exception ex)
        {
            // Errors are translated in the same way as in the two earlier steps, so all three
            // report failures alike.
            if ((object) ex.InnerException is UpdateException)
            {
                var context = typeof(DbContext).GetField("_internalContext", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(@this);
                var method = context.GetType().GetMethod("WrapUpdateException",
                    BindingFlags.Instance | BindingFlags.Public);
                throw (Exception) method.Invoke(context, new object[] {ex.InnerException});
            }
            throw ex.InnerException;
        }
    }

    /// <summary>An owner extension method that bulk save changes asynchronously.</summary>
    /// <param name="this">The @this to act on.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this)
    {
        // Without a token the save cannot be cancelled. CancellationToken.None is passed so this
        // overload behaves the same as the token overload with no cancellation.
        await BulkOperation.ExecuteAsync(@this, CancellationToken.None);
    }

    /// <summary>An owner extension method that bulk save changes asynchronously.</summary>
    /// <param name="this">The @this to act on.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this, CancellationToken cancellationToken)
    {
        await BulkOperation.ExecuteAsync(@this, cancellationToken);
    }

    /// <summary>An owner extension method that bulk save changes asynchronously.</summary>
    /// <param name="this">The @this to act on.</param>
    /// <param name="useEntityFrameworkPropagation">
    /// (Optional) true to use entity framework propagation, false to use the
    /// default.
    /// </param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this, bool useEntityFrameworkPropagation)
    {
        // The propagation flag is passed through unchanged. Its default is not applied here,
        // because this overload requires it.
        await BulkOperation.ExecuteAsync(@this, useEntityFrameworkPropagation, CancellationToken.None);
    }

    /// <summary>An owner extension method that bulk save changes asynchronously.</summary>
    /// <param name="this">The @this to act on.</param>
    /// <param name="useEntityFrameworkPropagation">
    /// (Optional) true to use entity framework propagation, false to use the
    /// default.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this, bool useEntityFrameworkPropagation, CancellationToken cancellationToken)
    {
        await BulkOperation.ExecuteAsync(@this, useEntityFrameworkPropagation, cancellationToken);
    }

    /// <summary>An owner extension method that bulk save changes asynchronously.</summary>
    /// <param name="this">The @this to act on.</param>
    /// <param name="bulkOperationFactory">The bulk operation factory.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this, Action<BulkOperation> bulkOperationFactory)
    {
        // The factory is handed the BulkOperation to configure before the save runs.
        await BulkOperation.ExecuteAsync(@this, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>An owner extension method that bulk save changes asynchronously.</summary>
    /// <param name="this">The @this to act on.</param>
    /// <param name="bulkOperationFactory">The bulk operation factory.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken)
    {
        await BulkOperation.ExecuteAsync(@this, bulkOperationFactory, cancellationToken);
    }

    /// <summary>An owner extension method that bulk save changes asynchronously.</summary>
    /// <param name="this">The @this to act on.</param>
    /// <param name="useEntityFrameworkPropagation">The use entity framework propagation.</param>
    /// <param name="bulkOperationFactory">The bulk operation factory.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this, bool useEntityFrameworkPropagation, Action<BulkOperation> bulkOperationFactory)
    {
        // Both the propagation flag and the factory go through unchanged, with no cancellation.
        await BulkOperation.ExecuteAsync(@this, useEntityFrameworkPropagation, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>An owner extension method that bulk save changes asynchronously.</summary>
    /// <param name="this">The @this to act on.</param>
    /// <param name="useEntityFrameworkPropagation">The use entity framework propagation.</param>
    /// <param name="bulkOperationFactory">The bulk operation factory.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this, bool useEntityFrameworkPropagation, Action<BulkOperation> bulkOperationFactory,
        CancellationToken cancellationToken)
    {
        await BulkOperation.ExecuteAsync(@this, useEntityFrameworkPropagation, bulkOperationFactory, cancellationToken);
    }

    /// <summary>An owner extension method that bulk save changes asynchronously.</summary>
    /// <param name="this">The @this to act on.</param>
    /// <param name="options">Options for controlling the operation.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this, BulkOperationOptions options)
    {
        // The options overloads mirror the factory overloads but take a prebuilt
        // BulkOperationOptions.
        await BulkOperation.ExecuteAsync(@this, options, CancellationToken.None);
    }

    /// <summary>An owner extension method that bulk save changes asynchronously.</summary>
    /// <param name="this">The @this to act on.</param>
    /// <param name="options">Options for controlling the operation.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this, BulkOperationOptions options, CancellationToken cancellationToken)
    {
        await BulkOperation.ExecuteAsync(@this, options, cancellationToken);
    }

    /// <summary>An owner extension method that bulk save changes asynchronously.</summary>
    /// <param name="this">The @this to act on.</param>
    /// <param name="useEntityFrameworkPropagation">The use entity framework propagation.</param>
    /// <param name="options">Options for controlling the operation.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this, bool useEntityFrameworkPropagation, BulkOperationOptions options)
    {
        // The flag and options go through unchanged, with no cancellation.
        await BulkOperation.ExecuteAsync(@this, useEntityFrameworkPropagation, options, CancellationToken.None);
    }

    /// <summary>An owner extension method that bulk save changes asynchronously.</summary>
    /// <param name="this">The @this to act on.</param>
    /// <param name="useEntityFrameworkPropagation">The use entity framework propagation.</param>
    /// <param name="options">Options for controlling the operation.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this, bool useEntityFrameworkPropagation, BulkOperationOptions options,
        CancellationToken cancellationToken)
    {
        await BulkOperation.ExecuteAsync(@this, useEntityFrameworkPropagation, options, cancellationToken);
    }

    #endregion

    #region InsertFromQuery

    /// <summary>Execute an insert in batch from a non executed query and return the number of rows inserted.</summary>
    /// <typeparam name="TEntity">Type of the entity.</typeparam>
    /// <param name="query">          The query.</param>
    /// <param name="selectExpression">The select expression.</param>
    /// <returns>An int.</returns>
    public static int InsertFromQuery<TEntity>(this IQueryable<TEntity> query, Expression<Func<TEntity, object>> selectExpression) where TEntity : class
    {
        // This overload passes null for the database, schema, table name and table type, so no
        // target settings are applied. The builder only receives the select expression.
        return InsertFromQueryCore(query, null, null, null, null, selectExpression);
    }

    /// <summary>Execute an insert in batch from a non executed query and return the number of rows inserted.</summary>
    /// <typeparam name="TEntity">Type of the entity.</typeparam>
    /// <param name="query">          The query.</param>
    /// <param name="tableName">      Name of the table.</param>
    /// <param name="selectExpression">The select expression.</param>
    /// <returns>An int.</returns>
    public static int InsertFromQuery<TEntity>(this IQueryable<TEntity> query, string tableName, Expression<Func<TEntity, object>> selectExpression)
        where TEntity : class
    {
        // Only the table name is set. The database and schema stay unset.
        return InsertFromQueryCore(query, null, null, tableName, null, selectExpression);
    }

    /// <summary>Execute an insert in batch from a non executed query and return the number of rows inserted.</summary>
    /// <typeparam name="TEntity">Type of the entity.</typeparam>
    /// <param name="query">          The query.</param>
    /// <param name="tableType">      Type of the table.</param>
    /// <param name="selectExpression">The select expression.</param>
    /// <returns>An int.</returns>
    public static int InsertFromQuery<TEntity>(this IQueryable<TEntity> query, Type tableType, Expression<Func<TEntity, object>> selectExpression)
        where TEntity : class
    {
        // The target table comes from a type rather than a name.
        return InsertFromQueryCore(query, null, null, null, tableType, selectExpression);
    }

    /// <summary>Execute an insert in batch from a non executed query and return the number of rows inserted.</summary>
    /// <typeparam name="TEntity">Type of the entity.</typeparam>
    /// <param name="query">          The query.</param>
    /// <param name="schemaName">     Name of the schema.</param>
    /// <param name="tableName">      Name of the table.</param>
    /// <param name="selectExpression">The select expression.</param>
    /// <returns>An int.</returns>
    public static int InsertFromQuery<TEntity>(this IQueryable<TEntity> query, string schemaName, string tableName,
        Expression<Func<TEntity, object>> selectExpression) where TEntity : class
    {
        // The schema and table name are given. The database stays unset.
        return InsertFromQueryCore(query, null, schemaName, tableName, null, selectExpression);
    }

    /// <summary>Execute an insert in batch from a non executed query and return the number of rows inserted.</summary>
    /// <typeparam name="TEntity">Type of the entity.</typeparam>
    /// <param name="query">          The query.</param>
    /// <param name="schemaName">     Name of the schema.</param>
    /// <param name="tableType">      Type of the table.</param>
    /// <param name="selectExpression">The select expression.</param>
    /// <returns>An int.</returns>
    public static int InsertFromQuery<TEntity>(this IQueryable<TEntity> query, string schemaName, Type tableType,
        Expression<Func<TEntity, object>> selectExpression) where TEntity : class
    {
        return InsertFromQueryCore(query, null, schemaName, null, tableType, selectExpression);
    }

    /// <summary>Execute an insert in batch from a non executed query and return the number of rows inserted.</summary>
    /// <typeparam name="TEntity">Type of the entity.</typeparam>
    /// <param name="query">          The query.</param>
    /// <param name="databaseName">   Name of the database.</param>
    /// <param name="schemaName">     Name of the schema.</param>
    /// <param name="tableName">      Name of the table.</param>
    /// <param name="selectExpression">The select expression.</param>
    /// <returns>An int.</returns>
    public static int InsertFromQuery<TEntity>(this IQueryable<TEntity> query, string databaseName, string schemaName, string tableName,
        Expression<Func<TEntity, object>> selectExpression) where TEntity : class
    {
        // All three name parts are given, so the target is fully qualified by name.
        return InsertFromQueryCore(query, databaseName, schemaName, tableName, null, selectExpression);
    }

    /// <summary>Execute an insert in batch from a non executed query and return the number of rows inserted.</summary>
    /// <typeparam name="TEntity">Type of the entity.</typeparam>
    /// <param name="query">          The query.</param>
    /// <param name="databaseName">   Name of the database.</param>
    /// <param name="schemaName">     Name of the schema.</param>
    /// <param name="tableType">      Type of the table.</param>
    /// <param name="selectExpression">The select expression.</param>
    /// <returns>An int.</returns>
    public static int InsertFromQuery<TEntity>(this IQueryable<TEntity> query, string databaseName, string schemaName, Type tableType,
        Expression<Func<TEntity, object>> selectExpression) where TEntity : class
    {
        return InsertFromQueryCore(query, databaseName, schemaName, null, tableType, selectExpression);
    }

    /// <summary>Execute an insert in batch from a non executed query and return the number of rows inserted.</summary>
    /// <typeparam name="TEntity">Type of the entity.</typeparam>
    /// <param name="query">               The query.</param>
    /// <param name="batchInsertBuilder">The batch insert builder.</param>
    /// <returns>An int.</returns>
    public static int InsertFromQuery<TEntity>(this IQueryable<TEntity> query, Action<BatchInsert<TEntity>> batchInsertBuilder) where TEntity : class
    {
        // The caller's builder is used as it is, with no defaults added. Every target and query
        // setting is left to it.
        return InsertFromQueryWithBuilder(query, batchInsertBuilder);
    }

    /// <summary>
    /// All the named overloads come through here, turning their arguments into one builder action.
    /// </summary>
    internal static int InsertFromQueryCore<TEntity>(this IQueryable<TEntity> query, string databaseName, string schemaName, string tableName, Type tableType, Expression
        <Func<TEntity, object>> selectExpression) where TEntity : class
    {
        // The builder runs later, inside InsertFromQuery.Execute. The captured arguments are read
        // at that point, not when the lambda is created.
        Action<BatchInsert<TEntity>> batchInsertBuilder = e =>
        {
            // Null and empty strings are both treated as not given, so passing "" leaves the
            // database unset.
            if (!string.IsNullOrEmpty(databaseName)) e.WithDatabase(databaseName);
            if (!string.IsNullOrEmpty(schemaName)) e.WithSchema(schemaName);
            // If a table name and a table type were both given, the type is applied second. The
            // public overloads only ever pass one of the two.
            if (!string.IsNullOrEmpty(tableName)) e.WithTable(tableName);
            if (tableType != null) e.WithTable(tableType);
            // The query is applied last, after all target settings.
            e.WithQuery(selectExpression);
        };

        return InsertFromQueryWithBuilder(query, batchInsertBuilder);
    }

    internal static int InsertFromQueryWithBuilder<TEntity>(this IQueryable<TEntity> query, Action<BatchInsert<TEntity>> batchInsertBuilder) where TEntity : class
    {
        // A new InsertFromQuery is created for every call, so no state carries over between
        // inserts.
        var insertFromQuery = new InsertFromQuery<TEntity>();
        // The returned count is the number of rows inserted, as reported by Execute.
        return insertFromQuery.Execute(query, batchInsertBuilder);
    }
    #endregion
}
