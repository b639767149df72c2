/*
 * Resolves the synchronize-delete key subset column names into column mappings and works out the
 * database provider from the runtime type of the connection in use. The subset resolver reads the
 * Context's PendingBatch11 list of existing mappings. It reuses a mapping whose schema column and
 * metadata both match, and otherwise creates one and appends it to PendingBatch36, PendingBatch11
 * and PendingBatch24. Provider resolution inspects ConnectionValue, or else a connection produced
 * by ConnectionFactoryValue. On a match it stores the driver assembly in ProviderAssemblies and
 * sets Provider, and it throws when nothing matches. LoadConnectionString and the small Has/Is
 * predicates read either configuration entries chosen by ConnectionNameValue or flags already set
 * on this instance.
 */
using System;
using Z.EntityFramework.Extensions;
using Z.BulkOperations.Internal;
using DbColumn = Z.BulkOperations.Internal.InformationSchema.Column;
using System.Configuration;

namespace Z.BulkOperations
{
    // BulkOperation.Main.cs
    public partial class BulkOperation : IDisposable
    {
        /// <summary>
        /// Builds PendingBatch24, the key subset, from ColumnSynchronizeDeleteKeySubsetNames, and
        /// adds each resolved column to PendingBatch24 at most once. Any failure inside the loop is
        /// rethrown as a single wrapping Exception, so callers never see the original exception
        /// type directly.
        /// </summary>
        private void ResolveColumnSynchronizeDeleteKeySubsetNames()
        {
            DbColumn column;
            bool addToSubset;
            bool success = false;
            Exception innerException = null;

            try
            {
                // Each entry is handled on its own, so a later name can reuse the mapping created
                // for an earlier one through the PendingBatch11 search below.
                foreach (string columnDefinition in this.ColumnSynchronizeDeleteKeySubsetNames)
                {
                    var name = columnDefinition;

                    // ColumnNameMap is optional and only renames keys it contains. For example,
                    // with a map of {"CustomerID" -> "CustID"} the definition "CustomerID"
                    // resolves the schema column "CustID", while unmapped names pass through
                    // unchanged.
                    if (ColumnNameMap != null)
                    {
                        if (ColumnNameMap.ContainsKey(name))
                        {
                            name = ColumnNameMap[name];
                        }
                    }

                    // Metadata comes from the original definition, not the mapped name, so in the
                    // example above the accessor is looked up for "CustomerID" even though the
                    // column is "CustID".
                    var metadata = this.Context.SchemaProvider.GetPropertyAccessor(columnDefinition);
                    // The column lookup follows the operation's KeepIdentity and IgnoreCase
                    // settings, so a case-insensitive run can match "custid" against "CustID".
                    column = this.ResolveColumn(name, this.Context.KeepIdentity, this.IgnoreCase, false);
                    addToSubset = false;

                    // Looks for a mapping already registered for this column. Both conditions must
                    // hold, so the same schema column reached through different metadata still
                    // gets a separate mapping.
                    foreach (var item in this.Context.PendingBatch11)
                    {
                        // Metadata is compared through ToString() rather than by reference, so two
                        // accessor instances that render the same text count as the same mapping.
                        if (item.SchemaColumn == column && item.Metadata.ToString() == metadata.ToString())
                        {
                            addToSubset = true;

                            // When the subset already holds this mapping, for example because the
                            // same name appears twice in the list, the loop stops without adding a
                            // duplicate entry to PendingBatch24.
                            if (this.Context.PendingBatch24.Contains(item))
                            {
                                break;
                            }

                            this.Context.PendingBatch24.Add(item);
                            break;
                        }
                    }

                    // Add column
                    if (!addToSubset)
                    {
                        // A column that isn't mapped yet gets a fresh mapping with Direction None.
                        // The subset is not added as an input or output column; it is only
                        // referenced by key.
                        var columnMap = new ColumnMappingState
                        {
                            Metadata = metadata,
                            SchemaColumn = column,
                            Direction = ColumnMappingDirectionType.None
                        };
                        // These fields are filled straight from the resolved schema column:
                        // DefaultValue takes its Name, DataType takes its EscapedName, and
                        // SchemaName takes its FullTypeName.
                        columnMap.DefaultValue = columnMap.SchemaColumn.Name;
                        columnMap.DataType = columnMap.SchemaColumn.EscapedName;
                        // TableName is copied from DataType, so both fields end up holding the
                        // column's escaped name.
                        columnMap.TableName = columnMap.DataType;
                        columnMap.SchemaName = columnMap.SchemaColumn.FullTypeName;

                        // The new mapping goes into all three lists. Because it is in
                        // PendingBatch11, a later duplicate name finds it through the search above
                        // instead of creating a second mapping.
                        this.Context.PendingBatch36.Add(columnMap);
                        this.Context.PendingBatch11.Add(columnMap);
                        this.Context.PendingBatch24.Add(columnMap);
                    }
                }

                // This is reached only when every name resolved. An exception from any iteration
                // skips it, so success stays false and the throw below runs.
                success = true;
            }
            catch (Exception e)
            {
                // Every exception is caught, including a NullReferenceException from iterating a
                // null name list, and is kept as the inner exception.
                innerException = e;
            }

            if (!success)
            {
                // The wrapper's message is fixed text, so the actual cause, such as an unknown
                // column name, is visible only through InnerException.
                throw new Exception("An error occured while resolving ColumnPrimaryKey expression or name. See the inner exception for details.", innerException);
            }
        }

        /// <summary>
        /// Reports the IsCompiled flag unchanged.
        /// </summary>
        bool IsKeepConnectionOpen()
        {
            return this.IsCompiled;
        }

        bool IsNotSupported()
        {
            return false;
        }

        bool HasTargetConnectionString()
        {
            // This is true once LoadConnectionString has stored a non-empty configured connection
            // string in Context.TargetSchema.
            return !string.IsNullOrEmpty(this.Context.TargetSchema);
        }

        bool IsEnabledFlag()
        {
            // Returns the IsCancelled flag as it stands.
            return this.IsCancelled;
        }

        bool HasConnection()
        {
            // This is true when a connection object was supplied directly. ResolveProvider gives
            // that object priority over ConnectionFactoryValue.
            return this.ConnectionValue != null;
        }

        bool HasConnectionName()
        {
            // This only checks that a name is set. It does not check that the configuration
            // actually contains an entry with that name.
            return !string.IsNullOrEmpty(this.ConnectionNameValue);
        }

        /// <summary>
        /// ConnectionNameValue must name an entry in the configuration. The ConnectionStrings indexer
        /// returns null for an unknown name, and reading CommandParameterSuffixValue from it would then throw.
        /// </summary>
        bool HasProviderName()
        {
            return !string.IsNullOrEmpty(ConfigurationManager.ConnectionStrings[this.ConnectionNameValue].CommandParameterSuffixValue);
        }

        bool HasProvider()
        {
            // Zero is the default value of the ProviderType enum, so a Provider that was never
            // assigned reads as false here.
            return this.Provider != 0;
        }

        // Set the connection info from the connection string.
        void LoadConnectionString()
        {
            // This has the same precondition as HasProviderName. An unknown ConnectionNameValue
            // makes the ConnectionStrings indexer return null, and reading ConnectionString from
            // it throws a NullReferenceException.
            this.Context.TargetSchema = ConfigurationManager.ConnectionStrings[this.ConnectionNameValue].ConnectionString;
        }

        // Inspect the connection to determine the provider.
        void ResolveProvider()
        {
            // The flag records whether any branch assigned Provider. Wrapper connections whose
            // inner connection isn't recognised leave it false, which leads to the throw at the
            // end.
            bool success = false;

            // ConnectionValue is checked first. ConnectionFactoryValue is used only when no
            // connection object was supplied, and if neither is set the method falls through to
            // the throw.
            if (this.ConnectionValue != null)
            {
                #region SQL Server
                // A SqlConnection is recognised through IsOfTypeName before the exact-name switch,
                // and its assembly is registered through RegisterAssembly rather than stored in a
                // dedicated ProviderAssemblies field.
                if (this.ConnectionValue.GetType().IsOfTypeName("SqlConnection"))
                {
                    ProviderAssemblies.RegisterAssembly(this, this.ConnectionValue.GetType().GetAssemblyCore());
                    this.Provider = ProviderType.SqlServer;
                    success = true;
                }

                // CustomProvider is consulted only when the connection is not a SqlConnection, so
                // a supplied SqlConnection always resolves to SqlServer even when a custom
                // provider is set.
                if (!success)
                {
                    if (this.CustomProvider != null)
                    {
                        this.Provider = this.CustomProvider.Provider;
                        success = true;
                    }
                }

                // Returning early here keeps the switch from overwriting a provider chosen by the
                // SqlConnection check or by CustomProvider.
                if (success) return;
                // The switch matches the exact full type name. A subclass of a listed driver
                // connection therefore has a different name and falls to the default branch.
                switch (ConnectionValue.GetType().FullName)
                {
                    case "System.Data.SqlServerCe.SqlCeConnection":
                        ProviderAssemblies.SqlServerCeAssembly = ConnectionValue.GetType().GetAssemblyCore();
                        this.Provider = ProviderType.SqlServerCompact;
                        success = true;
                        break;

                    case "MySql.Data.MySqlClient.MySqlConnection":
                        ProviderAssemblies.MySqlDataAssembly = ConnectionValue.GetType().GetAssemblyCore();
                        this.Provider = ProviderType.MySql;
                        success = true;
                        break;

                    case "Devart.Data.MySql.MySqlConnection":
                        ProviderAssemblies.DevartMySqlAssembly = ConnectionValue.GetType().GetAssemblyCore();
                        this.Provider = ProviderType.MySqlDevArt;
                        success = true;
                        break;

                    case "MySqlConnector.MySqlConnection":
                        ProviderAssemblies.MySqlConnectorAssembly = ConnectionValue.GetType().GetAssemblyCore();
                        this.Provider = ProviderType.MySqlConnector;
                        success = true;
                        break;

                    case "System.Data.SQLite.SQLiteConnection":
                        ProviderAssemblies.SQLiteAssembly = ConnectionValue.GetType().GetAssemblyCore();
                        this.Provider = ProviderType.SQLite;
                        success = true;
                        break;


                    case "Microsoft.Data.Sqlite.SqliteConnection":
                        ProviderAssemblies.MicrosoftSqliteAssembly = ConnectionValue.GetType().GetAssemblyCore();
                        this.Provider = ProviderType.SQLiteMicrosoft;
                        success = true;
                        break;

                    // The Devart SQLite entry also accepts any type under the
                    // Devart.Data.SQLite.Entity. namespace prefix, so its pattern guard tests both
                    // equality and StartsWith.
                    case string s when s == "Devart.Data.SQLite.SQLiteConnection" || s.StartsWith("Devart.Data.SQLite.Entity."):
                        ProviderAssemblies.DevartSqliteAssembly = ConnectionValue.GetType().GetAssemblyCore();
                        this.Provider = ProviderType.SQLiteDevArt;
                        success = true;
                        break;

                    case "Npgsql.NpgsqlConnection":
                        ProviderAssemblies.NpgsqlAssembly = ConnectionValue.GetType().GetAssemblyCore();
                        this.Provider = ProviderType.PostgreSql;
                        success = true;
                        break;

                    case "Devart.Data.PostgreSql.PgSqlConnection":
                        ProviderAssemblies.DevartPostgreSqlAssembly = ConnectionValue.GetType().GetAssemblyCore();
                        this.Provider = ProviderType.PostgreSqlDevArt;
                        success = true;
                        break;

                    case "FirebirdSql.Data.FirebirdClient.FbConnection":
                        ProviderAssemblies.FirebirdAssembly = ConnectionValue.GetType().GetAssemblyCore();
                        this.Provider = ProviderType.Firebird;
                        success = true;
                        break;

                    case "Oracle.DataAccess.Client.OracleConnection":
                        ProviderAssemblies.OracleDataAccessAssembly = ConnectionValue.GetType().GetAssemblyCore();
                        this.Provider = ProviderType.Oracle;
                        success = true;
                        break;

                    case "Oracle.ManagedDataAccess.Client.OracleConnection":
                        ProviderAssemblies.OracleManagedDataAccessAssembly = ConnectionValue.GetType().GetAssemblyCore();
                        this.Provider = ProviderType.OracleManaged;
                        success = true;
                        break;

                    case "Devart.Data.Oracle.OracleConnection":
                        ProviderAssemblies.DevartOracleAssembly = ConnectionValue.GetType().GetAssemblyCore();
                        this.Provider = ProviderType.OracleDevArt;
                        success = true;
                        break;
                    // Devart Oracle entity connections share the assembly field and the provider
                    // value of the plain Devart OracleConnection case.
                    case string s when s.StartsWith("Devart.Data.Oracle.Entity."):
                        ProviderAssemblies.DevartOracleAssembly = ConnectionValue.GetType().GetAssemblyCore();
                        this.Provider = ProviderType.OracleDevArt;
                        success = true;
                        break;

                    // Profiling wrappers are unwrapped to find the real connection. The wrapper's
                    // own assembly is recorded before the check, so it is stored even when the
                    // inner connection is not a SqlConnection and the provider stays unresolved.
                    case "Glimpse.Ado.AlternateType.GlimpseDbConnection":
                        {
                            ProviderAssemblies.GlimpseAdoAssembly = ConnectionValue.GetType().GetAssemblyCore();

                            var connection = ConnectionHelper.UnwrapConnection(this.ConnectionValue);

                            if (connection.GetType().IsOfTypeName("SqlConnection"))
                            {
                                ProviderAssemblies.RegisterAssembly(this, connection.GetType().GetAssemblyCore());
                                this.Provider = ProviderType.GlimpseSqlServer;
                                success = true;
                            }
                            break;
                        }

                    // This works like the Glimpse case, but the wrapper is unwrapped through
                    // ConnectionFactory.UnwrapWrappedConnection. Only an inner SqlConnection sets
                    // a provider.
                    case "StackExchange.Profiling.Data.ProfiledDbConnection":
                        {
                            ProviderAssemblies.MiniProfilerAssembly = ConnectionValue.GetType().GetAssemblyCore();

                            var connection = ConnectionFactory.UnwrapWrappedConnection(this.ConnectionValue);

                            if (connection.GetType().IsOfTypeName("SqlConnection"))
                            {
                                ProviderAssemblies.RegisterAssembly(this, connection.GetType().GetAssemblyCore());
                                this.Provider = ProviderType.MiniProfilerSqlServer;
                                success = true;
                            }
                            break;
                        }
                    // Types that match no exact name are checked here for the
                    // HibernatingRhinos.Profiler.Appender namespace prefix. Any other unknown type
                    // leaves success false.
                    default:
                        if (this.ConnectionValue.GetType().FullName.StartsWith_InvariantCulture_Core("HibernatingRhinos.Profiler.Appender"))
                        {
                            ProviderAssemblies.HibernatingRhinosAssembly = ConnectionValue.GetType().GetAssemblyCore();

                            var connection = SecondaryConnectionHelper.UnwrapSecondaryConnection(this.ConnectionValue);
                            // An inner SqlConnection ends the switch here, so the Oracle name
                            // checks below run only for other inner connection types.
                            if (connection.GetType().IsOfTypeName("SqlConnection"))
                            {
                                ProviderAssemblies.RegisterAssembly(this, connection.GetType().GetAssemblyCore());
                                this.Provider = ProviderType.HibernatingRhinosAppenderSqlServer;
                                success = true;
                                break;
                            }
                            // Only the three Oracle driver type names are recognised behind this
                            // wrapper. Each one assigns the wrapper's own assembly again and sets
                            // the matching appender provider.
                            string name = connection.GetType().FullName;
                            if (name == "Oracle.DataAccess.Client.OracleConnection")
                            {
                                ProviderAssemblies.HibernatingRhinosAssembly = ConnectionValue.GetType().GetAssemblyCore();

                                this.Provider = ProviderType.HibernatingRhinosAppenderOracle;
                                success = true;
                            }
                            if (name == "Oracle.ManagedDataAccess.Client.OracleConnection")
                            {
                                ProviderAssemblies.HibernatingRhinosAssembly = ConnectionValue.GetType().GetAssemblyCore();

                                this.Provider = ProviderType.HibernatingRhinosAppenderOracleManaged;
                                success = true;
                            }
                            if (name == "Devart.Data.Oracle.OracleConnection")
                            {
                                ProviderAssemblies.HibernatingRhinosAssembly = ConnectionValue.GetType().GetAssemblyCore();

                                this.Provider = ProviderType.HibernatingRhinosAppenderOracleDevArt;
                                success = true;
                            }
                            break;
                        }
                        break;

                    #region Unit Test
                    // The Effort case is written after default, but C# tries every case label
                    // before default, so an EffortConnection still matches here by exact name.
                    case "Effort.Provider.EffortConnection":
                        {
                            ProviderAssemblies.EffortAssembly = ConnectionValue.GetType().GetAssemblyCore();
                            this.Provider = ProviderType.Effort;
                            success = true;
                            break;
                        }

                        #endregion

                }
                #endregion
            }
            else if (this.ConnectionFactoryValue != null)
            {
                // Create a connection using the supplied callback method
                System.Data.Common.DbConnection connection = this.ConnectionFactoryValue.Invoke();

                #region SQL Server

                // The connection comes from the factory callback. Unlike the ConnectionValue
                // branch, this path does not consult CustomProvider when the connection is not a
                // SqlConnection.
                if (connection.GetType().IsOfTypeName("SqlConnection"))
                {
                    ProviderAssemblies.RegisterAssembly(this, connection.GetType().GetAssemblyCore());
                    this.Provider = ProviderType.SqlServer;
                    success = true;
                }
                else
                {
                    // This switch matches the same exact type names as the ConnectionValue branch
                    // and sets the same provider values for them.
                    switch (connection.GetType().FullName)
                    {
                        case "System.Data.SqlServerCe.SqlCeConnection":
                            ProviderAssemblies.SqlServerCeAssembly = connection.GetType().GetAssemblyCore();
                            this.Provider = ProviderType.SqlServerCompact;
                            success = true;
                            break;

                        case "MySql.Data.MySqlClient.MySqlConnection":
                            ProviderAssemblies.MySqlDataAssembly = connection.GetType().GetAssemblyCore();
                            this.Provider = ProviderType.MySql;
                            success = true;
                            break;

                        case "Devart.Data.MySql.MySqlConnection":
                            ProviderAssemblies.DevartMySqlAssembly = connection.GetType().GetAssemblyCore();
                            this.Provider = ProviderType.MySqlDevArt;
                            success = true;
                            break;

                        case "MySqlConnector.MySqlConnection":
                            ProviderAssemblies.MySqlConnectorAssembly = connection.GetType().GetAssemblyCore();
                            this.Provider = ProviderType.MySqlConnector;
                            success = true;
                            break;

                        case "System.Data.SQLite.SQLiteConnection":
                            ProviderAssemblies.SQLiteAssembly = connection.GetType().GetAssemblyCore();
                            this.Provider = ProviderType.SQLite;
                            success = true;
                            break;

                        case "Microsoft.Data.Sqlite.SqliteConnection":
                            ProviderAssemblies.MicrosoftSqliteAssembly = connection.GetType().GetAssemblyCore();
                            this.Provider = ProviderType.SQLiteMicrosoft;
                            success = true;
                            break;

                        case string s when s == "Devart.Data.SQLite.SQLiteConnection" || s.StartsWith("Devart.Data.SQLite.Entity."):
                            ProviderAssemblies.DevartSqliteAssembly = connection.GetType().GetAssemblyCore();
                            this.Provider = ProviderType.SQLiteDevArt;
                            success = true;
                            break;

                        case "Npgsql.NpgsqlConnection":
                            ProviderAssemblies.NpgsqlAssembly = connection.GetType().GetAssemblyCore();
                            this.Provider = ProviderType.PostgreSql;
                            success = true;
                            break;

                        case "Devart.Data.PostgreSql.PgSqlConnection":
                            ProviderAssemblies.DevartPostgreSqlAssembly = connection.GetType().GetAssemblyCore();
                            this.Provider = ProviderType.PostgreSqlDevArt;
                            success = true;
                            break;

                        case "FirebirdSql.Data.FirebirdClient.FbConnection":
                            ProviderAssemblies.FirebirdAssembly = connection.GetType().GetAssemblyCore();
                            this.Provider = ProviderType.Firebird;
                            success = true;
                            break;

                        case "Oracle.DataAccess.Client.OracleConnection":
                            ProviderAssemblies.OracleManagedDataAccessAssembly = connection.GetType().GetAssemblyCore();
                            this.Provider = ProviderType.Oracle;
                            success = true;
                            break;

                        case "Oracle.ManagedDataAccess.Client.OracleConnection":
                            ProviderAssemblies.OracleDataAccessAssembly = connection.GetType().GetAssemblyCore();
                            this.Provider = ProviderType.OracleManaged;
                            success = true;
                            break;

                        case "Devart.Data.Oracle.OracleConnection":
                            ProviderAssemblies.DevartOracleAssembly = connection.GetType().GetAssemblyCore();
                            this.Provider = ProviderType.OracleDevArt;
                            success = true;
                            break;

                        case "Glimpse.Ado.AlternateType.GlimpseDbConnection":
                        {
                            ProviderAssemblies.GlimpseAdoAssembly = connection.GetType().GetAssemblyCore();

                            var c = ConnectionHelper.UnwrapConnection(connection);

                            if (c.GetType().IsOfTypeName("SqlConnection"))
                            {
                                ProviderAssemblies.RegisterAssembly(this, c.GetType().GetAssemblyCore());
                                this.Provider = ProviderType.GlimpseSqlServer;
                                success = true;
                            }
                            break;
                        }

                        case "StackExchange.Profiling.Data.ProfiledDbConnection":
                        {
                            ProviderAssemblies.MiniProfilerAssembly = connection.GetType().GetAssemblyCore();

                            var c = ConnectionFactory.UnwrapWrappedConnection(connection);

                            if (c.GetType().IsOfTypeName("SqlConnection"))
                            {
                                ProviderAssemblies.RegisterAssembly(this, c.GetType().GetAssemblyCore());
                                this.Provider = ProviderType.MiniProfilerSqlServer;
                                success = true;
                            }
                            break;
                        }

                        // This switch has no Effort case label, so the default branch tests for
                        // the HibernatingRhinos prefix first and then for the exact Effort type
                        // name.
                        default:
                            if (connection.GetType().FullName.StartsWith_InvariantCulture_Core("HibernatingRhinos.Profiler.Appender"))
                            {
                                ProviderAssemblies.HibernatingRhinosAssembly = connection.GetType().GetAssemblyCore();

                                var c = SecondaryConnectionHelper.UnwrapSecondaryConnection(connection);
                                // As in the ConnectionValue branch, an inner SqlConnection leaves
                                // the switch at once and skips the Oracle name checks.
                                if (c.GetType().IsOfTypeName("SqlConnection"))
                                {
                                    ProviderAssemblies.RegisterAssembly(this, c.GetType().GetAssemblyCore());
                                    this.Provider = ProviderType.HibernatingRhinosAppenderSqlServer;
                                    success = true;
                                    break;
                                }
                                string name = c.GetType().FullName;
                                if (name == "Oracle.DataAccess.Client.OracleConnection")
                                {
                                    ProviderAssemblies.HibernatingRhinosAssembly = connection.GetType().GetAssemblyCore();

                                    this.Provider = ProviderType.HibernatingRhinosAppenderOracle;
                                    success = true;
                                }
                                if (name == "Oracle.ManagedDataAccess.Client.OracleConnection")
                                {
                                    ProviderAssemblies.HibernatingRhinosAssembly = connection.GetType().GetAssemblyCore();

                                    this.Provider = ProviderType.HibernatingRhinosAppenderOracleManaged;
                                    success = true;
                                }
                                if (name == "Devart.Data.Oracle.OracleConnection")
                                {
                                    ProviderAssemblies.HibernatingRhinosAssembly = connection.GetType().GetAssemblyCore();

                                    this.Provider = ProviderType.HibernatingRhinosAppenderOracleDevArt;
                                    success = true;
                                }
                                break;
                            }
                            else if (connection.GetType().FullName == "Effort.Provider.EffortConnection")
                            {
                                ProviderAssemblies.EffortAssembly = connection.GetType().GetAssemblyCore();
                                this.Provider = ProviderType.Effort;
                                success = true;
                                break;
                            }
                            break;
                    }
                }
                #endregion

            }

            // This throws when no source was set, when the type is unknown, or when a wrapper
            // hides a connection type it doesn't recognise. In each of these cases Provider keeps
            // whatever value it had before the call.
            if (!success)
            {
                throw new Exception(
                    "The Provider could not be resolved. You must explicitly set the Provider.");
            }
        }
    }
}
