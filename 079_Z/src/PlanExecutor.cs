/*
 * Plans an operation's bulk commands through BulkCommandPlanner, leaving disableDirectCopy,
 * disableParallel and skipWorkingTableCheck all false.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

class PlanExecutor
{
    public List<BulkContext> Execute(BulkOperation bulkOperation)
    {
        return new BulkCommandPlanner { operation = bulkOperation, disableDirectCopy = false, disableParallel = false, skipWorkingTableCheck = false }.Execute();
    }
}
