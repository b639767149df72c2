/*
 * Plans bulk commands for an operation with direct copy, parallel execution and the working-table
 * check turned off, choosing how its temporary table is named.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

class TempTableStrategyExecutor
{
    public virtual List<BulkContext> Execute(BulkOperation bulkOperation)
    {
        // Global naming is used for SQL Azure, for permanent tables, or for encrypted columns
        // without tempdb. Every other case uses Local naming.
        var helper = new BulkCommandPlanner { operation = bulkOperation, disableDirectCopy = true, disableParallel = true, skipWorkingTableCheck = true, tempTableNameMode = bulkOperation.Context.Provider.IsSqlAzure || bulkOperation.UsePermanentTableValue || (bulkOperation.HasColumnEncryptedValue && !bulkOperation.UseTempDbForColumnEncrypted) ? TemporaryTableNameGenerationType.Global : TemporaryTableNameGenerationType.Local };

        return helper.Execute();
    }
}
