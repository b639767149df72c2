/*
 * Code-behind for the print settings control; the constructor only builds the visual tree defined
 * in XAML.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für ReisePrintSettingsView.xaml
    /// </summary>
    public partial class ReisePrintSettingsView : UserControl
    {
        public ReisePrintSettingsView()
        {
            InitializeComponent();
        }

    }
}
