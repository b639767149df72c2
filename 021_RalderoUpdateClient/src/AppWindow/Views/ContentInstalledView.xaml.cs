/*
 * A dock panel defined entirely in XAML; the constructor only loads the markup and its bindings.
 */
using System.Windows.Controls;

namespace Raldero.Update.Client.AppWindow.Views
{
    /// <summary>
    /// Interaction logic for ContentInstalledView.xaml
    /// </summary>
    public partial class ContentInstalledView : DockPanel
    {
        public ContentInstalledView()
        {
            InitializeComponent();
        }
    }
}
