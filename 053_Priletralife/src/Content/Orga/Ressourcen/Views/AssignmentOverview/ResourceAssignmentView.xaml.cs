/*
 * Code-behind for a user control with no logic of its own; the constructor only builds it from its
 * XAML layout.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Orga.Ressourcen.Views.AssignmentOverview
{
    /// <summary>
    /// Interaction logic for ResourceAssignmentView.xaml
    /// </summary>
    public partial class ResourceAssignmentView : UserControl
    {
        public ResourceAssignmentView()
        {
            InitializeComponent();
        }
    }
}
