/*
 * Builds provider-specific DbDataAdapter instances, and profiling wrappers around them, without
 * compile-time references to the provider libraries. On its first call, each public method loads
 * the provider assembly through ProviderAssemblies and finds the adapter type by its full name. It
 * then builds an expression tree that calls that type's constructor, compiles it, and stores the
 * delegate in a static field. Later calls only invoke the cached delegate, so the reflection and
 * compilation cost is paid once per field for the life of the process. The wrapper methods take an
 * adapter the caller already has and return a new adapter built around it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq.Expressions;
using Z.BulkOperations;

// ReSharper disable once CheckNamespace
internal class AdapterFactory
{
    /// <summary>
    /// Each field holds one compiled constructor delegate and stays null until its matching method
    /// first runs. Once set it is never reset, so the type resolved on that first call is used for
    /// every later call. Fields that take a DbCommand build an adapter around that command; the
    /// parameterless ones build an empty adapter.
    /// </summary>
    private static Func<DbCommand, DbDataAdapter> _microsoftSqlCommandAdapter;
    private static Func<DbDataAdapter> _microsoftSqlAdapter;
    private static Func<DbCommand, DbDataAdapter> _systemSqlCommandAdapter;
    private static Func<DbDataAdapter> _systemSqlAdapter;
    private static Func<DbCommand, DbDataAdapter> _sqliteCommandAdapter;
    private static Func<DbDataAdapter> _mySqlAdapter;
    private static Func<DbDataAdapter> _devartMySqlAdapter;
    private static Func<DbDataAdapter> _mySqlConnectorAdapter;
    private static Func<DbDataAdapter> _sqlCeAdapter;
    private static Func<DbDataAdapter, DbDataAdapter> _glimpseAdapter;
    private static Func<DbDataAdapter, object, DbDataAdapter> _miniProfilerAdapter;
    private static Func<DbDataAdapter, DbDataAdapter> _hibernatingProfilerAdapter;
    private static Func<DbDataAdapter> _npgsqlAdapter;
    private static Func<DbDataAdapter> _devartPgSqlAdapter;
    private static Func<DbDataAdapter> _oracleAdapter;
    private static Func<DbDataAdapter> _devartOracleAdapter;
    private static Func<DbDataAdapter> _firebirdAdapter;

    /// <summary>
    /// Returns a SQL Server adapter bound to dbCommand. The client family is tested on every call,
    /// and each family has its own cached delegate. A process that uses both clients therefore
    /// builds two delegates and never calls one family's constructor with the other's command.
    /// </summary>
    public static DbDataAdapter CreateSqlAdapterForCommand(BulkOperation bulkOperation, DbCommand dbCommand)
    {
        if (bulkOperation.Context.IsMicrosoftSqlClient(bulkOperation))
        {
            if (_microsoftSqlCommandAdapter == null)
            {
                var sqlClientAssembly = ProviderAssemblies.GetSqlAssembly(bulkOperation);
                var sqlDataAdapterType = sqlClientAssembly.GetType("Microsoft.Data.SqlClient.SqlDataAdapter");
                var sqlComandType = sqlClientAssembly.GetType("Microsoft.Data.SqlClient.SqlCommand");
                // The lambda accepts the base DbCommand and converts it to the provider's command
                // type inside the compiled code, so the public signature needs no provider type. A
                // command from another provider fails with an invalid cast when the delegate runs,
                // not when it is built.
                var command = Expression.Parameter(typeof(DbCommand));
                var commandCasted = Expression.Convert(command, sqlComandType);
                // Binds the constructor that takes exactly the provider's command type, so the
                // compiled delegate behaves like new SqlDataAdapter((SqlCommand)command).
                _microsoftSqlCommandAdapter = Expression.Lambda<Func<DbCommand, DbDataAdapter>>(Expression.New(sqlDataAdapterType.GetConstructor(new[]
                {
                    sqlComandType
                }), commandCasted), command)
                    .Compile();
            }
            return _microsoftSqlCommandAdapter(dbCommand);
        }

        // Same construction as above for the System.Data.SqlClient type names; reached whenever
        // the Microsoft client check is false.
        if (_systemSqlCommandAdapter == null)
        {
            var sqlClientAssembly = ProviderAssemblies.GetSqlAssembly(bulkOperation);
            var sqlDataAdapterType = sqlClientAssembly.GetType("System.Data.SqlClient.SqlDataAdapter");
            var sqlComandType = sqlClientAssembly.GetType("System.Data.SqlClient.SqlCommand");
            var command = Expression.Parameter(typeof(DbCommand));
            var commandCasted = Expression.Convert(command, sqlComandType);
            _systemSqlCommandAdapter = Expression.Lambda<Func<DbCommand, DbDataAdapter>>(Expression.New(sqlDataAdapterType.GetConstructor(new[]
            {
                sqlComandType
            }), commandCasted), command)
                .Compile();
        }
        return _systemSqlCommandAdapter(dbCommand);
    }

    /// <summary>
    /// Uses the same client choice as CreateSqlAdapterForCommand but builds an adapter with no
    /// command. The empty Type array selects the parameterless constructor.
    /// </summary>
    public static DbDataAdapter CreateSqlAdapter(BulkOperation bulkOperation)
    {
        if (bulkOperation.Context.IsMicrosoftSqlClient(bulkOperation))
        {
            if (_microsoftSqlAdapter == null)
            {
                _microsoftSqlAdapter = Expression.Lambda<Func<DbDataAdapter>>(Expression.New(ProviderAssemblies.GetSqlAssembly(bulkOperation).GetType("Microsoft.Data.SqlClient.SqlDataAdapter").GetConstructor(new Type[]
                {})))
                    .Compile();
            }
            return _microsoftSqlAdapter();
        }

        if (_systemSqlAdapter == null)
        {
            _systemSqlAdapter = Expression.Lambda<Func<DbDataAdapter>>(Expression.New(ProviderAssemblies.GetSqlAssembly(bulkOperation).GetType("System.Data.SqlClient.SqlDataAdapter").GetConstructor(new Type[]
            {})))
                .Compile();
        }
        return _systemSqlAdapter();
    }

    public static DbDataAdapter CreateFirebirdAdapter()
    {
        if (_firebirdAdapter == null)
        {
            // Given a Type rather than a constructor, Expression.New calls the parameterless
            // constructor, and it throws while the tree is being built if none exists. The other
            // parameterless factories below use the same form.
            _firebirdAdapter = Expression.Lambda<Func<DbDataAdapter>>(Expression.New(ProviderAssemblies.GetFirebirdAssembly().GetType("FirebirdSql.Data.FirebirdClient.FbDataAdapter")))
                .Compile();
        }
        return _firebirdAdapter();
    }

    /// <summary>
    /// SQLite has only the command-bound path. The caller's DbCommand is cast to the SQLite command
    /// type and passed to the adapter constructor, as in the SQL Server case.
    /// </summary>
    public static DbDataAdapter CreateSQLiteAdapter(DbCommand dbCommand)
    {
        if (_sqliteCommandAdapter == null)
        {
            var sqliteAssembly = ProviderAssemblies.GetSQLiteAssembly();
            var sqliteDataAdapterType = sqliteAssembly.GetType("System.Data.SQLite.SQLiteDataAdapter");
            var sqliteComandType = sqliteAssembly.GetType("System.Data.SQLite.SQLiteCommand");
            var command = Expression.Parameter(typeof(DbCommand));
            var commandCasted = Expression.Convert(command, sqliteComandType);
            _sqliteCommandAdapter = Expression.Lambda<Func<DbCommand, DbDataAdapter>>(Expression.New(sqliteDataAdapterType.GetConstructor(new[]
            {
                sqliteComandType
            }), commandCasted), command)
                .Compile();
        }
        return _sqliteCommandAdapter(dbCommand);
    }

    /// <summary>
    /// Unlike the SQL Server methods, this and the following factories take no bulk operation, so
    /// the assembly is requested without one.
    /// </summary>
    public static DbDataAdapter CreateMySqlAdapter()
    {
        if (_mySqlAdapter == null)
        {
            _mySqlAdapter = Expression.Lambda<Func<DbDataAdapter>>(Expression.New(ProviderAssemblies.GetMySqlDataAssembly().GetType("MySql.Data.MySqlClient.MySqlDataAdapter")))
                .Compile();
        }
        return _mySqlAdapter();
    }

    public static DbDataAdapter CreateDevartMySqlAdapter()
    {
        if (_devartMySqlAdapter == null)
        {
            _devartMySqlAdapter = Expression.Lambda<Func<DbDataAdapter>>(Expression.New(ProviderAssemblies.GetDevartMySqlAssembly().GetType("Devart.Data.MySql.MySqlDataAdapter")))
                .Compile();
        }
        return _devartMySqlAdapter();
    }

    /// <summary>
    /// Three separate fields serve three different MySQL client libraries, so each is compiled on
    /// its own and one process may use more than one.
    /// </summary>
    public static DbDataAdapter CreateMySqlConnectorAdapter()
    {
        if (_mySqlConnectorAdapter == null)
        {
            _mySqlConnectorAdapter = Expression.Lambda<Func<DbDataAdapter>>(Expression.New(ProviderAssemblies.GetMySqlConnectorAssembly().GetType("MySqlConnector.MySqlDataAdapter")))
                .Compile();
        }
        return _mySqlConnectorAdapter();
    }

    public static DbDataAdapter CreateSqlCeAdapter()
    {
        if (_sqlCeAdapter == null)
        {
            _sqlCeAdapter = Expression.Lambda<Func<DbDataAdapter>>(Expression.New(ProviderAssemblies.GetSqlServerCeAssembly().GetType("System.Data.SqlServerCe.SqlCeDataAdapter")))
                .Compile();
        }
        return _sqlCeAdapter();
    }

    /// <summary>
    /// Wraps an adapter in a profiling adapter. The profiler is typed as object so callers need no
    /// reference to the profiler library; the compiled code casts it to the profiler type. A value
    /// of any other type fails with an invalid cast at call time.
    /// </summary>
    public static DbDataAdapter WrapWithProfiler(DbDataAdapter adapter, object profiler)
    {
        if (_miniProfilerAdapter == null)
        {
            var assemblyLoaded = ProviderAssemblies.GetMiniProfilerAssembly();

            var dbDataAdapterProfilerType = assemblyLoaded.GetType("StackExchange.Profiling.Data.ProfiledDbDataAdapter");
            var miniProfilerType = assemblyLoaded.GetType("StackExchange.Profiling.MiniProfiler");

            // The constructor is matched by the exact parameter pair (DbDataAdapter, profiler
            // type), in that order.
            var function = dbDataAdapterProfilerType.GetConstructor(new[]
            {
                typeof(DbDataAdapter),
                miniProfilerType
            });

            var param1 = Expression.Parameter(typeof(DbDataAdapter));
            var param2 = Expression.Parameter(typeof(object));
            var param2Convert = Expression.Convert(param2, miniProfilerType);

            // The argument list must follow the constructor's parameter order: the adapter first,
            // then the converted profiler.
            _miniProfilerAdapter = Expression.Lambda<Func<DbDataAdapter, object, DbDataAdapter>>(Expression.New(function, new List<Expression>
            {
                param1,
                param2Convert
            }), param1, param2).Compile();
        }
        return _miniProfilerAdapter(adapter, profiler);
    }

    /// <summary>
    /// Wraps the adapter through a one-argument constructor taking DbDataAdapter. The result is a
    /// new adapter around the one passed in, and the caller uses it in place of the original.
    /// </summary>
    public static DbDataAdapter WrapWithGlimpse(DbDataAdapter adapter)
    {
        if (_glimpseAdapter == null)
        {
            var type = ProviderAssemblies.GetGlimpseAdoAssembly().GetType("Glimpse.Ado.AlternateType.GlimpseDbDataAdapter");

            var param1 = Expression.Parameter(typeof(DbDataAdapter));
            _glimpseAdapter = Expression.Lambda<Func<DbDataAdapter, DbDataAdapter>>(Expression.New(type.GetConstructor(new[]
            {
                typeof(DbDataAdapter)
            }), param1), param1).Compile();
        }

        return _glimpseAdapter(adapter);
    }

    /// <summary>
    /// Same pattern as WrapWithGlimpse but for a different profiler assembly; each wrapper caches
    /// its own delegate.
    /// </summary>
    public static DbDataAdapter WrapWithHibernatingProfiler(DbDataAdapter adapter)
    {
        if (_hibernatingProfilerAdapter == null)
        {
            var type = ProviderAssemblies.GetHibernatingRhinosAssembly().GetType("HibernatingRhinos.Profiler.Appender.ProfiledDataAccess.ProfiledDbDataAdapter");

            var param1 = Expression.Parameter(typeof(DbDataAdapter));
            _hibernatingProfilerAdapter = Expression.Lambda<Func<DbDataAdapter, DbDataAdapter>>(Expression.New(type.GetConstructor(new[]
            {
                typeof(DbDataAdapter)
            }), param1), param1).Compile();
        }

        return _hibernatingProfilerAdapter(adapter);
    }

    /// <summary>
    /// PostgreSQL and Oracle each have two factories, one per supported client library, each with
    /// its own cache field; the caller picks which one to call.
    /// </summary>
    public static DbDataAdapter CreateNpgsqlAdapter()
    {
        if (_npgsqlAdapter == null)
        {
            _npgsqlAdapter = Expression.Lambda<Func<DbDataAdapter>>(Expression.New(ProviderAssemblies.GetNpgsqlAssembly().GetType("Npgsql.NpgsqlDataAdapter")))
                .Compile();
        }
        return _npgsqlAdapter();
    }

    public static DbDataAdapter CreateDevartPgSqlAdapter()
    {
        if (_devartPgSqlAdapter == null)
        {
            _devartPgSqlAdapter = Expression.Lambda<Func<DbDataAdapter>>(Expression.New(ProviderAssemblies.GetDevartPostgreSqlAssembly().GetType("Devart.Data.PostgreSql.PgSqlDataAdapter")))
                .Compile();
        }
        return _devartPgSqlAdapter();
    }

    public static DbDataAdapter CreateOracleAdapter()
    {
        if (_oracleAdapter == null)
        {
            _oracleAdapter = Expression.Lambda<Func<DbDataAdapter>>(Expression.New(ProviderAssemblies.GetOracleDataAccessAssembly().GetType("Oracle.DataAccess.Client.OracleDataAdapter")))
                .Compile();
        }
        return _oracleAdapter();
    }

    public static DbDataAdapter CreateDevartOracleAdapter()
    {
        if (_devartOracleAdapter == null)
        {
            _devartOracleAdapter = Expression.Lambda<Func<DbDataAdapter>>(Expression.New(ProviderAssemblies.GetDevartOracleAssembly().GetType("Devart.Data.Oracle.OracleDataAdapter")))
                .Compile();
        }
        return _devartOracleAdapter();
    }
}
