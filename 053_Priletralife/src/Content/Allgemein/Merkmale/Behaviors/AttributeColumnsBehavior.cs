/*
 * Adds grid columns for a bindable list of FilterFeldColumn entries to a DevExpress GridControl
 * and supplies their cell values. When Columns changes on an attached grid, the grid columns of
 * the old list are removed and new ones are placed from VisibleStartIndex on. If the list arrives
 * before the behavior is attached, a pending flag defers the work to OnAttached. Cell contents are
 * requested through the grid's CustomUnboundColumnData event, which asks each row for the value of
 * the column's entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using Priletra.life.Content.Allgemein.Merkmale.Interfaces;

namespace Priletra.life.Content.Allgemein.Merkmale.Behaviors {
    public class AttributeColumnsBehavior : Behavior<GridControl> {
        /// <summary>
        /// Set when Columns changes while no grid is attached; EnsureColumns consumes it once and
        /// resets it.
        /// </summary>
        private bool ApplyColumnsPending;

        /// <summary>
        /// Grid position of the first added column; negative values are treated as 0.
        /// </summary>
        public int VisibleStartIndex { get; set; }

        public static readonly DependencyProperty ColumnsProperty =
            DependencyProperty.Register("Columns", typeof(IList<FilterFeldColumn>), typeof(AttributeColumnsBehavior),
                new PropertyMetadata(null, OnColumnsChanged));



        public IList<FilterFeldColumn> Columns {
            get => (IList<FilterFeldColumn>)GetValue(ColumnsProperty);
            set => SetValue(ColumnsProperty, value);
        }

        private static void OnColumnsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var Behavior = (AttributeColumnsBehavior)d;

            if (Behavior.AssociatedObject == null) {  // Behavior not attached to a control yet, columns are applied on attach
                Behavior.ApplyColumnsPending = true;
                return;
            }

            if ((IList<FilterFeldColumn>)e.OldValue is not null)
                Behavior.ClearColumns((IList<FilterFeldColumn>)e.OldValue);

            if ((IList<FilterFeldColumn>)e.NewValue is not null)
                Behavior.ApplyColumns((IList<FilterFeldColumn>)e.NewValue);
        }

        private void ApplyColumns(IList<FilterFeldColumn> columns) {
            var InsertIndex = VisibleStartIndex;
            if (InsertIndex < 0)
                InsertIndex = 0;

            IEnumerable<GridColumn> GridColumns = CreateGridColumns(columns, InsertIndex);

            // If the grid holds more columns than InsertIndex, each new column is inserted at its
            // VisibleIndex, otherwise appended. Example: start 2, five existing columns, three new
            // ones go to 2, 3 and 4 and push the old ones back; each insert grows the count by
            // one, so the next index stays in range.
            bool ColumnsAlreadyAdded = AssociatedObject.Columns.Count > InsertIndex;
            foreach (var GridColum in GridColumns) {
                if (ColumnsAlreadyAdded)
                    AssociatedObject.Columns.Insert(GridColum.VisibleIndex, GridColum);
                else
                    AssociatedObject.Columns.Add(GridColum);
            }
        }

        /// <summary>
        /// Built lazily: a column is created and given its consecutive VisibleIndex only when the
        /// loop in ApplyColumns asks for it.
        /// </summary>
        private IEnumerable<GridColumn> CreateGridColumns(IList<FilterFeldColumn> columns, int insertIndex) {
            foreach (var Column in columns) {
                var GridColumn = Column.CreateGridColumn();
                GridColumn.VisibleIndex = insertIndex;
                yield return GridColumn;
                insertIndex++;
            }
        }

        private void ClearColumns(IList<FilterFeldColumn> oldColumns) {
            if (oldColumns is not null)
                foreach (var oldColumn in oldColumns) {
                    // A grid column belongs to an entry when its DataContext is that entry;
                    // entries without a grid column are skipped, and SingleOrDefault throws if two
                    // grid columns share one entry.
                    GridColumn gridColumn = AssociatedObject.Columns.SingleOrDefault(x => x.DataContext == oldColumn);
                    if (gridColumn is not null)
                        AssociatedObject.Columns.Remove(gridColumn);
                }
        }

        private void EnsureColumns() {
            if (ApplyColumnsPending) {
                ApplyColumnsPending = false;
                ApplyColumns(Columns);
            }
        }

        private void OnCustomUnboundColumnData(object sender, GridColumnDataEventArgs e) {
            // Rows not implementing ISupportsAttributeColumns, and columns without a
            // FilterFeldColumn as DataContext, leave e.Value untouched.
            var Row = AssociatedObject.GetRowByListIndex(e.ListSourceRowIndex) as ISupportsAttributeColumns;
            if (Row is not null) {
                var Column = e.Column.DataContext as FilterFeldColumn;
                if (Column is not null)
                    e.Value = Row.GetAttributeValue(Column);
            }
        }

        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.CustomUnboundColumnData += OnCustomUnboundColumnData;
            EnsureColumns();
        }

        protected override void OnDetaching() {
            // Only the event handler is removed; grid columns added by this behavior stay in the
            // grid.
            AssociatedObject.CustomUnboundColumnData -= OnCustomUnboundColumnData;
            base.OnDetaching();
        }
    }
}
