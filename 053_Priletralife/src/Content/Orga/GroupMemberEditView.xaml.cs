/*
 * Code-behind for a WPF user control whose constructor only loads its XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Orga
{
    public partial class GroupMemberEditView : UserControl
    {
        public GroupMemberEditView()
        {
            InitializeComponent();
        }
    }
}
