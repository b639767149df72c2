/*
 * Code-behind for a user control with no logic of its own; the constructor only builds it from its
 * XAML layout.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Orga.Ressourcen.Views.AssignmentOverview
{
    /// <summary>
    /// Interaction logic for PersonAssignmentView.xaml
    /// </summary>
    public partial class PersonAssignmentView : UserControl
    {
        public PersonAssignmentView()
        {
            InitializeComponent();
        }
    }
}
