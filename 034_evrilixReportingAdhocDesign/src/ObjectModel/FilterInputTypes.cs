using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
    /// <summary>
    /// <= ALPS 28.3: Do not use, will be removed in v31
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public enum FilterInputTypes
    {
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        Datasource_SingleValue = 1,
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        Datasource_MultiValue = 4,
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        Manual = 2,
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        Range = 3
    }
}
