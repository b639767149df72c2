/*
 * Turns an update expression, a property-name dictionary or an anonymous object into a lambda of
 * the form x => new T { ... } and runs it as a set-based update over the rows of an IQueryable,
 * returning the affected row count. The dictionary and anonymous-object overloads build that
 * lambda and hand it on, directly or through another overload, to ExecuteBatchUpdate. The async
 * overloads run ExecuteBatchUpdate on a thread-pool task. ExecuteBatchUpdate reads the entity's
 * mapping from the DbContext behind the query and applies global and per-call configuration. It
 * then picks BulkOperationRunner2 for TPT, one BulkOperationRunner2 per concrete type for TPC, or
 * BatchUpdate otherwise.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;
using Z.EntityFramework.Extensions.Core.Infrastructure;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

#pragma warning disable

public static partial class DbContextExtensions
{
    /// <summary>
    /// Chooses how to run the update and returns that runner's row count. The first try block only
    /// gathers settings. If it fails, the update still goes ahead, on the plain BatchUpdate path,
    /// only when the query converts to an ObjectQuery or forceWithoutTPH was already true.
    /// </summary>
    internal static int ExecuteBatchUpdate<T>(this IQueryable<T> q, Expression<Func<T, T>> updateExpression, Action<BulkOperation> bulkOperationFactory, bool forceWithoutTPH) where T : class
    {
        // Stays false unless a global builder or a per-call factory is present, since only that
        // block assigns it.
        bool isOrSupportedByProvider = false;
        // Left null if the model lookup fails. It is read below only while forceWithoutTPH is
        // false, and after a failure that is never the case, because the catch either forces the
        // flag true or rethrows.
        SchemaEntityType se = null;
        // Text form of the update expression, searched below for the IIF( and OrElse markers.
        string orginalExp = updateExpression.ToString();

        DbModel dbModel = null;

        try
        {
            DbContext context = DataExportExtensions.GetDbContextFromQuery<T>(q);
            dbModel = GetModel(context);
            se = dbModel.Entity<T>().Info;

            // This temporary EntityBulkOperation exists only to run the global builder and then
            // the per-call factory, in that order, and read back two flags. It is disposed before
            // any update runs.
            if (EntityFrameworkManager.BulkOperationBuilder != null || bulkOperationFactory != null)
            {
                using (EntityBulkOperation<T> eo = CreateBulkOperation<T>(context))
                {
                    if (EntityFrameworkManager.BulkOperationBuilder != null)
                        EntityFrameworkManager.BulkOperationBuilder(eo);

                    if (bulkOperationFactory != null)
                        bulkOperationFactory(eo);

                    // When true, this lets the routing check below run even for an entity with no
                    // inheritance mapping. Such an entity still ends at BatchUpdate, because only
                    // the TPT and TPC branches return early.
                    isOrSupportedByProvider = eo.IsOwnedConnection;
                    // Overwrites the caller's value in either direction, so a caller passing true
                    // can end up with false here.
                    forceWithoutTPH = eo.InternalIsEntityFrameworkPlus;
                }
            }
        }
        catch (Exception)
        {
            // Runs on any failure above, including one thrown inside a builder callback. A query
            // object whose type comes from Entity Framework Core gets a dedicated message.
            if (q.GetType().FullName.StartsWith("Microsoft.EntityFrameworkCore"))
                throw new Exception("Oops! It looks like you currently try to use the `Batch Update` feature from EF 6 with an EF Core query.");

            try
            {
                // The result is discarded: the call only tests that the query converts, and
                // success forces the plain BatchUpdate path.
                EntityFrameworkClassicExtensions.GetObjectQuery<T>(q);
                forceWithoutTPH = true;
            }
            catch { }

            // Rethrows the exception from the first try block, not the conversion failure.
            if (!forceWithoutTPH)
                throw;
        }

        #region IIF - OrElse
        if (!forceWithoutTPH)
        {
            // Either marker, IIF( together with OrElse in the expression text, or
            // DRALAVELQueryHook; in the query text, bypasses the inheritance runners. If
            // q.ToString() throws, the exception is ignored and the flag is left as it was.
            if (orginalExp.Contains("IIF(") && orginalExp.Contains("OrElse"))
                forceWithoutTPH = true;

            try
            {
                if (!forceWithoutTPH && q.ToString().Contains("DRALAVELQueryHook;"))
                    forceWithoutTPH = true;
            }
            catch { }
        }
        #endregion

        #region OR Check
        // Only the TPT and TPC branches return here. A TPH entity, or isOrSupportedByProvider on
        // its own, falls through to BatchUpdate.
        if (!forceWithoutTPH && (isOrSupportedByProvider || se.IsTPT || se.IsTPC || se.IsTPH))
        {
            if (se.IsTPT)
            {
                var runner = new BulkOperationRunner2();
                // Each runner gets its own BulkOperation, built by calling the factory again, so
                // the factory can run more than once for a single update.
                if (bulkOperationFactory != null)
                {
                    var bulkOperation = new BulkOperation();
                    bulkOperationFactory(bulkOperation);
                    runner.BulkOperation = bulkOperation;
                }

                return runner.Execute(q, updateExpression);
            }
            else if (se.IsTPC)
            {
                // Entity types are resolved from the assembly of the first generic type argument
                // of the query object's type.
                Assembly assembly = q.GetType().GetGenericArguments()[0].Assembly;

                List<SchemaEntityType> items = EntityTypeCollector.ResolveEntityTypes(assembly, dbModel, se, true);
                int result = 0;
                // Unresolvable, abstract and interface types are skipped. Counts add up across the
                // concrete types, e.g. 3 rows in one table and 5 in another return 8.
                foreach (var item in items)
                {
                    Type type = item.GetClrType(assembly);
                    if (type == null || type.IsAbstract || type.IsInterface)
                        continue;

                    var runner = new BulkOperationRunner2();
                    if (bulkOperationFactory != null)
                    {
                        var bulkOperation = new BulkOperation();
                        bulkOperationFactory(bulkOperation);
                        runner.BulkOperation = bulkOperation;
                    }

                    result += runner.ExecuteForType(q, updateExpression, item, type);
                }
                return result;
            }
        }
        #endregion

        // Settings are applied in order, so later ones win: the global BatchUpdateBuilder, then
        // the operation's own BatchUpdateBuilder, then a nonzero BatchSize. None of them, the
        // global builder included, runs when bulkOperationFactory is null.
        var batch = new BatchUpdate();
        if (bulkOperationFactory != null)
        {
            var bulkOperation = new BulkOperation();
            bulkOperationFactory(bulkOperation);

            // Manager
            if (BatchUpdateManager.BatchUpdateBuilder != null)
                BatchUpdateManager.BatchUpdateBuilder(batch);

            // Method option
            if (bulkOperation.BatchUpdateBuilder != null)
                bulkOperation.BatchUpdateBuilder(batch);

            // BatchSize
            if (bulkOperation.BatchSize != 0)
                batch.BatchSize = bulkOperation.BatchSize;

            // The whole configured BulkOperation is handed to the batch as
            // SupportBatchUpdateRelation.
            batch.SupportBatchUpdateRelation = bulkOperation;
        }
        return batch.Execute(q, updateExpression);
    }

    /// <summary>
    /// ExpandoObject implements IDictionary&lt;string, object&gt;, so its member names become
    /// property names and its values become constants.
    /// </summary>
    public static int UpdateFromQuery<TEntity>(this IQueryable<TEntity> query, ExpandoObject expandoObject) where TEntity : class
    {
        return UpdateFromQuery(query, (IDictionary<string, object>)expandoObject, null);
    }

    public static int UpdateFromQuery<TEntity>(this IQueryable<TEntity> query, ExpandoObject expandoObject, Action<BulkOperation> bulkOperationFactory) where TEntity : class
    {
        return UpdateFromQuery(query, (IDictionary<string, object>)expandoObject, bulkOperationFactory);
    }

    public static int UpdateFromQuery<TEntity>(this IQueryable<TEntity> query, IDictionary<string, object> dictionary) where TEntity : class
    {
        return UpdateFromQuery(query, dictionary, null);
    }

    /// <summary>
    /// Builds x =&gt; new TEntity { Key = value, ... } from the entries. The lambda ignores its
    /// parameter, so every matched row receives the same constant values. TEntity needs a
    /// parameterless constructor, public or not. An unknown key throws before any database work.
    /// </summary>
    public static int UpdateFromQuery<TEntity>(this IQueryable<TEntity> query, IDictionary<string, object> dictionary, Action<BulkOperation> bulkOperationFactory) where TEntity : class
    {
        Type entityType = typeof(TEntity);
        NewExpression source = Expression.New(entityType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[0], null));

        var list = new List<MemberAssignment>();

        foreach (var item in dictionary)
        {
            var property = entityType.GetProperty(item.Key, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (property == null)
                throw new Exception(string.Format("The property '{0}' doesn't exists for the entity type '{1}'", item.Key, entityType.Name));

            Expression expressionItem = Expression.Constant(item.Value);

            // A value whose runtime type differs from the property type is wrapped in a
            // conversion, e.g. an int 5 for a long property becomes Convert(5, Int64). A null
            // value has type object, so it is converted as well.
            if (expressionItem.Type != property.PropertyType)
                expressionItem = Expression.Convert(expressionItem, property.PropertyType);

            list.Add(Expression.Bind(property, expressionItem));
        }

        MemberInitExpression body = Expression.MemberInit(source, list);
        var parameter = Expression.Parameter(entityType);
        var updateExpression = Expression.Lambda<Func<TEntity, TEntity>>(body, parameter);

        return query.UpdateFromQuery(updateExpression, bulkOperationFactory);
    }

    public static int UpdateFromQuery<TEntity>(this IQueryable<TEntity> query, Expression<Func<TEntity, object>> updateExpression) where TEntity : class
    {
        return UpdateFromQuery(query, updateExpression, null);
    }

    public static int UpdateFromQuery<TEntity>(this IQueryable<TEntity> query, Expression<Func<TEntity, object>> updateExpression, Action<BulkOperation> bulkOperationFactory) where TEntity : class
    {
        return query.BuildUpdateExpression(updateExpression, bulkOperationFactory, false);
    }

    /// <summary>
    /// Rebuilds x =&gt; new { Name = "A", Address = new { City = "B" } } into x =&gt; new T { Name
    /// = "A", Address = new Address { City = "B" } }. The result goes to ExecuteBatchUpdate with
    /// the caller's forceWithoutTPH, which the public overloads pass as false.
    /// </summary>
    internal static int BuildUpdateExpression<T>(this IQueryable<T> q, Expression<Func<T, object>> updateExpression, Action<BulkOperation> bulkOperationFactory, bool forceWithoutTPH) where T : class
    {
        // The body must be a new expression whose type name starts with the anonymous-type prefix.
        // Otherwise it throws before any database work.
        var newExpression = updateExpression.Body as NewExpression;

        if (newExpression == null)
            throw new Exception("Oops! Invalid update expression, the body is not a NewExpression. Please refer to the documentation to get examples about how to use this feature.");

        var type = newExpression.Type;

        if (!type.Name.StartsWith("<>f__AnonymousType", StringComparison.OrdinalIgnoreCase))
            throw new Exception("Oops! The NewExpression doesn't use an Anonymous Type. Please refer to the documentation to get examples about how to use this feature.");

        Type entityType = typeof(T);
        NewExpression source = Expression.New(entityType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[0], null));

        // Pairs the i-th anonymous property with the i-th constructor argument, so the code relies
        // on GetProperties returning them in constructor order.
        PropertyInfo[] properties = type.GetProperties();
        ReadOnlyCollection<Expression> args = newExpression.Arguments;

        var list = new List<MemberAssignment>();
        var propertyNames = new List<string>();
        for (int i = 0; i < properties.Length; i++)
        {
            var property = entityType.GetProperty(properties[i].Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            // When property exists + is not a NewExpression
            if (property != null && !(args[i] is NewExpression))
            {
                MemberAssignment item = Expression.Bind(property, args[i]);
                list.Add(item);
                continue;
            }

            var newExpressionAnonymousType = args[i] as NewExpression;

            // One nesting level is supported: a nested anonymous object becomes a member-init of
            // the entity property's type, which needs its own parameterless constructor. Inside
            // it, an unknown name or a further nested object is recorded as Type.Property instead
            // of being bound.
            if (property != null && newExpressionAnonymousType != null)
            {
                var propertyAnonymousTypeEntityType = property.PropertyType;
                var propertyAnonymousType = newExpressionAnonymousType.Type;

                if (!propertyAnonymousType.Name.StartsWith("<>f__AnonymousType", StringComparison.OrdinalIgnoreCase))
                    throw new Exception("Oops! An anonymous type was expected in the `NewExpression` for `UpdateFromQuery`.");

                var anonTypeArgs = newExpressionAnonymousType.Arguments;
                var anonType1Properties = propertyAnonymousType.GetProperties();
                var anonType1ArgsList = new List<MemberAssignment>();
                var anonTypeSource = Expression.New(propertyAnonymousTypeEntityType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[0], null));

                for (int i2 = 0; i2 < anonType1Properties.Length; i2++)
                {
                    var property1 = propertyAnonymousTypeEntityType.GetProperty(anonType1Properties[i2].Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

                    if (property1 != null && !(anonTypeArgs[i2] is NewExpression))
                    {
                        var member = Expression.Bind(property1, anonTypeArgs[i2]);
                        anonType1ArgsList.Add(member);
                        continue;
                    }

                    propertyNames.Add(propertyAnonymousTypeEntityType.Name + "." + anonType1Properties[i2].Name);
                }
                var memberInit = Expression.MemberInit(anonTypeSource, anonType1ArgsList);
                var member2 = Expression.Bind(property, memberInit);
                list.Add(member2);

                continue;
            }

            // Reached only when the entity has no property of that name.
            propertyNames.Add(properties[i].Name);
        }

        // Bad names are collected first, so one exception lists them all, e.g. "Foo, Address.Zip".
        if (propertyNames.Count > 0)
            throw new Exception(string.Format("Oops! The following property '{0}' doesn't exists but has been used when creating the Anonymous Type. Please refer to the documentation to get examples about how to use this feature.", string.Join(", ", propertyNames)));

        MemberInitExpression body = Expression.MemberInit(source, list);
        var parameter = Expression.Parameter(entityType);
        var lambda = Expression.Lambda<Func<T, T>>(body, parameter);

        return q.ExecuteBatchUpdate(lambda, bulkOperationFactory, forceWithoutTPH);
    }

    /// <summary>Asynchronously updates all entity from query in the database.</summary>
    /// <returns>A task that represents the asynchronous operation. The task result contains the number of rows affected.</returns>
    public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, Expression<Func<TEntity, TEntity>> updateExpression, CancellationToken cancellationToken) where TEntity : class
    {
        // The token only reaches Task.Run: it can stop the task from starting, but it is not
        // passed to ExecuteBatchUpdate once the update is running.
        return await Task.Run(() => query.ExecuteBatchUpdate(updateExpression, null, false), cancellationToken);
    }

    /// <summary>Asynchronously updates all entity from query in the database.</summary>
    /// <returns>A task that represents the asynchronous operation. The task result contains the number of rows affected.</returns>
    public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, Expression<Func<TEntity, TEntity>> updateExpression) where TEntity : class
    {
        return await Task.Run(() => query.ExecuteBatchUpdate(updateExpression, null, false));
    }

    /// <summary>Asynchronously updates all entity from query in the database.</summary>
    /// <returns>A task that represents the asynchronous operation. The task result contains the number of rows affected.</returns>
    public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, Expression<Func<TEntity, TEntity>> updateExpression, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken) where TEntity : class
    {
        return await Task.Run(() => query.ExecuteBatchUpdate(updateExpression, bulkOperationFactory, false), cancellationToken);
    }

    /// <summary>Asynchronously updates all entity from query in the database.</summary>
    /// <returns>A task that represents the asynchronous operation. The task result contains the number of rows affected.</returns>
    public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, Expression<Func<TEntity, TEntity>> updateExpression, Action<BulkOperation> bulkOperationFactory) where TEntity : class
    {
        return await Task.Run(() => query.ExecuteBatchUpdate(updateExpression, bulkOperationFactory, false));
    }
}
