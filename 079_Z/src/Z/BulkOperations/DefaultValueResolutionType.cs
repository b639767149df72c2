namespace Z.BulkOperations
{
    /// <summary>Represents a DefaultValueResolutionType.</summary>
    public enum DefaultValueResolutionType
    {
        /// <summary>The default value is resolved with the parent value is used.</summary>
        Inherit,

        /// <summary>No default value are resolved.</summary>
        None,

        /// <summary>The default value are resolved using <see langword="null" />.</summary>
        Null
    }
}
