namespace Z.BulkOperations
{
    /// <summary>Represents a InternalTransactionType.</summary>
    public enum InternalTransactionType
    {
        /// <summary>Not wrapped around another inner transaction.</summary>
        None,

        /// <summary>By Operation = a new transaction for each operation.</summary>
        ByOperation,

        /// <summary>By Batch = a new transaction for each batch, even between parallel batch.</summary>
        ByBatch,

        /// <summary>By Thread = a new transaction for each parallel batch.</summary>
        ByThread
    }
}
