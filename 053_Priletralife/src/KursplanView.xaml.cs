/*
 * Code-behind of a navigation page that loads its XAML; its three navigation overrides only call
 * the base implementation.
 */
using System.Windows;
using DevExpress.Xpf.WindowsUI.Navigation;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for KursplanView.xaml
    /// </summary>
    public partial class KursplanView : DevExpress.Xpf.WindowsUI.NavigationPage
    {
        public KursplanView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds no behaviour beyond the base navigation handling, as do the two overrides below.
        /// </summary>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatingFrom(NavigatingEventArgs e)
        {
            base.OnNavigatingFrom(e);
        }
    }
}
