/*
 * Supplies schema and execution parts for a bulk operation on its destination table. It reads
 * column metadata and builds a lookup key from the connection and the table name. Planning goes to
 * an OperationExecutor and execution to a CommandExecutor.
 */
using System.Collections.Generic;
using Z.BulkOperations.Internal.InformationSchema;

#pragma warning disable CS0618 // The type is noted with Obsolete/Error attribute

internal class TableSchemaProvider : BacktickDialect
{
    private readonly CommandExecutor commandExecutor = new CommandExecutor();
    private readonly OperationExecutor operationExecutor = new OperationExecutor();

    internal override Table GetTable()
    {
        Table table = new Table()
        {
            Name = CurrentOperation.Context.DestinationTableName
        };

        using (var connection = new FactoryConnectionInitializer(CurrentOperation))
        {
            this.LoadColumns(connection, table, true);
        }

        return table;
    }

    internal override string GetTableName()
    {
        using (var connection = new FactoryConnectionInitializer(CurrentOperation))
        {
            // For this class, with DataSource "localhost", Database "shop" and table "Orders", the
            // key is "TableSchemaProvider;localhost.shop.Orders".
            return this.GetType().FullName + ";" + connection.Connection.DataSource + "." + connection.Connection.Database + "." + CurrentOperation.Context.DestinationTableName;
        }
    }

    internal override BulkExecutor Context => this.commandExecutor;

    internal override List<BulkContext> GetSubsetItems() { return this.operationExecutor.Execute(CurrentOperation); }

    /// <summary>
    /// Runs the planned contexts on the same executor that Context returns.
    /// </summary>
    internal override void SetSubsetItems(List<BulkContext> dataReaders) => this.commandExecutor.Execute(dataReaders);
}
