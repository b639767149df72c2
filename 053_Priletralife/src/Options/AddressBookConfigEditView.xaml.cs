/*
 * Code-behind for the address book configuration edit view; it only loads its XAML and sets no
 * DataContext in code.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Options
{
    /// <summary>
    /// Interaktionslogik für AddressBookConfigEditView.xaml
    /// </summary>
    public partial class AddressBookConfigEditView : UserControl
    {
        public AddressBookConfigEditView()
        {
            this.InitializeComponent();
        }
    }
}
