namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// A self hierarchy list column mapping.
    /// </summary>
    public class SelfHierarchyListColumnMapping
    {
        /// <summary>
        /// Gets or sets the name of the column.
        /// </summary>
        /// <value>
        /// The name of the column.
        /// </value>
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the name of the recursive column.
        /// </summary>
        /// <value>
        /// The name of the recursive column.
        /// </value>
        public string RecursiveColumnName { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelfHierarchyListColumnMapping"/> class.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="recursiveColumnName">Name of the recursive column.</param>
        public SelfHierarchyListColumnMapping(string columnName, string recursiveColumnName)
        {
            // ColumnName belongs to the row already in the hierarchy and RecursiveColumnName to
            // the next row joined to it. InverseMapping swaps these two roles.
            ColumnName = columnName;
            RecursiveColumnName = recursiveColumnName;
        }
    }
}
