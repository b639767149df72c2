/*
 * Builds a fresh command planner for each bulk operation and returns its list of contexts.
 * Parallel execution is turned off, direct copy is allowed, and the working-table check is kept.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using Z.BulkOperations.Internal.InformationSchema;

internal class OperationExecutor
{
    public List<BulkContext> Execute(Z.BulkOperations.BulkOperation bulkOperation)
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
