/*
 * Creates provider connections and reaches into provider command objects without compile-time
 * references to the provider assemblies. Each entry point resolves a provider type by name from an
 * assembly supplied by ProviderAssemblies and builds an expression-tree delegate for it. The
 * delegate is compiled on the first call, stored in a static field, and reused by every later
 * call. The unwrap helpers follow wrapper chains through reflected properties, so a bulk operation
 * can reach the provider's own connection or command behind profiling or proxy wrappers.
 */
using System;
using System.Data.Common;
using System.Reflection;


using System.Data;
using System.Text;

using Z.BulkOperations;
using Z.BulkOperations.Internal;



    #region Z.BulkOperations.Internal

    internal static class ConnectionFactory
    {
        /// <summary>
        /// Each field caches a compiled parameterless-constructor delegate for one provider's
        /// connection type; null means not yet built, and the matching Create method fills it on
        /// its first call.
        /// </summary>
        private static System.Func<DbConnection> _SqlServer_Microsoft_Action = null;
        private static System.Func<DbConnection> _SqlServer_Action = null;
        private static System.Func<DbConnection> _Firebird_Action = null;
        private static System.Func<DbConnection> _Sqlite_Action = null;
        private static System.Func<DbConnection> _Sqlite_Devart_Action = null;
        private static System.Func<DbConnection> _Sqlite_Microsoft_Action = null;
        private static System.Func<DbConnection> _PostgreSql_Action = null;
        private static System.Func<DbConnection> _PostgreSql_Devart_Action = null;
        private static System.Func<DbConnection> _Oracle_Action = null;
        private static System.Func<DbConnection> _Oracle_ManagedDataAccess_Action = null;
        private static System.Func<DbConnection> _Oracle_Devart_Action = null;
        private static System.Func<DbConnection> _MySql_Action = null;
        private static System.Func<DbConnection> _MySql_Devart_Action = null;
        private static System.Func<DbConnection> _MySql_MySqlConnector_Action = null;

        /// <summary>
        /// Unlike the other caches, this delegate takes the connection to wrap and passes it to the
        /// wrapper's constructor.
        /// </summary>
        private static System.Func<DbConnection, DbConnection> _Glimpse_Action = null;
        
        private static System.Func<DbConnection> _SqlCe_Action = null;
        
        /// <summary>
        /// The SQL Server client is chosen on every call, but each client has its own cache, so a
        /// process can create connections from both clients.
        /// </summary>
        public static System.Data.Common.DbConnection CreateSqlServerConnection(BulkOperation bulkOperation)
        {
            // Depending on the result of IsMicrosoftDataSqlClient, the method builds either a
            // Microsoft.Data.SqlClient or a System.Data.SqlClient connection, each from its own
            // delegate.
            if (bulkOperation.Context.IsMicrosoftDataSqlClient(bulkOperation))
            {
                if (_SqlServer_Microsoft_Action == null)
                {
                    // The assembly returned for this first bulkOperation is fixed into the
                    // delegate; later calls reuse it and do not look the assembly up again. If
                    // GetType returns null, Expression.New throws ArgumentNullException and the
                    // field stays null, so the next call tries again.
                    _SqlServer_Microsoft_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection>>(System.Linq.Expressions.Expression.New(ProviderAssemblies.GetSqlAssembly(bulkOperation).GetType("Microsoft.Data.SqlClient.SqlConnection"))).Compile();
                }
                return _SqlServer_Microsoft_Action();
            }

            // This fallback path applies when the Microsoft client is not selected, and it
            // resolves the System.Data.SqlClient type name from the same assembly lookup.
            if (_SqlServer_Action == null)
            {
                _SqlServer_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection>>(System.Linq.Expressions.Expression.New(ProviderAssemblies.GetSqlAssembly(bulkOperation).GetType("System.Data.SqlClient.SqlConnection"))).Compile();
            }
            return _SqlServer_Action();
        }
        /// <summary>
        /// The remaining Create methods follow one pattern: on first use they compile a delegate
        /// that calls the provider type's parameterless constructor, then they invoke the cached
        /// delegate to return a new, unopened connection.
        /// </summary>
        public static System.Data.Common.DbConnection CreateFirebirdConnection()
        {
            if (_Firebird_Action == null)
            {
                // Expression.New(Type) requires a public parameterless constructor; if it is
                // missing, an ArgumentException is thrown here, and nothing is cached.
                _Firebird_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection>>(System.Linq.Expressions.Expression.New(ProviderAssemblies.GetFirebirdAssembly().GetType("FirebirdSql.Data.FirebirdClient.FbConnection"))).Compile();
            }
            return _Firebird_Action();
        }
        public static System.Data.Common.DbConnection CreateSQLiteConnection()
        {
            if (_Sqlite_Action == null)
            {
                _Sqlite_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection>>(System.Linq.Expressions.Expression.New(ProviderAssemblies.GetSQLiteAssembly().GetType("System.Data.SQLite.SQLiteConnection"))).Compile();
            }
            return _Sqlite_Action();
        }
        public static System.Data.Common.DbConnection CreateDevartSQLiteConnection()
        {
            if (_Sqlite_Devart_Action == null)
            {
                _Sqlite_Devart_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection>>(System.Linq.Expressions.Expression.New(ProviderAssemblies.GetDevartSqliteAssembly().GetType("Devart.Data.SQLite.SQLiteConnection"))).Compile();
            }
            return _Sqlite_Devart_Action();
        }
        public static System.Data.Common.DbConnection CreateMicrosoftSqliteConnection()
        {
            if (_Sqlite_Microsoft_Action == null)
            {
                _Sqlite_Microsoft_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection>>(System.Linq.Expressions.Expression.New(ProviderAssemblies.GetMicrosoftSqliteAssembly().GetType("Microsoft.Data.Sqlite.SqliteConnection"))).Compile();
            }
            return _Sqlite_Microsoft_Action();
        }
        
        public static System.Data.Common.DbConnection CreateSqlCeConnection()
        {
            if (_SqlCe_Action == null)
            {
                _SqlCe_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection>>(System.Linq.Expressions.Expression.New(ProviderAssemblies.GetSqlServerCeAssembly().GetType("System.Data.SqlServerCe.SqlCeConnection"))).Compile();
            }
            return _SqlCe_Action();
        }
        public static System.Data.Common.DbConnection CreateMySqlConnection()
        {
            if (_MySql_Action == null)
            {
                _MySql_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection>>(System.Linq.Expressions.Expression.New(ProviderAssemblies.GetMySqlDataAssembly().GetType("MySql.Data.MySqlClient.MySqlConnection"))).Compile();
            }
            return _MySql_Action();
        }
        public static System.Data.Common.DbConnection CreateDevartMySqlConnection()
        {
            if (_MySql_Devart_Action == null)
            {
                _MySql_Devart_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection>>(System.Linq.Expressions.Expression.New(ProviderAssemblies.GetDevartMySqlAssembly().GetType("Devart.Data.MySql.MySqlConnection"))).Compile();
            }
            return _MySql_Devart_Action();
        }
        public static System.Data.Common.DbConnection CreateMySqlConnectorConnection()
        {
            if (_MySql_MySqlConnector_Action == null)
            {
                _MySql_MySqlConnector_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection>>(System.Linq.Expressions.Expression.New(ProviderAssemblies.GetMySqlConnectorAssembly().GetType("MySqlConnector.MySqlConnection"))).Compile();
            }
            return _MySql_MySqlConnector_Action();
        }
        public static System.Data.Common.DbConnection CreateNpgsqlConnection()
        {
            if (_PostgreSql_Action == null)
            {
                _PostgreSql_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection>>(System.Linq.Expressions.Expression.New(ProviderAssemblies.GetNpgsqlAssembly().GetType("Npgsql.NpgsqlConnection"))).Compile();
            }
            return _PostgreSql_Action();
        }
        public static System.Data.Common.DbConnection CreateDevartPostgreSqlConnection()
        {
            if (_PostgreSql_Devart_Action == null)
            {
                _PostgreSql_Devart_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection>>(System.Linq.Expressions.Expression.New(ProviderAssemblies.GetDevartPostgreSqlAssembly().GetType("Devart.Data.PostgreSql.PgSqlConnection"))).Compile();
            }
            return _PostgreSql_Devart_Action();
        }
        public static System.Data.Common.DbConnection CreateOracleDataAccessConnection()
        {
            if (_Oracle_Action == null)
            {
                _Oracle_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection>>(System.Linq.Expressions.Expression.New(ProviderAssemblies.GetOracleDataAccessAssembly().GetType("Oracle.DataAccess.Client.OracleConnection"))).Compile();
            }
            return _Oracle_Action();
        }
        public static System.Data.Common.DbConnection CreateOracleManagedConnection()
        {
            if (_Oracle_ManagedDataAccess_Action == null)
            {
                _Oracle_ManagedDataAccess_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection>>(System.Linq.Expressions.Expression.New(ProviderAssemblies.GetOracleManagedDataAccessAssembly().GetType("Oracle.ManagedDataAccess.Client.OracleConnection"))).Compile();
            }
            return _Oracle_ManagedDataAccess_Action();
        }
        public static System.Data.Common.DbConnection CreateDevartOracleConnection()
        {
            if (_Oracle_Devart_Action == null)
            {
                _Oracle_Devart_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection>>(System.Linq.Expressions.Expression.New(ProviderAssemblies.GetDevartOracleAssembly().GetType("Devart.Data.Oracle.OracleConnection"))).Compile();
            }
            return _Oracle_Devart_Action();
        }

        /// <summary>
        /// Wraps an existing connection in the Glimpse connection type. The inner connection is a
        /// parameter of the compiled delegate, so one delegate serves every connection.
        /// </summary>
        public static System.Data.Common.DbConnection WrapWithGlimpse(System.Data.Common.DbConnection connection)
        {
            if (_Glimpse_Action == null)
            {
                System.Type type = ProviderAssemblies.GetGlimpseAdoAssembly().GetType("Glimpse.Ado.AlternateType.GlimpseDbConnection");
                var connectionParameter = System.Linq.Expressions.Expression.Parameter(typeof(System.Data.Common.DbConnection));

                // The constructor is the overload that takes a single DbConnection. If
                // GetConstructor finds none, Expression.New receives null and throws before
                // anything is cached.
                _Glimpse_Action = System.Linq.Expressions.Expression.Lambda<System.Func<DbConnection, DbConnection>>(System.Linq.Expressions.Expression.New(type.GetConstructor(new[] { typeof(System.Data.Common.DbConnection) }), connectionParameter), connectionParameter).Compile();
            }

            return _Glimpse_Action(connection);
        }
        
        /// <summary>
        /// Follows a chain of InnerConnection properties until it reaches a type that has none. For
        /// example, wrapper A whose InnerConnection is wrapper B, whose InnerConnection is a
        /// provider connection, returns the provider connection. A connection with no such property
        /// comes back unchanged.
        /// </summary>
        public static System.Data.Common.DbConnection UnwrapInnerConnection(System.Data.Common.DbConnection connection)
        {
            System.Reflection.PropertyInfo p = connection.GetType().GetProperty("InnerConnection");

            while (p != null)
            {
                // If the property returns null, the next GetType call throws
                // NullReferenceException; a value that is not a DbConnection fails this cast.
                connection = (System.Data.Common.DbConnection)p.GetValue(connection, null);
                p = connection.GetType().GetProperty("InnerConnection");
            }
            
            return connection;
        }
        /// <summary>
        /// Only the outermost type decides which property name is followed. If it exposes
        /// InnerConnection, only InnerConnection is followed from then on; otherwise only Inner is
        /// followed. For example, an outer object with Inner whose target has only InnerConnection
        /// stops at that target.
        /// </summary>
        public static System.Data.Common.DbConnection UnwrapInnerConnectionOrInner(System.Data.Common.DbConnection connection)
        {
            System.Reflection.PropertyInfo p = connection.GetType().GetProperty("InnerConnection");
            
            if (p != null)
            {
                while (p != null)
                {
                    connection = (System.Data.Common.DbConnection)p.GetValue(connection, null);
                    p = connection.GetType().GetProperty("InnerConnection");
                }
            }
            else
            {
                // This branch is reached only when the outermost type has no InnerConnection; if
                // it also lacks Inner, the loop never runs and the input is returned.
                p = connection.GetType().GetProperty("Inner");
                while (p != null)
                {
                    connection = (System.Data.Common.DbConnection)p.GetValue(connection, null);
                    p = connection.GetType().GetProperty("Inner");
                }
            }
            
            return connection;
        }
        
        /// <summary>
        /// Null input short-circuits to null so the dynamic lookup below never runs on a null
        /// reference.
        /// </summary>
        public static System.Data.Common.DbConnection UnwrapWrappedConnection(System.Data.Common.DbConnection connection)
        {
            if(object.ReferenceEquals(connection, null))
            { return null; }

            // The member is bound at runtime: a type without WrappedConnection throws a
            // RuntimeBinderException, and the result is converted to DbConnection when it is
            // returned.
            return ((dynamic)connection).WrappedConnection;
        }
    }
    
    /// <summary>
    /// Reaches SQL Server CE command members through compiled delegates built from the CE assembly,
    /// and unwraps proxies to get to the CE command.
    /// </summary>
    internal static class SqlCeCommandAccessor
    {
        /// <summary>
        /// These are lazy caches like those in ConnectionFactory; each is compiled once from the
        /// first command passed in and reused for all later commands.
        /// </summary>
        private static Action<DbCommand, string> _SqlCeCommand_IndexName_Action;
        private static Func<DbCommand, int, DbDataReader> _SqlCeCommand_ExecuteResultSet_Func;
        
        /// <summary>
        /// This uses the same one-name-only rule as UnwrapInnerConnectionOrInner. The outermost
        /// type picks InnerCommand or Inner, and that name alone is followed until a type lacks it,
        /// so callers should unwrap before passing a command to the methods below.
        /// </summary>
        public static DbCommand UnwrapCommand(DbCommand command)
        {
            System.Reflection.PropertyInfo p = command.GetType().GetPropertyCore("InnerCommand");

            if(p != null)
            { 
                while (p != null)
                {
                    command = (DbCommand)p.GetValue(command, null);
                    p = command.GetType().GetPropertyCore("InnerCommand");
                }
            }
            else
            {
                p = command.GetType().GetPropertyCore("Inner");
                while (p != null)
                {
                    command = (DbCommand)p.GetValue(command, null);
                    p = command.GetType().GetPropertyCore("Inner");
                }
            }
            
            return command;
        }
        
        public static void SetIndexName(DbCommand command, string indexName)
        {
            if (_SqlCeCommand_IndexName_Action == null)
            {
                var commandType = ProviderAssemblies.GetSqlServerCeAssembly().GetType("System.Data.SqlServerCe.SqlCeCommand");
                // The IndexName property is taken from the runtime type of the first command
                // passed in, not from the resolved CE type, and that PropertyInfo is fixed into
                // the cached delegate.
                System.Reflection.PropertyInfo indexNameProperty = command.GetType().GetPropertyCore("IndexName");
                var commandParameter = System.Linq.Expressions.Expression.Parameter(typeof(System.Data.Common.DbCommand));
                var indexNameParameter = System.Linq.Expressions.Expression.Parameter(typeof(string));
                // The delegate accepts any DbCommand and casts it to SqlCeCommand at invocation,
                // so passing a command of another type throws InvalidCastException.
                var newCommandParameter = System.Linq.Expressions.Expression.Convert(commandParameter, commandType);
                // The compiled body is an assignment of the string argument to IndexName on the
                // cast command.
                _SqlCeCommand_IndexName_Action = System.Linq.Expressions.Expression.Lambda<Action<DbCommand,string>>(System.Linq.Expressions.Expression.Assign(System.Linq.Expressions.Expression.Property(newCommandParameter, indexNameProperty), indexNameParameter), commandParameter, indexNameParameter).Compile();
            }
            
            _SqlCeCommand_IndexName_Action(command, indexName);
        }
        /// <summary>
        /// Callers pass the options as a plain int so the signature needs no reference to the CE
        /// enum; the compiled delegate converts it to ResultSetOptions before the call.
        /// </summary>
        public static DbDataReader ExecuteResultSet(DbCommand command, int resultSetOptions)
        {
            if (_SqlCeCommand_ExecuteResultSet_Func == null)
            {
                var dpAssembly = ProviderAssemblies.GetSqlServerCeAssembly();
                var commandType = dpAssembly.GetType("System.Data.SqlServerCe.SqlCeCommand");
                var resultSetOptionsType = dpAssembly.GetType("System.Data.SqlServerCe.ResultSetOptions");
                // The overload is matched by its single ResultSetOptions parameter on the first
                // command's runtime type, so resultSetOptionsType must resolve for this lookup to
                // find it.
                System.Reflection.MethodInfo executeResultSetMethod = command.GetType().GetMethodCore("ExecuteResultSet", new[] { resultSetOptionsType });
                var commandParameter = System.Linq.Expressions.Expression.Parameter(typeof(System.Data.Common.DbCommand));
                var resultSetOptionsParameter = System.Linq.Expressions.Expression.Parameter(typeof(int));
                var newCommandParameter = System.Linq.Expressions.Expression.Convert(commandParameter, commandType);
                // An int-to-enum Convert keeps the numeric value as is, so any int passes through,
                // including one that matches no named member.
                var newResultSetOptionsParameter = System.Linq.Expressions.Expression.Convert(resultSetOptionsParameter, resultSetOptionsType);
                _SqlCeCommand_ExecuteResultSet_Func = System.Linq.Expressions.Expression.Lambda<Func<DbCommand,int,DbDataReader>>(System.Linq.Expressions.Expression.Call(newCommandParameter, executeResultSetMethod, newResultSetOptionsParameter), commandParameter, resultSetOptionsParameter).Compile();
            }
            
            // The returned reader is whatever the CE command's ExecuteResultSet produces, typed
            // here as DbDataReader.
            return _SqlCeCommand_ExecuteResultSet_Func(command, resultSetOptions);
        }
    }
    #endregion
