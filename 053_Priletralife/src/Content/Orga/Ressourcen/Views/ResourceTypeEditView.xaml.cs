/*
 * Code-behind for a user control with no logic of its own; the constructor only builds it from its
 * XAML layout.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Orga.Ressourcen.Views
{
    /// <summary>
    /// Interaction logic for ResourceTypeEditView.xaml
    /// </summary>
    public partial class ResourceTypeEditView : UserControl
    {
        public ResourceTypeEditView()
        {
            InitializeComponent();
        }
    }
}
