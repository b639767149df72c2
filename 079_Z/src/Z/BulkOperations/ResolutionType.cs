namespace Z.BulkOperations
{
    /// <summary>Represents a ResolutionType.</summary>
    public enum ResolutionType
    {
        /// <summary>Auto detect the best resolution.</summary>
        Smart,

        /// <summary>Use temporary table.</summary>
        TemporaryTable,

        /// <summary>Use working (option 'options.TemporaryTable.UseWorkingTable') table.</summary>
        WorkingTable
    }
}
