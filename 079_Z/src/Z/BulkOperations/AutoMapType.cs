/*
 * Public enum choosing automatic mapping by name, ordinal or indexer name, with explicit values 0
 * to 2.
 */
using System.Reflection.Emit;
using Z.Expressions;
using Z.BulkOperations.Internal;
using System.Runtime.CompilerServices;
using Core.ExpressionVisitors;

namespace Z.BulkOperations
{
    public enum AutoMapType
    {
        ByName = 0,
        ByOrdinal = 1,
        ByIndexerName = 2
    }
}
