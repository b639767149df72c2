/*
 * Code-behind for the login list view; it only loads its XAML, and the dialog supplies its
 * DataContext.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace Raldero.connect.QlIdClient.Desktop.Views
{
    /// <summary>
    /// Interaction logic for LoginSelectView.xaml
    /// </summary>
    public partial class LoginSelectView : UserControl, IComponentConnector
    {
        public LoginSelectView()
        {
            InitializeComponent();
        }
    }
}
