using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Z.BulkOperations;

internal static class EfQueryExtensions
{
    /// <summary>
    /// Create a new command associated to the current object context connection, with the same transaction and timeout.
    /// </summary>
    /// <param name="context">The current context to be extended</param>
    /// <returns>A new DbCommand object based on the object context connection</returns>
    public static DbCommand CreateCommand(this ObjectContext context)
    {
        DbCommand command = null;
        int? commandTimeout = null;

        var entityConnection = (EntityConnection)context.Connection;

        command = entityConnection.StoreConnection.CreateCommand();
        // The command must join the context's open store transaction; without it, a command on the
        // same connection can be rejected or run outside the transaction. Null is set when no
        // transaction is active.
        command.Transaction = entityConnection.GetStoreTransaction();

        // CommandTimeout is nullable; when it is null the provider's default timeout on the new
        // command is kept.
        commandTimeout = context.CommandTimeout;
        if (commandTimeout.HasValue)
        {
            commandTimeout = context.CommandTimeout;
            command.CommandTimeout = commandTimeout.Value;
        }

        return command;
    }

    /// <summary>
    /// Copies the settings and value of a parameter into the current parameter.
    /// </summary>
    /// <param name="this">The parameter that receives the copy</param>
    /// <param name="dbParameter">The parameter to copy</param>
    public static void CopyParameter(this DbParameter @this, DbParameter dbParameter)
    {
        @this.CopyParameterAs(dbParameter, dbParameter.ParameterName);
    }

    /// <summary>
    /// Copies the settings and value of a parameter into the current parameter under a new name.
    /// </summary>
    /// <param name="this">The parameter that receives the copy</param>
    /// <param name="dbParameter">The parameter to copy</param>
    /// <param name="parameterName">The name given to the current parameter</param>
    public static void CopyParameterAs(this DbParameter @this, DbParameter dbParameter, string parameterName)
    {
        // The receiving parameter's type name picks the provider branch below, so a type whose
        // name contains "Oracle" or "Npgsql" gets the provider-specific copy.
        var currentDatabase = @this.GetType().FullName;

        // Settings are copied before Value so that the type set here is already in place when the
        // value is assigned.
        @this.DbType = dbParameter.DbType;
        @this.Direction = dbParameter.Direction;
        @this.IsNullable = dbParameter.IsNullable;
        @this.ParameterName = parameterName;
        @this.Size = dbParameter.Size;

        // SqlDbType and UdtTypeName are copied for SqlClient parameters; UdtTypeName matters for
        // user-defined types such as geography, where DbType alone cannot describe the column. The
        // cast of the receiver assumes it is also a SqlParameter.
        if (dbParameter is SqlParameter)
        {
            SqlParameter param = (SqlParameter)dbParameter;
            var cParam = (SqlParameter)@this;
            cParam.SqlDbType = param.SqlDbType;
            cParam.UdtTypeName = param.UdtTypeName;
        }

        // OracleDbType and OracleDbTypeEx are copied by reflection so that no reference to the
        // Oracle client assembly is needed; each property is set only when the source type exposes
        // it.
        if (currentDatabase.Contains("Oracle") && dbParameter.GetType().GetProperty("OracleDbType") != null)
        {
            var oracleDbType = dbParameter.GetType().GetProperty("OracleDbType");
            if (oracleDbType != null)
            {
                oracleDbType.SetValue(@this, oracleDbType.GetValue(dbParameter, null), new object[0]);
            }

            var oracleDbTypeEx = dbParameter.GetType().GetProperty("OracleDbTypeEx");
            if (oracleDbTypeEx != null)
            {
                oracleDbTypeEx.SetValue(@this, oracleDbTypeEx.GetValue(dbParameter, null), new object[0]);
            }
        }
        else if (currentDatabase.Contains("Npgsql"))
        {
            // NpgsqlDbType is copied by reflection for the same reason, and only when the source
            // exposes it.
            if (dbParameter.GetType().GetProperty("NpgsqlDbType") != null)
            {
                var npgsqlDbType = dbParameter.GetType().GetProperty("NpgsqlDbType");
                npgsqlDbType.SetValue(@this, npgsqlDbType.GetValue(dbParameter, null), new object[0]);
            }
        }

        // A null source value becomes DBNull.Value, because providers treat a null Value as no
        // value supplied rather than as SQL NULL.
        @this.Value = dbParameter.Value ?? (object)DBNull.Value;
    }

    /// <summary>
    /// Gets the SQL text and the parameters of the store command prepared for an ObjectQuery.
    /// </summary>
    /// <param name="objectQuery">The current ObjectQuery</param>
    /// <param name="forExecution">Indicated if the prepared command is for execution or inspection</param>
    /// <returns>The SQL text and collection of parameters.</returns>
    public static Tuple<string, DbParameterCollection> GetCommandTextAndParameters(this ObjectQuery objectQuery, bool forExecution = false)
    {
        // Get the state of the current object query
        var stateField = TypeExtensions.GetField(objectQuery.GetType().BaseType, "_state", BindingFlags.Instance | BindingFlags.NonPublic, true);
        // The query state lives in a private field declared on the base type, which is why
        // BaseType is searched rather than the concrete generic type.
        var state = stateField.GetValue(objectQuery);

        // Prepare the query for execution
        var planGetter = state.GetType().GetMethod("GetExecutionPlan", BindingFlags.NonPublic | BindingFlags.Instance);
        // A null argument is passed as the single parameter to GetExecutionPlan.
        var plan = planGetter.Invoke(state, new object[1] { null });

        // Create the entity command
        var entityCommandCreator = plan.GetType().GetMethod("PrepareEntityCommand", BindingFlags.NonPublic | BindingFlags.Instance);
        // The entity command is built from the plan with the query's own context and parameters,
        // so parameter values bound to the ObjectQuery carry into the store command.
        using (var entityCommand = (EntityCommand)entityCommandCreator.Invoke(plan, new object[] { objectQuery.Context, objectQuery.Parameters }))
        {
            // Retrieve the command definition
            var commandDefinition = entityCommand.GetType().GetMethod("GetCommandDefinition", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(entityCommand, new object[0]);

            // Prepare the command for execution
            DbCommand storeCommand;
            var prepareCommandForExecution = commandDefinition.GetType().GetMethod("PrepareEntityCommandBeforeExecution", BindingFlags.NonPublic | BindingFlags.Instance);
            // The store command comes back already holding the provider SQL and its parameters.
            storeCommand = (DbCommand)prepareCommandForExecution.Invoke(commandDefinition, new object[] { entityCommand });

            // Keep the interception context given to each interceptor
            var commandInterceptionContexts = new Dictionary<IDbCommandInterceptor, DbCommandInterceptionContext<DbDataReader>>();

            // Interceptors are read from private fields of the dispatcher, so this depends on the
            // framework's internal layout; a renamed field makes GetField return null and the
            // chain throws.
            var internalDispatcher = DbInterception.Dispatch.Command.GetType().GetField("_internalDispatcher", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(DbInterception.Dispatch.Command);
            var interceptors = (List<IDbCommandInterceptor>)internalDispatcher.GetType().GetField("_interceptors", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(internalDispatcher);
            // When only inspecting, each registered interceptor gets a ReaderExecuting call before
            // the text is read, so any change an interceptor makes to the command text or
            // parameters shows up in the result. When forExecution is true, no interceptor runs
            // here.
            if (!forExecution)
                interceptors.ForEach(i =>
                {
                    var interceptionContext = new DbCommandInterceptionContext<DbDataReader>(objectQuery.Context.GetInterceptionContext());
                    // One interception context is stored per interceptor so that ReaderExecuted
                    // receives the same instance that ReaderExecuting was given.
                    commandInterceptionContexts[i] = interceptionContext;
                    i.ReaderExecuting(storeCommand, interceptionContext);
                });
            // The result is captured between the two interceptor passes, so it holds the text as
            // the Executing handlers left it.
            var result = new Tuple<string, DbParameterCollection>(storeCommand.CommandText, storeCommand.Parameters);
            // ReaderExecuted runs once for every interceptor that received ReaderExecuting, in the
            // same list order.
            if (!forExecution)
                interceptors.ForEach(i =>
                {
                    var interceptionContext = commandInterceptionContexts[i];
                    i.ReaderExecuted(storeCommand, interceptionContext);
                });
            // The returned collection is the store command's own Parameters, and the store command
            // was prepared from the entity command that the using block disposes on return.
            return result;
        }
    }

    /// <summary>
    /// Get the current entity transaction of the entity connection.
    /// </summary>
    /// <param name="context">The current connection to be extended</param>
    /// <returns>An EntityTransaction object</returns>
    public static EntityTransaction GetCurrentTransaction(this EntityConnection context)
    {
        // Get the entity transaction from the current connection
        var field = context.GetType().GetField("_currentTransaction", BindingFlags.Instance | BindingFlags.NonPublic);
        // Read from a private field; null means no entity transaction is active on the connection.
        return (EntityTransaction)field.GetValue(context);
    }

    /// <summary>
    /// Get the object context interception context.
    /// </summary>
    /// <param name="context">The current context to be extended</param>
    /// <returns>An DbInterceptionContext object</returns>
    public static DbInterceptionContext GetInterceptionContext(this ObjectContext context)
    {
        // InterceptionContext is not public on ObjectContext, so it is reached by reflection.
        var property = context.GetType().GetProperty("InterceptionContext", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        return (DbInterceptionContext)property.GetValue(context, null);
    }

    /// <summary>
    /// Get the storage transaction (StoreTransaction) from the entity/context transaction.
    /// </summary>
    /// <param name="context">The current connection to be extended</param>
    /// <returns>A DbTransaction object, or null when no transaction is active</returns>
    public static DbTransaction GetStoreTransaction(this EntityConnection context)
    {
        // Get the entity transaction from the current connection
        var contextTransaction = GetCurrentTransaction(context);
        // With no entity transaction there is no store transaction, so null is returned and
        // commands run without one.
        if (contextTransaction == null) return null;

        var property = contextTransaction.GetType().GetProperty("StoreTransaction", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

        return (DbTransaction)property.GetValue(contextTransaction, null);
    }

    /// <summary>
    /// Get the object query from the linq query
    /// </summary>
    /// <param name="query">The linq query</param>
    /// <returns>An ObjectQuery object</returns>
    internal static ObjectQuery UnwrapObjectQuery(this IQueryable query)
    {
        object innerQuery;
        // Unwrapping goes from most direct to most indirect: an ObjectQuery as is, then DbQuery,
        // DbQuery<T> and DbSet<T>, which all hold an internal query exposing ObjectQuery, then
        // wrapper types with an "inner" field or "InnerQuery" property.
        var dbQuery = query as ObjectQuery;

        if (dbQuery != null)
            return dbQuery;

        var nonGenericDbQuery = query as DbQuery;

        if (nonGenericDbQuery != null)
        {
            innerQuery = nonGenericDbQuery.GetType().GetProperty("InternalQuery", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(nonGenericDbQuery, null);
            return innerQuery.GetType().GetProperty("ObjectQuery", BindingFlags.Public | BindingFlags.Instance).GetValue(innerQuery, null) as ObjectQuery;
        }

        if (query.GetType().IsGenericType && query.GetType().GetGenericTypeDefinition() == typeof(DbQuery<>))
        {
            innerQuery = typeof(DbQuery<>).MakeGenericType(query.ElementType).GetProperty("InternalQuery", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(query, null);
            dbQuery = innerQuery.GetType().GetProperty("ObjectQuery", BindingFlags.Public | BindingFlags.Instance).GetValue(innerQuery, null) as ObjectQuery;
            return dbQuery;
        }

        if (query.GetType().IsGenericType && query.GetType().GetGenericTypeDefinition() == typeof(DbSet<>))
        {
            innerQuery = typeof(DbSet<>).MakeGenericType(query.ElementType).GetProperty("InternalQuery", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(query, null);
            dbQuery = innerQuery.GetType().GetProperty("ObjectQuery", BindingFlags.Public | BindingFlags.Instance).GetValue(innerQuery, null) as ObjectQuery;
            return dbQuery;
        }

        // Wrappers from other libraries are followed through a member named "inner" (any case);
        // the recursion stops at the first recognised query.
        var innerQueryField = query.GetType().GetField("inner", BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);

        if (innerQueryField != null)
        {
            var queryValue = innerQueryField.GetValue(query) as IQueryable;

            // A wrapper that points to itself is skipped so the recursion cannot loop forever.
            if (queryValue != null && query != queryValue)
            {
                return UnwrapObjectQuery(queryValue);
            }
        }

        var innerQueryProperty = query.GetType().GetProperty("InnerQuery", BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);

        if (innerQueryProperty != null)
        {
            var queryValue = innerQueryProperty.GetValue(query, null) as IQueryable;

            if (queryValue != null && query != queryValue)
            {
                return UnwrapObjectQuery(queryValue);
            }
        }

        // Reached when no known shape matches; the query cannot be turned into SQL.
        throw new Exception(ExceptionMessage.GeneralException);
    }

    /// <summary>
    /// Select a subset of properties or columns of an IQueryable.
    /// </summary>
    /// <param name="queryable">The queryable to extend</param>
    /// <param name="propertyNames">The list of properties or columns to select.</param>
    /// <returns>An IQueryable with the subset of properties or columns choosen</returns>
    internal static IQueryable SelectProperties<T>(this IQueryable<T> queryable, List<string> propertyNames)
    {
        var type = typeof(T);

        var param = Expression.Parameter(typeof(IQueryable<T>));

        MemberExpression arg;

        // A single name yields a sequence of that property's type instead of a generated type with
        // one member. An empty list goes to the multi-property path.
        if (propertyNames.Count == 1)
        {
            var p = Expression.Parameter(type);
            arg = Expression.Property(p, type.GetProperty(propertyNames[0]));
            var expr = Expression.Lambda(arg, p);
            // Picks the Queryable.Select overload whose selector is Func<T, TResult>, which has
            // two generic arguments, not the indexed Func<T, int, TResult> overload that has
            // three.
            var method = typeof(Queryable).GetMethods().First(i => i.Name == "Select" && i.GetParameters().Length == 2 && i.GetParameters()[1].ParameterType.GetGenericArguments()[0].GetGenericArguments().Length == 2).MakeGenericMethod(new Type[] { type, arg.Type });
            var body = Expression.Call(method, param, expr);
            return Expression.Lambda<Func<IQueryable<T>, object>>(body, param).Compile()(queryable) as IQueryable;
        }

        // Create parameter
        var p1 = Expression.Parameter(type);
        var p1Ordering = p1;
        // Non-public instance properties are accepted here, unlike the single-property path, which
        // finds only public ones. A name with no matching property makes GetProperty return null
        // and Expression.Property throw.
        var args = DynamicTypeFactory.BuildMemberInit(propertyNames.Select(i => Tuple.Create(i, (Expression)Expression.Property(p1, type.GetProperty(i, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)))).ToList());
        var ex = Expression.Lambda(args, p1Ordering);
        var selectMethod = typeof(Queryable).GetMethods().First(i => i.Name == "Select" && i.GetParameters().Length == 2 && i.GetParameters()[1].ParameterType.GetGenericArguments()[0].GetGenericArguments().Length == 2);
        var param2 = Expression.Parameter(typeof(IQueryable<T>));
        var expr2 = Expression.Lambda<Func<IQueryable<T>, object>>(System.Linq.Expressions.Expression.Call(selectMethod.MakeGenericMethod(new Type[] { type, args.Type }), new Expression[] { param2, ex }), new ParameterExpression[] { param2 });
        return (IQueryable)expr2.Compile().Invoke(queryable);
    }

    /// <summary>
    /// Select a subset of properties or columns of an IQueryable.
    /// </summary>
    /// <param name="queryable">The queryable to extend</param>
    /// <param name="type">The type of the queryable</param>
    /// <param name="propertyNames">The list of properties or columns to select.</param>
    /// <returns>An IQueryable with the subset of properties or columns choosen</returns>
    internal static IQueryable SelectPropertiesUntyped(this IQueryable queryable, Type type, List<string> propertyNames)
    {
        var param = Expression.Parameter(typeof(IQueryable));
        // The untyped queryable is cast to IQueryable<type> inside the expression so that the
        // generic Select can be called when the element type is known only at run time.
        var query = Expression.Convert(param, typeof(IQueryable<>).MakeGenericType(type));

        MemberExpression arg;

        if (propertyNames.Count == 1)
        {
            var p = Expression.Parameter(type);
            arg = Expression.Property(p, type.GetProperty(propertyNames[0]));
            var expr = Expression.Lambda(arg, p);

            var method = typeof(Queryable).GetMethods().First(i => i.Name == "Select" && i.GetParameters().Length == 2 && i.GetParameters()[1].ParameterType.GetGenericArguments()[0].GetGenericArguments().Length == 2).MakeGenericMethod(new Type[] { type, arg.Type });
            var body = Expression.Call(method, query, expr);
            return Expression.Lambda<Func<IQueryable, object>>(body, param).Compile()(queryable) as IQueryable;
        }

        // Create parameter
        var p1 = Expression.Parameter(type);
        var p1Ordering = p1;
        // Each selected property becomes a member of a type built at run time, so the projection
        // keeps the same names as the source properties.
        var args = DynamicTypeFactory.BuildMemberInit(propertyNames.Select(i => Tuple.Create(i, (Expression)Expression.Property(p1, type.GetProperty(i, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)))).ToList());
        var ex = Expression.Lambda(args, p1Ordering);

        var method1 = typeof(Queryable).GetMethods().First(i => i.Name == "Select" && i.GetParameters().Length == 2 && i.GetParameters()[1].ParameterType.GetGenericArguments()[0].GetGenericArguments().Length == 2);
        var param2 = Expression.Parameter(typeof(IQueryable));
        var query2 = Expression.Convert(param2, typeof(IQueryable<>).MakeGenericType(type));
        return (IQueryable)Expression.Lambda<Func<IQueryable, object>>(Expression.Call(method1.MakeGenericMethod(new Type[] { type, args.Type }), new Expression[] { query2, ex }), new ParameterExpression[] { param2 }).Compile()(queryable);
    }

    /// <summary>
    /// Gets the Entity Framework DbContext of the query.
    /// </summary>
    /// <param name="query">The current extended query</param>
    /// <returns>An Entity Framework DbContext.</returns>
    internal static DbContext GetDbContext<T>(this IQueryable<T> query)
    {
        return DataExportExtensions.GetDbContextFromObjectContext(query.GetObjectQuery().Context);
    }

    /// <summary>
    /// Gets the Entity Framework ObjectQuery, will try to get it from Entity Framework Code First if it's a DbQuery.
    /// </summary>
    /// <param name="query">The IQueryable to transform into ObjectQuery</param>
    /// <returns>An Entity Framework ObjectQuery.</returns>
    internal static ObjectQuery<T> GetObjectQuery<T>(this IQueryable<T> query)
    {
        object innerQuery;
        var dbQuery = query as ObjectQuery<T>;

        if (dbQuery != null)
            return dbQuery;

        var dbQuery2 = query as DbQuery<T>;

        if (dbQuery2 != null)
        {
            innerQuery = dbQuery2.GetType().GetProperty("InternalQuery", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dbQuery2, null);
            // Code First queries wrap an ObjectQuery inside InternalQuery; its ObjectQuery
            // property gives the query that can produce SQL.
            return innerQuery.GetType().GetProperty("ObjectQuery", BindingFlags.Public | BindingFlags.Instance).GetValue(innerQuery, null) as ObjectQuery<T>;
        }

        // Any other type with a non-public InternalQuery property, such as a DbSet<T>, is read the
        // same way.
        var innerQueryProperty = query.GetType().GetProperty("InternalQuery", BindingFlags.NonPublic | BindingFlags.Instance);

        if (innerQueryProperty != null)
        {
            var queryValue = innerQueryProperty.GetValue(query, null);
            return queryValue.GetType().GetProperty("ObjectQuery", BindingFlags.Public | BindingFlags.Instance).GetValue(queryValue, null) as ObjectQuery<T>;
        }

        var innerQueryField = query.GetType().GetField("inner", BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);

        if (innerQueryField != null)
        {
            var queryValue = innerQueryField.GetValue(query) as IQueryable<T>;

            // Self-references are skipped so the recursion cannot loop forever.
            if (queryValue != null && query != queryValue)
            {
                return queryValue.GetObjectQuery();
            }
        }

        var innerQueryProperty2 = query.GetType().GetProperty("InnerQuery", BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic);

        if (innerQueryProperty2 != null)
        {
            var queryValue = innerQueryProperty2.GetValue(query, null) as IQueryable<T>;

            if (queryValue != null && query != queryValue)
            {
                return queryValue.GetObjectQuery();
            }
        }

        throw new Exception(ExceptionMessage.GeneralException);
    }

    /// <summary>
    /// Determines whether the specified Entity Framework context is Effort.
    /// </summary>
    /// <param name="this">The current Entity Framework ObjectContext.</param>
    /// <returns>Determine if the current connection is from Effort.</returns>
    public static bool IsEffortContext(this ObjectContext @this)
    {
        return IsEffortConnection(DataExportExtensions.GetDbContextFromObjectContext(@this));
    }

    /// <summary>
    /// Determines whether the specified Entity Framework context is Effort.
    /// </summary>
    /// <param name="this">The current Entity Framework DbContext.</param>
    /// <returns>Determine if the current connection is from Effort.</returns>
    public static bool IsEffortConnection(this DbContext @this)
    {
        // The connection is compared by full type name, so the test provider's assembly does not
        // need to be referenced.
        return (@this.Database.Connection.GetType().FullName == "Effort.Provider.EffortConnection");
    }
}
