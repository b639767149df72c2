/*
 * Code-behind for an edit view that only builds its XAML-defined component tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    public partial class AuftragBamfUnterbrechungEditView : UserControl
    {
        public AuftragBamfUnterbrechungEditView()
        {
            InitializeComponent();
        }
    }
}
