/*
 * Defines four routed grid commands and attaches their handlers to the GridControl type. Each
 * handler takes the target grid from the command parameter, not from the sender, so callers pass
 * the grid as CommandParameter. The CanExecute handlers check the grid's state, and each Executed
 * handler makes one call on the grid.
 */
using DevExpress.Xpf.Grid;
using System.Windows.Input;

namespace seltania.controlsWPF
{
    public class GridCommands
    {
        public static RoutedCommand ShowColumnChooser = new RoutedCommand("ShowColumnChooser", typeof(GridCommands));
        public static RoutedCommand Export = new RoutedCommand("Export", typeof(GridCommands));
        public static RoutedCommand SaveSettings = new RoutedCommand("SaveSettings", typeof(GridCommands));
        public static RoutedCommand DefaultSettings = new RoutedCommand("DefaultSettings", typeof(GridCommands));

        /// <summary>
        /// Enabled only while the chooser is hidden. If the parameter is not a grid, the expression
        /// falls back to false and the command reports enabled, but Executed then does nothing.
        /// </summary>
        private static void ShowColumnChooserCanExecute(object sender, CanExecuteRoutedEventArgs e)
           => e.CanExecute = !((e.Parameter as GridControl)?.View?.IsColumnChooserVisible ?? false);

        private static void ShowColumnChooserExecuted(object sender, ExecutedRoutedEventArgs e)
            => (e.Parameter as GridControl)?.View?.ShowColumnChooser();

        /// <summary>
        /// Export is disabled when there is no grid or the grid has no visible rows.
        /// </summary>
        private static void ExportCanExecute(object sender, CanExecuteRoutedEventArgs e)
            => e.CanExecute = (e.Parameter as GridControl)?.HasVisibleRows ?? false;

        private static void ExportExecuted(object sender, ExecutedRoutedEventArgs e)
            => (e.Parameter as GridControl)?.ExportGrid(null);

        private static void SaveSettingsCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            GridControl gc = e.Parameter as GridControl;
            // The && stops at a null grid, so gc.Settings is read only when gc exists.
            e.CanExecute = (gc?.IsLoaded ?? false) && !string.IsNullOrEmpty(gc.Settings);
        }

        private static void SaveSettingsExecuted(object sender, ExecutedRoutedEventArgs e)
            => (e.Parameter as GridControl)?.SaveSettings();

        private static void DefaultSettingsCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            GridControl gc = e.Parameter as GridControl;
            // Needs a loaded grid with current or initial settings. For example, empty Settings
            // with a non-empty InitialSettings still enables the command.
            e.CanExecute = (gc?.IsLoaded ?? false)
                && (!string.IsNullOrEmpty(gc?.Settings) || !string.IsNullOrEmpty(gc?.InitialSettings));
        }

        private static void DefaultSettingsExecuted(object sender, ExecutedRoutedEventArgs e)
            => (e.Parameter as GridControl)?.RestoreDefaultSettings(false);

        /// <summary>
        /// These handlers are attached only once this method runs. Each binding targets the
        /// GridControl type, so it covers every instance.
        /// </summary>
        public static void RegisterClassCommandBindings()
        {
            var type = typeof(GridControl);
            CommandManager.RegisterClassCommandBinding(type, new CommandBinding(ShowColumnChooser, ShowColumnChooserExecuted, ShowColumnChooserCanExecute));
            CommandManager.RegisterClassCommandBinding(type, new CommandBinding(Export, ExportExecuted, ExportCanExecute));
            CommandManager.RegisterClassCommandBinding(type, new CommandBinding(SaveSettings, SaveSettingsExecuted, SaveSettingsCanExecute));
            CommandManager.RegisterClassCommandBinding(type, new CommandBinding(DefaultSettings, DefaultSettingsExecuted, DefaultSettingsCanExecute));

        }
    }
}
