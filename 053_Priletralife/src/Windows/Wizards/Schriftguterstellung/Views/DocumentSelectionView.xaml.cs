/*
 * Code-behind for a user control; its constructor only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace Priletra.life.Windows.Wizards.Schriftguterstellung.Views
{
    /// <summary>
    /// Interaction logic for DocumentSelectionView.xaml
    /// </summary>
    public partial class DocumentSelectionView : UserControl
    {
        public DocumentSelectionView()
        {
            InitializeComponent();
        }
    }
}
