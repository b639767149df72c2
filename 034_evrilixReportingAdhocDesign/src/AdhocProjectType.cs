namespace evrilix.Reporting.AdhocDesign
{
    /// <summary>
    /// Defines the actual type of an adhoc wizard AdhocProject instance
    /// </summary>
    public enum AdhocProjectType
    {
        /// <summary>
        /// Undefined adhoc wizard project type
        /// </summary>
        Unknown,
        /// <summary>
        /// Adhoc wizard project containing a simple table without subordinate tables
        /// </summary>
        SimpleTable,
        /// <summary>
        /// Adhoc wizard project containing a chart
        /// </summary>
        SimpleChart
    }

}
