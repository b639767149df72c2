/*
 * A dock panel whose content and bindings all come from its XAML; this code only loads that
 * markup.
 */
using System.Windows.Controls;

namespace Raldero.Update.Client.AppWindow.Views
{
    /// <summary>
    /// Interaction logic for ContentAvailableView.xaml
    /// </summary>
    public partial class ContentAvailableView : DockPanel
    {
        public ContentAvailableView()
        {
            InitializeComponent();
        }
    }
}
