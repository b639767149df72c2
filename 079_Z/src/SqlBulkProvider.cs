/*
 * Connects the bulk-operation base provider to concrete parts: SqliteMicrosoftWriter loads the
 * table schema, OperationPlanner plans the work and SqlBulkExecutor runs it. Each step works on
 * the base class's subject. PlanOperations returns the BulkContext list, and ApplyOperations
 * passes that list to the executor's Execute.
 */
using System.Collections.Generic;
using System.Data.Common;

using Z.BulkOperations;
using Z.BulkOperations.Internal.InformationSchema;

using Table = Z.BulkOperations.Internal.InformationSchema.Table;

/// <summary>
/// A SQL Server bulk provider.
/// </summary>
/// <seealso cref="BulkProviderBase" />
internal class SqlBulkProvider : BulkProviderBase
{
    private readonly SqlBulkExecutor connectionBase = new SqlBulkExecutor();
    private readonly OperationPlanner loader = new OperationPlanner();

    /// <inheritdoc />
    internal override Table GetTableSchema()
    {
        return SqliteMicrosoftWriter.LoadTable(true, subject);
    }

    /// <inheritdoc />
    internal override string BuildCacheKey()
    {
        // A connection scope is opened only to read the data source and database names, and it is
        // disposed once the key is built.
        using (var a = new AlternateConnectionInitializer(subject))
        {
            DbConnection connection = a.Connection;
            // The key has the form "TypeName;DataSource.Database.NameWithSchema", so the same
            // table name on different servers or databases yields different keys.
            return GetType().FullName + ";" + connection.DataSource + "." + connection.Database + "." + subject.Context.NameWithSchema;
        }
    }

    /// <inheritdoc />
    internal override BulkExecutor Executor
    {
        get { return connectionBase; }
    }

    /// <inheritdoc />
    internal override List<BulkContext> PlanOperations()
    {
        return loader.Execute(subject);
    }

    /// <inheritdoc />
    internal override void ApplyOperations(List<BulkContext> contexts)
    {
        connectionBase.Execute(contexts);
    }
}
