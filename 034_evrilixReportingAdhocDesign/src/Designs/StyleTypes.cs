using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.Designs
{
    /// <summary>
    /// <= ALPS 28.3: Do not use, will be removed in v31
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public enum StyleTypes
    {
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        Title,
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        TableHeader,
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        TableFooter,
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        TableDataLine,
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        TableGroupHeader,
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        TableGroupFooter,
        /// <summary>
        /// <= ALPS 28.3: Do not use, will be removed in v31
        /// </summary>
        PageFooter
    }
}
