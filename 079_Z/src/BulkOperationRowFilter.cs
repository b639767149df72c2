/*
 * Decides whether a bulk operation has any column work to apply. Merge and synchronize operations
 * flagged to ignore updates are rejected at once; otherwise the context's column mapping states
 * are scanned until one qualifies.
 */
using System.Linq;
using Z.BulkOperations;

internal class BulkOperationRowFilter
{
    public static bool HasAnyRowToApply(BulkContext context)
    {
        BulkOperation operation = context.Operation;

        if (operation.IgnoreOnMergeUpdate && operation.ActionType == BulkOperationActionType.Merge)
        {
            return false;
        }

        if (operation.SynchronizeIgnoreUpdate && operation.ActionType == BulkOperationActionType.Synchronize)
        {
            return false;
        }

        // Any stops at the first qualifying column, and an empty list of states yields false.
        return operation.Context.ColumnMappingStates.Any(column => IsRowApplicable(operation, column));
    }

    private static bool IsRowApplicable(BulkOperation operation, ColumnMappingState column)
    {
        if (operation.ActionType == BulkOperationActionType.Merge && !column.IsSkipped)
        {
            return true;
        }

        if (operation.ActionType == BulkOperationActionType.Synchronize)
        {
            return !column.IsGenerated;
        }

        // Action types other than merge or synchronize never qualify, so for them HasAnyRowToApply
        // always returns false.
        return false;
    }
}
