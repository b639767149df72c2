/*
 * Code-behind for a XAML view that only loads its markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Faktura
{
    public partial class ContractSyncView : UserControl
    {
        public ContractSyncView()
        {
            InitializeComponent();
        }
    }
}
