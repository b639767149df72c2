/*
 * Attaches to a grid and keeps its GridTimeUnitColumn instances and format conditions consistent
 * when the unit is switched or a saved layout is loaded. A shared static command parses a column
 * and a unit from its parameter list and switches either that one column or, if the grid opts in,
 * every time-unit column. Before a layout loads, the behavior hooks each time-unit column's
 * property deserialization and reads back the saved unit. When deserializing ends, it retargets
 * format conditions and unhooks the columns. After any unit change, format conditions written
 * against any of a column's unit fields are moved to the field the column currently shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Grid;
using Raldero.Types.Enums;

namespace Raldero.Components.GridControl
{
    public class GridTimeUnitColumnsBehavior : DevExpress.Mvvm.UI.Interactivity.Behavior<DevExpress.Xpf.Grid.GridControl>
    {
        /// <summary>
        /// Holds the columns hooked for the current layout load, so that exactly those columns can
        /// be unhooked afterwards.
        /// </summary>
        private readonly HashSet<GridTimeUnitColumn> restoringColumns = new();

        /// <summary>
        /// Static and shared by all grids; the command finds the grid through the column it is
        /// given.
        /// </summary>
        public static ICommand ChangeUnitCommand { get; } = new DelegateCommand<IEnumerable>(ExecuteChangeUnit, CanExecuteChangeUnit);

        public bool ChangeAllColumns { get; set; }

        private static bool TryGetParameters(IEnumerable parameter, out GridTimeUnitColumn column, out AufwandEinheiten unit)
        {
            // The parameter is a list such as a column followed by "MIN"; a null list is treated
            // as empty.
            var values = parameter?.Cast<object>().ToArray() ?? Array.Empty<object>();
            column = values.OfType<GridTimeUnitColumn>().FirstOrDefault();
            var unitValue = values.FirstOrDefault(x => x is AufwandEinheiten or string);
            // The unit text is parsed case-insensitively. The command is enabled only when a
            // column is present and that column has a field configured for the unit.
            return Enum.TryParse(unitValue?.ToString(), true, out unit) && column?.CanChangeUnit(unit) == true;
        }

        private static bool CanExecuteChangeUnit(IEnumerable parameter) =>
            TryGetParameters(parameter, out _, out _);

        private static void ExecuteChangeUnit(IEnumerable parameter)
        {
            if (!TryGetParameters(parameter, out var column, out var unit))
                return;

            var grid = column.View?.DataControl as DevExpress.Xpf.Grid.GridControl;
            // Switches all time-unit columns when any behavior attached to the column's grid has
            // ChangeAllColumns set.
            var allColumns = grid != null && Interaction.GetBehaviors(grid).OfType<GridTimeUnitColumnsBehavior>().Any(x => x.ChangeAllColumns);
            var columns = allColumns ? grid.Columns.OfType<GridTimeUnitColumn>() : new[] { column };

            foreach (var gridColumn in columns)
            {
                // In all-columns mode, columns with no field for the unit keep their current unit
                // instead of throwing.
                if (gridColumn.CanChangeUnit(unit))
                    gridColumn.ChangeUnit(unit);
            }

            if (grid != null)
                UpdateFormatConditions(grid);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.AddHandler(DXSerializer.BeforeLoadLayoutEvent, new BeforeLoadLayoutEventHandler(OnBeforeLoadLayout));
            AssociatedObject.AddHandler(DXSerializer.EndDeserializingEvent, new EndDeserializingEventHandler(OnEndDeserializing));
        }

        protected override void OnDetaching()
        {
            DetachColumns();
            AssociatedObject.RemoveHandler(DXSerializer.BeforeLoadLayoutEvent, new BeforeLoadLayoutEventHandler(OnBeforeLoadLayout));
            AssociatedObject.RemoveHandler(DXSerializer.EndDeserializingEvent, new EndDeserializingEventHandler(OnEndDeserializing));
            base.OnDetaching();
        }

        private void OnBeforeLoadLayout(object sender, BeforeLoadLayoutEventArgs e)
        {
            // Removes hooks left over from an earlier load that never reached EndDeserializing.
            DetachColumns();
            foreach (var column in AssociatedObject.Columns.OfType<GridTimeUnitColumn>())
            {
                restoringColumns.Add(column);
                // handledEventsToo is true because the column's own handler marks the
                // unbound-expression property as handled, and this handler must still see it.
                column.AddHandler(DXSerializer.DeserializePropertyEvent, new XtraPropertyInfoEventHandler(OnDeserializeColumnProperty), true);
            }
        }

        private void OnDeserializeColumnProperty(object sender, XtraPropertyInfoEventArgs e)
        {
            if (e.DependencyProperty != ColumnBase.UnboundExpressionProperty)
                return;

            if (sender is not GridTimeUnitColumn column)
                return;

            // The saved unbound-expression value is read as a unit name; if it parses and the
            // column has a field for it, the column switches to that unit.
            if (Enum.TryParse(e.Info.Value?.ToString(), true, out AufwandEinheiten unit) && column.CanChangeUnit(unit))
                column.ChangeUnit(unit);
        }

        private void OnEndDeserializing(object sender, EndDeserializingEventArgs e)
        {
            UpdateFormatConditions(AssociatedObject);
            // Unhooks the columns only after format conditions are remapped, so the next load
            // starts with an empty set.
            DetachColumns();
        }

        private void DetachColumns()
        {
            foreach (var column in restoringColumns)
                column.RemoveHandler(DXSerializer.DeserializePropertyEvent, new XtraPropertyInfoEventHandler(OnDeserializeColumnProperty));
            restoringColumns.Clear();
        }

        internal static void UpdateFormatConditions(DevExpress.Xpf.Grid.GridControl grid)
        {
            // Only TreeListView and TableView are handled; with any other view, the method does
            // nothing.
            var formatConditions = grid.View switch
            {
                TreeListView treeView => treeView.FormatConditions,
                TableView tableView => tableView.FormatConditions,
                _ => null
            };
            if (formatConditions == null)
                return;

            // Maps every configured unit field of each column to that column's current FieldName.
            // If two columns share a field name, the column later in Columns wins.
            var mapping = new Dictionary<string, string>();
            foreach (var column in grid.Columns.OfType<GridTimeUnitColumn>())
            {
                foreach (var fieldName in new[] { column.MinutesFieldName, column.HoursFieldName, column.TeachingUnitsFieldName })
                {
                    if (!string.IsNullOrEmpty(fieldName))
                        mapping[fieldName] = column.FieldName;
                }
            }

            foreach (var condition in formatConditions)
            {
                // For example, with HoursFieldName "Std", MinutesFieldName "Min" and unit MIN, a
                // condition on "Std" is moved to "Min".
                if (condition.FieldName != null && mapping.TryGetValue(condition.FieldName, out var currentFieldName))
                    condition.FieldName = currentFieldName;
            }
        }
    }
}
