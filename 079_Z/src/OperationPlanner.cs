/*
 * Plans a bulk operation by passing it to a new BulkCommandPlanner, with disableDirectCopy,
 * disableParallel and skipWorkingTableCheck all false, and returning the planner's BulkContext
 * list.
 */
using System.Collections.Generic;

using Z.BulkOperations;

internal class OperationPlanner
{
    public List<BulkContext> Execute(BulkOperation bulkOperation)
    {
        return new BulkCommandPlanner
                   {
                       operation = bulkOperation,
                       disableDirectCopy = false,
                       disableParallel = false,
                       skipWorkingTableCheck = false
                   }.Execute();
    }
}
