/*
 * Public enum choosing between the IncludeAll and ExcludeAll audit modes.
 */
using Core.ExpressionVisitors;
using System.Linq.Expressions;
using Z.BulkOperations.Internal;

namespace Z.BulkOperations
{
    public enum AuditModeType
    {
        IncludeAll,
        ExcludeAll
    }
}
