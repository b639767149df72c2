/*
 * Replaces the grid's sort order for the "Verfahrenszweig" column while that column is grouped.
 * Both values are compared as whole numbers when both parse as long, otherwise as strings.
 * OnAttached subscribes the handler and OnDetaching removes it again.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System;

namespace Priletra.life
{
    public class AuftragstypCustomSortBehaviour : Behavior<Raldero.Components.GridControl.GridControl>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.CustomColumnSort += OnCustomColumnSort;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.CustomColumnSort -= OnCustomColumnSort;
            base.OnDetaching();
        }

        private void OnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            // Ungrouped sorting, and every other column, keep the grid's default order because
            // e.Handled stays false.
            if (e.Column.FieldName == "Verfahrenszweig" && e.Column.GroupIndex >= 0)
            {
                var u = GetVzIndex(e.Value1);
                var s = GetVzIndex(e.Value2);
                long lu, ls;
                // Example: "9" and "10" both parse, so 9.CompareTo(10) gives -1 and 9 sorts first.
                // An empty value becomes "2147483647" and sorts after every smaller number. If
                // either side is non-numeric, such as "A", the texts are compared as strings
                // instead.
                e.Result = long.TryParse(u, out lu) && long.TryParse(s, out ls) ? lu.CompareTo(ls) : u.CompareTo(s);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Null or empty values become int.MaxValue as text. Numeric texts are compared as numbers,
        /// so "9" sorts before "10".
        /// </summary>
        private string GetVzIndex(object Value)
        {
            var value = ((Value == null || string.IsNullOrEmpty(Value.ToString())) ? ((object)int.MaxValue) : Value);
            if (value == null)
            {
                return null;
            }

            return value.ToString();
        }
    }
}
