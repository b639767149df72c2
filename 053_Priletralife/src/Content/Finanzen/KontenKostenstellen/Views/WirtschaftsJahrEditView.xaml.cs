/*
 * Only loads the control's XAML markup in its constructor; there is no further logic or data
 * context setup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Finanzen.KontenKostenstellen.Views
{
    /// <summary>
    /// Interaction logic for WirtschaftsJahrEditView.xaml
    /// </summary>
    public partial class WirtschaftsJahrEditView : UserControl
    {
        public WirtschaftsJahrEditView()
        {
            InitializeComponent();
        }

    }
}
