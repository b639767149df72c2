/*
 * Decides whether a column mapping is kept for an insert, merge or synchronize, based on the
 * action type and the column's flags.
 */
using System;
using Z.BulkOperations.Internal;

namespace Z.BulkOperations
{
	public partial class BulkOperation : IDisposable
	{
		private bool ShouldIncludeRow(ColumnMappingState i)
		{
			// A matching flag or ignore setting keeps the column only if it is an identity.
			if ((ActionType == BulkOperationActionType.Insert && (i.IsNotNull || (i.Mapping != null && i.Mapping.IgnoreOnInsert)))
				|| (ActionType == BulkOperationActionType.Merge && (i.IsIncluded || (i.Mapping != null && i.Mapping.IgnoreOnMergeInsert)))
				|| (ActionType == BulkOperationActionType.Synchronize && (i.IsKey || (i.Mapping != null && i.Mapping.IgnoreOnSynchronizeInsert)))
			)
				return i.IsIdentity || i.SchemaColumn != null && i.SchemaColumn.IsIdentity;

			// Every other case keeps it.
			return true;
		}
	}
}
