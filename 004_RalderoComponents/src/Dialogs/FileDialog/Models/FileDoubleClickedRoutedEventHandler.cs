/*
 * The handler signature for the file double-click routed event, which receives
 * FileDoubleClickedRoutedEventArgs.
 */
using System.Windows;

namespace Raldero.Components.Dialogs.FileDialog.Models
{
    public delegate void FileDoubleClickedRoutedEventHandler(object sender, FileDoubleClickedRoutedEventArgs e);
}
