/*
 * Code-behind that only loads the XAML layout of the password view when the view is constructed.
 */
using System.Windows.Controls;

namespace Priletra.life.Components.Passwordview
{
    /// <summary>
    /// Interaktionslogik für Passwordview.xaml
    /// </summary>
    public partial class PasswordView : UserControl
    {
        public PasswordView()
        {
            InitializeComponent();
        }
    }
}
