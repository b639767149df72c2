/*
 * Adds a configured list of extra columns to the DevExpress grid it is attached to. Attaching
 * hooks the grid's Loaded event. Both loading and a switch of AllowAddColumns to true call
 * EnsureColumns, which passes Columns to ApplyColumns unless AllowAddColumns is false.
 * ApplyColumns numbers the columns from VisibleStartIndex and inserts those the grid lacks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;

namespace Raldero.Components.GridControl
{
    public class AdditionalColumnsBehavior: Behavior<global::DevExpress.Xpf.Grid.GridControl>
    {
        public static readonly DependencyProperty ColumnsProperty =
            DependencyProperty.Register("Columns", typeof(List<GridColumn>), typeof(AdditionalColumnsBehavior), new PropertyMetadata(null));
        
        public static readonly DependencyProperty AllowAddColumnsProperty =
            DependencyProperty.Register("AllowAddColumns", typeof(bool), typeof(AdditionalColumnsBehavior), new PropertyMetadata(true, OnAllowAddColumnsChanged));
        readonly System.Threading.Lock GridLock = new();

        /// <summary>
        /// Gives each instance its own list, since the registered default is null.
        /// </summary>
        public AdditionalColumnsBehavior()
        {
            Columns = new();
        }

        public int VisibleStartIndex { get; set; }

        public List<GridColumn> Columns
        {
            get => (List<GridColumn>)GetValue(ColumnsProperty);
            set => SetValue(ColumnsProperty, value);
        }

        static void OnAllowAddColumnsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var nval = e.NewValue;
            // Only a change to true adds columns; setting false leaves added columns in the grid.
            if (nval is bool bv && bv == true)
            {
                var selfAsBehavior = (AdditionalColumnsBehavior)d;
                selfAsBehavior.EnsureColumns();
            }
        }

        public bool AllowAddColumns
        {
            get => (bool)GetValue(AllowAddColumnsProperty);
            set => SetValue(AllowAddColumnsProperty, value);
        }

        void ApplyColumns(IList<GridColumn> columns)
        {
            using var locker = GridLock.EnterScope();

            // A negative start is clamped to zero.
            var insertIndex = VisibleStartIndex;
            if (insertIndex < 0) insertIndex = 0;

            
            // Renumbers every listed column, including ones the grid already holds.
            CorrectVisibleIndex(columns, insertIndex);
            
            // The Contains check runs per item during the loop, so a column listed twice is added
            // once.
            foreach (var col in columns.Where(x => !AssociatedObject.Columns.Contains(x)))
            {
                // VisibleIndex doubles as a position in the grid's Columns collection; past the
                // end, the column is appended.
                if (AssociatedObject.Columns.Count - 1 >= col.VisibleIndex)
                {
                    AssociatedObject.Columns.Insert(col.VisibleIndex, col);
                }
                else
                {
                    AssociatedObject.Columns.Add(col);
                }
            }
        }

        void CorrectVisibleIndex(IList<GridColumn> columns, int insertIndex)
        {
            foreach (var x in columns)
            {
                // Numbering starts one past the start index: with VisibleStartIndex 2 and three
                // columns, they get 3, 4 and 5.
                x.VisibleIndex = ++insertIndex;
            }
        }

        void EnsureColumns()
        {
            if (AllowAddColumns is false) return;

            ApplyColumns(Columns);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObjectLoaded;
           
        }

        void AssociatedObjectLoaded(object sender, RoutedEventArgs e)
        {
             EnsureColumns();
        }
    }
}
