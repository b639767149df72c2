using System.Windows;

namespace Raldero.Components.Dialogs.FileDialog.Models
{
    /// <summary>
    /// Provides data for the FileDoubleClicked routed event.
    /// </summary>
    public class FileDoubleClickedRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Gets or sets the path to the file that was double-clicked.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileDoubleClickedRoutedEventArgs"/> class.
        /// </summary>
        /// <param name="routedEvent">The routed event associated with this event.</param>
        /// <param name="path">The file path.</param>
        public FileDoubleClickedRoutedEventArgs(RoutedEvent routedEvent, string path) : base(routedEvent)
        {
            // Stored as given; nothing checks that the path exists or names a file.
            Path = path;
        }
    }
}
