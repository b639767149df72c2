/*
 * Loads the main window's XAML, then sets a new AppWindowViewModel as the data context its
 * bindings resolve against.
 */
using System.Windows;

namespace Raldero.Update.Client.AppWindow
{
    /// <summary>
    /// Interaction logic for AppWindowControl.xaml
    /// </summary>
    public partial class AppWindowControl : Window
    {
        public AppWindowControl()
        {
            InitializeComponent();
            DataContext = new AppWindowViewModel();
        }
    }
}
