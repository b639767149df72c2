/*
 * Locates ADO.NET provider and profiler assemblies among those already loaded in the current
 * AppDomain and caches each in a static field, so later lookups skip the scan. RegisterAssembly
 * lets callers record a SQL Server client assembly explicitly and marks the bulk operation's
 * context. GetSqlAssembly then uses that context to choose between the two SQL client caches. A
 * lookup that finds nothing leaves its field null, so the scan repeats on each later call. Nothing
 * here loads an assembly; only ones already in memory are found.
 */
using System;
using System.Linq;
using System.Reflection;
using Z.BulkOperations;

internal class ProviderAssemblies
{
    /// <summary>
    /// Any assembly passed here marks the context as a SQL Server connection. Only the exact name
    /// Microsoft.Data.SqlClient sets the second flag; every other name is stored as the
    /// System.Data.SqlClient assembly. The first assembly registered for each slot is kept, and
    /// later ones do not replace it, though the context flags are still set.
    /// </summary>
    public static void RegisterAssembly(BulkOperation bulkOperation, Assembly assembly)
    {
        bulkOperation.Context.IsMicrosoftSqlConnection = true;

        if (assembly.GetName().Name == "Microsoft.Data.SqlClient")
        {
            bulkOperation.Context.IsMicrosoftSqlClientConnection = true;

            if (microsoftDataSqlClientAssembly == null)
            {
                microsoftDataSqlClientAssembly = assembly;
            }
        }
        else
        {
            if (systemDataSqlClientAssembly == null)
            {
                systemDataSqlClientAssembly = assembly;
            }
        }
    }

    /// <summary>
    /// Shared across all bulk operations in the process, unlike the per-operation context flags set
    /// above.
    /// </summary>
    private static Assembly systemDataSqlClientAssembly;
    private static Assembly microsoftDataSqlClientAssembly;

    public static Assembly GetSqlAssembly(BulkOperation bulkOperation)
    {
        // The context decides which client is in use. The matching field is filled by
        // RegisterAssembly or, failing that, by a name scan.
        if (bulkOperation.Context.UsesMicrosoftSqlClient(bulkOperation))
        {
            // If the scan finds nothing, null is both returned and stored, so the next call scans
            // again. SingleOrDefault throws InvalidOperationException when two loaded assemblies
            // share the name.
            return microsoftDataSqlClientAssembly ?? (microsoftDataSqlClientAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "Microsoft.Data.SqlClient"));
        }
        else
        {
            return systemDataSqlClientAssembly ?? (systemDataSqlClientAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "System.Data.SqlClient"));
        }
    }

    /// <summary>
    /// Public cache field: a caller may assign it directly, and the getter then returns that value
    /// without scanning.
    /// </summary>
    public static Assembly FirebirdAssembly;

    public static Assembly GetFirebirdAssembly()
    {
        return FirebirdAssembly ?? (FirebirdAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "FirebirdSql.Data.FirebirdClient"));
    }

    public static Assembly SQLiteAssembly;

    public static Assembly GetSQLiteAssembly()
    {
        return SQLiteAssembly ?? (SQLiteAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "System.Data.SQLite"));
    }

    public static Assembly MicrosoftSqliteAssembly;

    public static Assembly GetMicrosoftSqliteAssembly()
    {
        return MicrosoftSqliteAssembly ?? (MicrosoftSqliteAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "Microsoft.Data.SQLite"));
    }

    public static Assembly DevartSqliteAssembly;

    public static Assembly GetDevartSqliteAssembly()
    {
        return DevartSqliteAssembly ?? (DevartSqliteAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "Devart.Data.SQLite"));
    }

    public static Assembly MySqlDataAssembly;

    public static Assembly GetMySqlDataAssembly()
    {
        return MySqlDataAssembly ?? (MySqlDataAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "MySql.Data"));
    }

    public static Assembly DevartMySqlAssembly;

    public static Assembly GetDevartMySqlAssembly()
    {
        return DevartMySqlAssembly ?? (DevartMySqlAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "Devart.Data.MySql"));
    }

    public static Assembly MySqlConnectorAssembly;

    public static Assembly GetMySqlConnectorAssembly()
    {
        return MySqlConnectorAssembly ?? (MySqlConnectorAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "MySqlConnector"));
    }

    public static Assembly SqlServerCeAssembly;

    public static Assembly GetSqlServerCeAssembly()
    {
        return SqlServerCeAssembly ?? (SqlServerCeAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "System.Data.SqlServerCe"));
    }

    public static Assembly GlimpseAdoAssembly;

    public static Assembly GetGlimpseAdoAssembly()
    {
        // Profiler assemblies are located the same way as data providers; a null result means the
        // library is not currently loaded.
        return GlimpseAdoAssembly ?? (GlimpseAdoAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "Glimpse.Ado"));
    }

    public static Assembly MiniProfilerAssembly;

    public static Assembly GetMiniProfilerAssembly()
    {
        return MiniProfilerAssembly ?? (MiniProfilerAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "MiniProfiler.Shared"));
    }

    public static Assembly HibernatingRhinosAssembly;

    public static Assembly GetHibernatingRhinosAssembly()
    {
        return HibernatingRhinosAssembly ?? (HibernatingRhinosAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "HibernatingRhinos.Profiler.Appender"));
    }

    public static Assembly NpgsqlAssembly;

    public static Assembly GetNpgsqlAssembly()
    {
        return NpgsqlAssembly ?? (NpgsqlAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "Npgsql"));
    }

    public static Assembly DevartPostgreSqlAssembly;

    public static Assembly GetDevartPostgreSqlAssembly()
    {
        return DevartPostgreSqlAssembly ?? (DevartPostgreSqlAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "Devart.Data.PostgreSql"));
    }

    public static Assembly OracleDataAccessAssembly;

    public static Assembly GetOracleDataAccessAssembly()
    {
        // Unlike most getters here, this uses FirstOrDefault, so when several loaded assemblies
        // share the name the first one GetAssemblies lists is returned instead of an exception.
        return OracleDataAccessAssembly ?? (OracleDataAccessAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Oracle.DataAccess"));
    }

    public static Assembly OracleManagedDataAccessAssembly;

    public static Assembly GetOracleManagedDataAccessAssembly()
    {
        return OracleManagedDataAccessAssembly ?? (OracleManagedDataAccessAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Oracle.ManagedDataAccess"));
    }

    public static Assembly DevartOracleAssembly;

    public static Assembly GetDevartOracleAssembly()
    {
        // Back to SingleOrDefault, so two loaded copies of this name make the lookup throw rather
        // than pick one.
        return DevartOracleAssembly ?? (DevartOracleAssembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == "Devart.Data.Oracle"));
    }
}
