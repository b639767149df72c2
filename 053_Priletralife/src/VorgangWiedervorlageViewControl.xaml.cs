using System.Windows;
using System.Windows.Controls;
using seltania.controlsWPF.DataGrid.Filter;
using Raldero.Components.UI;
using Priletra.Connect.Core.Tokens;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for VorgangWiedervorlageViewControl.xaml
    /// </summary>
    public partial class VorgangWiedervorlageViewControl
    {
        /// <summary>
        /// No logic beyond the generated initialisation.
        /// </summary>
        public VorgangWiedervorlageViewControl()
        {
            InitializeComponent();
        }
    }
}
