/*
 * Runs a new BulkCommandPlanner for each operation, with parallelism off and direct copy and
 * working-table checks active, and returns its items.
 */
using System.Collections.Generic;
using Z.BulkOperations;

internal class DialectBulkRunner
{
    public List<BulkContext> Execute(BulkOperation bulkOperation)
    {
        return new BulkCommandPlanner()
        {
            operation = bulkOperation,
            disableDirectCopy = false,
            disableParallel = true,
            skipWorkingTableCheck = false
        }.Execute();
    }
}
