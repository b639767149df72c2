/*
 * Defines routed commands for common grid actions, together with the handlers that run them.
 * RegisterClassCommandBindings must run before these commands can reach a grid. Each handler takes
 * the target grid from the command parameter, not from the sender, so callers pass the GridControl
 * as CommandParameter. With any other parameter, every command except ShowColumnChooser is
 * disabled, and executing any of them does nothing.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Raldero.Components.GridControl
{
    public class GridCommands
    {
        /// <summary>Gets the command to show the column chooser.</summary>
        /// <value>The show column chooser command.</value>
        /// <para name="xaml">{b:Static fmvp:GridCommands.ShowColumnChooser}</para>
        /// <para name="csharp">GridCommands.ShowColumnChooser</para>
        /// <returns>A <see cref="RoutedCommand"/> object.</returns>
        public static RoutedCommand ShowColumnChooser = new RoutedCommand("ShowColumnChooser", typeof(GridCommands));

        /// <summary>Gets the command to export data.</summary>
        /// <value>The export command.</value>
        /// <para name="xaml">{b:Static fmvp:GridCommands.Export}</para>
        /// <para name="csharp">GridCommands.Export</para>
        /// <returns>A <see cref="RoutedCommand"/> object.</returns>
        public static RoutedCommand Export = new RoutedCommand("Export", typeof(GridCommands));

        /// <summary>Gets the command to save settings.</summary>
        /// <value>The save settings command.</value>
        /// <para name="xaml">{b:Static fmvp:GridCommands.SaveSettings}</para>
        /// <para name="csharp">GridCommands.SaveSettings</para>
        /// <returns>A <see cref="RoutedCommand"/> object.</returns>
        public static RoutedCommand SaveSettings = new RoutedCommand("SaveSettings", typeof(GridCommands));

        /// <summary>Gets the command to restore default settings.</summary>
        /// <value>The restore settings command.</value>
        /// <para name="xaml">{b:Static fmvp:GridCommands.DefaultSettings}</para>
        /// <para name="csharp">GridCommands.DefaultSettings</para>
        /// <returns>A <see cref="RoutedCommand"/> object.</returns>
        public static RoutedCommand DefaultSettings = new RoutedCommand("DefaultSettings", typeof(GridCommands));

        /// <summary>Gets the command to select all.</summary>
        /// <value>The select all command.</value>
        /// <para name="xaml">{b:Static fmvp:GridCommands.SelectAll}</para>
        /// <para name="csharp">GridCommands.SelectAll</para>
        /// <returns>A <see cref="RoutedCommand"/> object.</returns>
        public static RoutedCommand SelectAll = new RoutedCommand("SelectAll", typeof(GridCommands));

        /// <summary>Gets the command to unselect all.</summary>
        /// <value>The unselect all command.</value>
        /// <para name="xaml">{b:Static fmvp:GridCommands.UnselectAll}</para>
        /// <para name="csharp">GridCommands.UnselectAll</para>
        /// <returns>A <see cref="RoutedCommand"/> object.</returns>
        public static RoutedCommand UnselectAll = new RoutedCommand("UnselectAll", typeof(GridCommands));

        /// <summary>Gets the command to invert selection.</summary>
        /// <value>The selection invert command.</value>
        /// <para name="xaml">{b:Static fmvp:GridCommands.SelectionInvert}</para>
        /// <para name="csharp">GridCommands.SelectionInvert</para>
        /// <returns>A <see cref="RoutedCommand"/> object.</returns>
        public static RoutedCommand SelectionInvert = new RoutedCommand("SelectionInvert", typeof(GridCommands));

        static void ShowColumnChooserCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            GridControl grid = e.Parameter as GridControl;
            // The command is enabled while the column chooser is hidden. A parameter that is not a
            // grid also leaves it enabled, because the null chain falls back to false and is then
            // negated.
            e.CanExecute = !(grid?.View?.IsColumnChooserVisible ?? false);
        }

        static void ShowColumnChooserExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            GridControl grid = e.Parameter as GridControl;
            // A grid with no View ignores the command.
            grid?.View?.ShowColumnChooser();
        }

        static void ExportCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            GridControl grid = e.Parameter as GridControl;
            // Export needs at least one visible row, and a missing grid counts as having none.
            e.CanExecute = grid?.HasVisibleRows ?? false;
        }

        static void ExportExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            GridControl grid = e.Parameter as GridControl;
            grid?.ExportGrid(null);
        }

        static void SaveSettingsCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            GridControl grid = e.Parameter as GridControl;
            if(grid is object)
            {
                // All three conditions must hold. For example, an empty Settings string disables
                // saving even on a loaded grid that allows it.
                e.CanExecute = grid.IsLoaded && grid.AllowSaveSettings && !string.IsNullOrEmpty(grid.Settings);
            }
            else
            {
                e.CanExecute = false;
            }
        }

        static void SaveSettingsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            GridControl grid = e.Parameter as GridControl;
            grid?.SaveSettings();
        }

        static void DefaultSettingsCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            GridControl grid = e.Parameter as GridControl;
            if (grid is object)
            {
                // Unlike saving, restoring defaults is also enabled when only InitialSettings is
                // non-empty, for example when Settings is empty but InitialSettings is set.
                e.CanExecute = grid.IsLoaded && grid.AllowSaveSettings && (!string.IsNullOrEmpty(grid?.Settings) || !string.IsNullOrEmpty(grid?.InitialSettings));
            }
            else
            {
                e.CanExecute = false;
            }
        }

        static void DefaultSettingsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            GridControl grid = e.Parameter as GridControl;
            grid?.RestoreDefaultSettings(false);
        }

        /// <summary>
        /// Shared can-execute check for the three selection commands. It enables them whenever the
        /// parameter is a grid, whatever the rows or the current selection.
        /// </summary>
        static void CanExecuteIfIsGridControl(object sender, CanExecuteRoutedEventArgs e)
        {
            GridControl grid = e.Parameter as GridControl;
            e.CanExecute = grid != null;
        }

        static void SelectAllExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            GridControl grid = e.Parameter as GridControl;
            grid?.SelectAll();
        }

        static void UnselectAllExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            GridControl grid = e.Parameter as GridControl;
            grid?.UnselectAll();
        }

        static void SelectionInvertExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            GridControl grid = e.Parameter as GridControl;
            if (grid == null) return;
            // Inversion remembers the selected handles, selects everything, then unselects the
            // remembered ones. BeginSelection and EndSelection wrap these steps so they are
            // batched.
            grid.BeginSelection();
            // The handles must be captured before SelectAll replaces the selection. For example,
            // with rows 0 to 3 and rows 0 and 2 selected, SelectAll selects all four, removing 0
            // and 2 leaves 1 and 3 selected.
            int[] iSelectedIndexes = grid.GetSelectedRowHandles();
            grid.SelectAll();
            foreach (var selectedIndex in iSelectedIndexes)
            {
                grid.UnselectItem(selectedIndex);
            }
            grid.EndSelection();
        }

        public static void RegisterClassCommandBindings()
        {
            // The bindings are registered on the GridControl class, so every instance handles
            // these commands when they are routed to it, including grids created after this call.
            // Calling this more than once adds the bindings again.
            var Ownertype = typeof(GridControl);
            CommandManager.RegisterClassCommandBinding(Ownertype, new CommandBinding(ShowColumnChooser, ShowColumnChooserExecuted, ShowColumnChooserCanExecute));
            CommandManager.RegisterClassCommandBinding(Ownertype, new CommandBinding(Export, ExportExecuted, ExportCanExecute));
            CommandManager.RegisterClassCommandBinding(Ownertype, new CommandBinding(SaveSettings, SaveSettingsExecuted, SaveSettingsCanExecute));
            CommandManager.RegisterClassCommandBinding(Ownertype, new CommandBinding(DefaultSettings, DefaultSettingsExecuted, DefaultSettingsCanExecute));
            CommandManager.RegisterClassCommandBinding(Ownertype, new CommandBinding(SelectAll, SelectAllExecuted, CanExecuteIfIsGridControl));
            CommandManager.RegisterClassCommandBinding(Ownertype, new CommandBinding(UnselectAll, UnselectAllExecuted, CanExecuteIfIsGridControl));
            CommandManager.RegisterClassCommandBinding(Ownertype, new CommandBinding(SelectionInvert, SelectionInvertExecuted, CanExecuteIfIsGridControl));
        }
    }
}
