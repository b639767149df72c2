/*
 * Code-behind of a navigation page whose constructor only loads the XAML-defined content.
 */
using System.Windows;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.WindowsUI.Navigation;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for LidTnMeldenView.xaml
    /// </summary>
    public partial class LidTnMeldenView : NavigationPage
    {
        public LidTnMeldenView()
        {
            InitializeComponent();
        }
    }
}
