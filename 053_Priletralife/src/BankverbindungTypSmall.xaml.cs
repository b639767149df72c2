/*
 * Code-behind of a small bank connection type control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für BankverbindungTypSmall.xaml
    /// </summary>
    public partial class BankverbindungTypSmall : UserControl
    {
        public BankverbindungTypSmall()
        {
            InitializeComponent();
        }
    }
}
