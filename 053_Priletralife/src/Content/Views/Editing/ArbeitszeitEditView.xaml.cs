/*
 * Code-behind for a user control whose constructor only loads the layout defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Priletra.Resources;

namespace Priletra.life.Content.Views.Editing
{
    public partial class ArbeitszeitEditView : UserControl
    {
        public ArbeitszeitEditView()
        {
            InitializeComponent();
        }
    }
}
