/*
 * Each call plans the operation with a new BulkCommandPlanner, with parallel work disabled and
 * direct copy and the working-table check kept on.
 */
using System.Collections.Generic;
using Z.BulkOperations;

internal class BulkOperationRunner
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
