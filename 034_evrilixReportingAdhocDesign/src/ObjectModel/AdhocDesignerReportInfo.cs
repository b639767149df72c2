using evrilix.Reporting.AdhocDesign.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
    /// <summary>
    /// ☕Declares all tables and columns that are used in a ProjectTableItem or column definition.
    /// </summary>
    public interface IUsedIdentifierList
    {
        IEnumerable<string> TableNames { get; }
        ICollection<string> Identifiers { get; }

        void DefineUsedTable(string tableName);

        void DefineUsedIdentifier(string tableAndColumnName);

        /// <summary>
        /// Overload taking the table and the column name separately, unlike the single combined
        /// string above.
        /// </summary>
        void DefineUsedIdentifier(string tableName, string columnName);
    }
    /// <summary>
    /// ☕Enumerates the line, bar and area chart subtypes.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum LineBarAreaChartSubTypes
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 is not a named member. MultiRow through
        /// Clustered follow as 2 to 5.
        /// </summary>
        Simple = 1,
        MultiRow,
        Stacked,
        Relative,
        Clustered
    }

    /// <summary>
    /// ☕Enumerates the number formats for numeric columns.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum NumericColumnFormats
    {
        /// <summary>
        /// Numeric is 0 and so the default for an unset format.
        /// </summary>
        Numeric,
        Currency,
        Percentage
    }

    /// <summary>
    /// ☕Enumerates the different date and time formats of the page header and footer.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum PageDateFormatTypes
    {
        /// <summary>
        /// Values are implicit, 0 to 5 in this order. Inserting or reordering members changes the
        /// numbers of those after them.
        /// </summary>
        Format_DE_date_time_second,
        Format_DE_date_time,
        Format_DE_date,
        Format_EN_date_time_second,
        Format_EN_date_time,
        Format_EN_date,
    }

    /// <summary>
    /// ☕Enumerates the different page number formats of the page header and footer.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum PageNumberFormatTypes
    {
        /// <summary>
        /// Default is 0, so an unset format falls to this member.
        /// </summary>
        Default,
        Format_X_Slash_N,
        Format_Page_X_Of_N,
        Format_X,
        Format_Page_X
    }

    /// <summary>
    /// ☕Enumerates the different positions of the page header and footer.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum PageObjectPosition
    {
        /// <summary>
        /// None is 0 and is the default value. Default is 1, so an unset position differs from the
        /// default placement.
        /// </summary>
        None = 0,
        Default,
        TopLeft,
        TopCenter,
        TopRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    /// <summary>
    /// ☕Enumerates the different paragraph alignment possibilities.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum ParagraphAlignment
    {
        Left,
        Center,
        Right,
        Full
    }

    /// <summary>
    /// ☕Enumerates the tree map algorithms.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum TreeMapAlgorithms
    {
        Slices,
        /// <summary>
        /// Squares is pinned to 2 while Slices is 0, so 1 has no member. Adding a member between
        /// them does not shift Squares.
        /// </summary>
        Squares = 2
    }
}
