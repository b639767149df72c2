/*
 * None sits at 8 in the middle of the list, so the default value 0 is ColumnsCollection, not None.
 */
namespace Raldero.Components.GridControl
{
    public enum LayoutChangedType
    {
        ColumnsCollection,
        FilerChanged,
        SortingChanged,
        FormatConditionChanged,
        ColumnGroupIndex,
        ColumnVisibleIndex,
        ColumnWidth,
        ColumnVisible,
        None,
        GroupSummaryChanged,
        TotalSummaryChanged
    }
}
