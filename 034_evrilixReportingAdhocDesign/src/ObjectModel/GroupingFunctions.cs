using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
    /// <summary>
    /// <= ALPS 28.3: Do not use, will be removed in v31
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public enum GroupingFunctions
    {
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        None = 0,
        /// <summary>
        /// Grouping modes start at 100, kept apart from None.
        /// </summary>
        Date_ByYear = 100,
        Date_ByQuarter = 101,
        Date_ByDayOfWeek = 102
    }
}
