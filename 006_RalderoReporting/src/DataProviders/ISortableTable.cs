/*
 * Exposes a table's sort direction and its optional sort column, both settable internally.
 */
using evrilix.Reporting.DataProviders;
using System.ComponentModel;

namespace Raldero.Reporting.DataProviders {
    interface ISortableTable {
        internal ListSortDirection SortDirection { get; set; }
        internal ITableColumn? SortColumn { get; set; }
    }
}
