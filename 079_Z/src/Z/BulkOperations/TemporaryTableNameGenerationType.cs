namespace Z.BulkOperations
{
    /// <summary>Represents a TemporaryTableNameGenerationType.</summary>
    public enum TemporaryTableNameGenerationType
    {
        /// <summary>Use Guid database function.</summary>
        Guid,

        /// <summary>Use Identity to generate a new ID.</summary>
        Sequence,

        /// <summary>Use HashBytes + Guid database function. Inspired by http://stackoverflow.com/a/11032479</summary>
        HashGuid
    }
}
