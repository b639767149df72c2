/*
 * Code-behind for a WPF user control whose constructor only loads its XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

using Raldero.Components.UI;

namespace Priletra.life.Content.Orga.IxraLix.Views.Editing
{
    public partial class SportartEditView : System.Windows.Controls.UserControl
    {
        public SportartEditView()
        {
            InitializeComponent();
        }
    }
}
