/// <summary>
/// Hands the bulk operation to a new BulkCommandPlanner that is flagged as having a temporary table
/// named in Guid mode, with direct copy and parallel both disabled and the working-table check
/// kept, then returns the planner's contexts.
/// </summary>
internal class GuidTableBulkOperationExecutor
{
    public System.Collections.Generic.List<BulkContext> Execute(Z.BulkOperations.BulkOperation bulkOperation)
    {
        return(new BulkCommandPlanner
        {
            operation = bulkOperation,
            disableDirectCopy = true,
            disableParallel = true,
            skipWorkingTableCheck = false,
            hasTemporaryTable = true,
            tempTableNameMode = Z.BulkOperations.TemporaryTableNameGenerationType.Guid
        }).Execute();
    }
}
