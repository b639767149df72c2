using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
    /// <summary>
    /// <= ALPS 28.3: Do not use, will be removed in v31
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public enum AggregateFunctions
    {
        /// <summary>
        /// The numbers are fixed values; changing them changes what existing stored values mean.
        /// The member names are also used as formula function names.
        /// </summary>
        Avg = 1,
        Count = 2,
        Maximum = 3,
        Median = 4,
        Minimum = 5,
        StdDeviation = 6,
        Sum = 7,
        Variance = 8
    }

    /// <summary>
    /// <= ALPS 28.3: Do not use, will be removed in v31
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public enum ChartAggregateFunctions
    {
        Count,
        DistinctCount,
        Sum,
        First,
        ArithmeticAverage,
        GeometricAverage,
        Median,
        Mode,
        Maximum,
        Minimum,
        Variance,
        StdDeviation
    }
}
