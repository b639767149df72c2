/*
 * Code-behind for the address book configuration list view, which creates its own
 * AddressBookConfigsViewModel as DataContext before the XAML is loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Options
{
    /// <summary>
    /// Interaktionslogik für AddressBookConfigView.xaml
    /// </summary>
    public partial class AddressBookConfigView : UserControl
    {
        public AddressBookConfigView()
        {
            var vm = new AddressBookConfigsViewModel();
            this.DataContext = vm;
            this.InitializeComponent();
        }
    }
}
