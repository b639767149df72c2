/*
 * Code-behind for a WPF view control; its constructor only builds the XAML-defined content through
 * InitializeComponent and adds no further logic.
 */
using System.Windows;
using System.Windows.Controls;
using Raldero.Components.UI;
using Priletra.Connect.Core.Tokens;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for VorgangWiedervorlageViewControl.xaml
    /// </summary>
    public partial class VorgangWiedervorlageViewControl
    {
        public VorgangWiedervorlageViewControl()
        {
            InitializeComponent();
        }
    }
}
