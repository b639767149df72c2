/*
 * Hosts an invoice edit view. On each navigation to it, the InvoiceViewModel passed as the
 * navigation parameter is wrapped in a new EditViewModel, which becomes the DataContext; any other
 * parameter type throws.
 */
using System.Windows.Controls;
using DevExpress.Xpf.WindowsUI.Navigation;

namespace Priletra.life.Content.Faktura
{
    public partial class EditView : UserControl, INavigationAware
    {
        public EditView()
        {
            InitializeComponent();
        }
        #region INavigationAware

        public void NavigatedTo(NavigationEventArgs e)
        {
            DataContext = new EditViewModel((InvoiceViewModel)e.Parameter);
        }
        public void NavigatingFrom(NavigatingEventArgs e)
        {
        }
        public void NavigatedFrom(NavigationEventArgs e)
        {
        }

        #endregion
    }
}
