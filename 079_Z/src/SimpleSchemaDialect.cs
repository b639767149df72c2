/*
 * Specialises the backtick dialect to open connections through FactoryConnectionInit and to read
 * columns from the provider's schema table instead of INFORMATION_SCHEMA. Planning goes through
 * BulkOperationRunner and execution through TableLockExecutor.
 */
using System.Collections.Generic;
using Z.BulkOperations.Internal.InformationSchema;

internal class SimpleSchemaDialect : BacktickDialect
{
    private readonly TableLockExecutor lockExecutor = new TableLockExecutor();
    private readonly BulkOperationRunner operationRunner = new BulkOperationRunner();

    internal override Table QueryTableColumnInformation()
    {
        var table = new Table() { Name = CurrentOperation.Context.DestinationTableName };

        using (var con = new FactoryConnectionInit(CurrentOperation))
        {
            // Passing true selects the KeyInfo schema-table path in LoadColumns.
            LoadColumns(con, table, true);
        }

        return table;
    }

    internal override string GetTableName()
    {
        using (var con = new FactoryConnectionInit(CurrentOperation))
        {
            var connection = con.Connection;
            return GetType().FullName + ";" + connection.DataSource + "." + connection.Database + "." + CurrentOperation.Context.DestinationTableName;
        }
    }

    /// <summary>
    /// Context and SetSubsetItems both use lockExecutor, so the inherited writer is bypassed.
    /// </summary>
    internal override BulkExecutor Context => lockExecutor;

    internal override List<BulkContext> GetSubsetItems()
    {
        return operationRunner.Execute(CurrentOperation);
    }

    internal override void SetSubsetItems(List<BulkContext> items)
    {
        lockExecutor.Execute(items);
    }
}
