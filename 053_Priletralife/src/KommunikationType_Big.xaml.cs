/*
 * Code-behind for the large communication editor; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für KommunikationType_Big.xaml
    /// </summary>
    public partial class KommunikationTypBig : UserControl
    {
        public KommunikationTypBig() => InitializeComponent();
    }
}
