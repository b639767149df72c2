/*
 * Code-behind for a XAML dialog view that only loads its markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Faktura
{
    public partial class ChooseTransformDialogView : UserControl
    {
        public ChooseTransformDialogView()
        {
            InitializeComponent();
        }
    }
}
