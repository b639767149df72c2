namespace Z.BulkOperations
{
    /// <summary>Represents a ErrorModeType.</summary>
    public enum ErrorModeType
    {
        /// <summary>Throws an exception when an error occurs.</summary>
        ThrowException,

        /// <summary>
        /// The entire batch is cancelled when an error occurs and process continues to next batch.
        /// </summary>
        IgnoreAndContinue,

        /// <summary>
        /// The entire batch is cancelled when an error occurs, then it's re-run row by row and process continues to next batch.
        /// </summary>
        RetrySingleAndContinue
    }
}
