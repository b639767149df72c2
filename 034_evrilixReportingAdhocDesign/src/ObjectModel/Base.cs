using System;
using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
    /// <summary>
    /// <= ALPS 28.3: Do not use, will be removed in v31
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public enum DbColumnTypes
    {
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        String = 1,
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        Number = 2,
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        DateTime = 3,
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        Boolean = 4,
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        Image = 5
    }

    /// <summary>
    /// <= ALPS 28.3: Do not use, will be removed in v31
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public enum DateTimeFormatterTypes
    {
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        DateTime,
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        DateOnly,
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        TimeOnly
    }
}
