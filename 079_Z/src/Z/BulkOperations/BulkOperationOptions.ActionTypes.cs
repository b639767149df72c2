using System.Collections.Concurrent;
using System.Transactions;
using System.Data.Common;
using Core.ExpressionVisitors;
using System.Linq.Expressions;
using Z.BulkOperations.Internal;
using Z.EntityFramework.Extensions.Core.Data;

namespace Z.BulkOperations
{
    /// <summary>
    /// Explicit values keep stored or compared numbers stable, so new kinds go at the end.
    /// </summary>
    internal enum BulkOperationActionType
    {
        Insert = 0,
        Delete = 1,
        Update = 2,
        Merge = 3,
        /// <summary>
        /// The FromQuery kinds sit apart from the row-based Insert, Delete, Update and Merge.
        /// </summary>
        DeleteFromQuery = 4,
        UpdateFromQuery = 5,
        SaveChanges = 6,
        Synchronize = 7
    }

    /// <summary>
    /// Representing the case sensitive type compare.
    /// </summary>
    public enum CaseSensitiveType
    {
        /// <summary>
        /// Sensitive case for the source and destination name.
        /// </summary>
        Sensitive,

        /// <summary>
        /// Insensitive case for the source and destination name.
        /// </summary>
        Insensitive,

        /// <summary>
        /// Insensitive case only for the source name.
        /// </summary>
        SourceInsensitive,

        /// <summary>
        /// Insensitive case only for the destination column name.
        /// </summary>
        DestinationInsensitive,
    }
}
