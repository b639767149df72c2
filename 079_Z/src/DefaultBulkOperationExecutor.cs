/// <summary>
/// Hands the bulk operation to a new BulkCommandPlanner with direct copy allowed, parallel disabled
/// and the working-table check skipped, then returns the planner's list of contexts.
/// </summary>
internal class DefaultBulkOperationExecutor
{
    public virtual System.Collections.Generic.List<BulkContext> Execute(Z.BulkOperations.BulkOperation bulkOperation)
    {
        return(new BulkCommandPlanner
        {
            operation = bulkOperation,
            disableDirectCopy = false,
            disableParallel = true,
            skipWorkingTableCheck = true
        }).Execute();
    }
}
