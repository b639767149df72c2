/*
 * Wraps the DevExpress themed window as a tool-style dialog whose button commands are given at
 * construction.
 */
using DevExpress.Xpf.Core;
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Windows
{
    public class ThemedDialogWindow : ThemedWindow
    {
        #region Variables
        private DevExpress.Mvvm.UICommand[] DialogCommands;
        #endregion

        public ThemedDialogWindow() : base() { }
        public ThemedDialogWindow(string title, object content)
            : base(title, content) { }

        public ThemedDialogWindow(string title, DevExpress.Mvvm.UICommand[] commands)
            : base(title, commands)
        {
            DialogCommands = commands;
            this.WindowStyle = WindowStyle.ToolWindow;
        }


        /// <summary>
        /// Shows the window modally with the stored commands and returns the window's
        /// DialogButtonCommandResult.
        /// </summary>
        public new DevExpress.Mvvm.UICommand ShowDialogWindow()
        {
            DevExpress.Mvvm.UICommand lResult = base.ShowDialog(DialogCommands);
            return DialogButtonCommandResult;
        }

    }
}
