/*
 * Code-behind for the small health-insurance editor; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für KrankenkasseType_Small.xaml
    /// </summary>
    public partial class KrankenkasseTypSmall : UserControl
    {
        public KrankenkasseTypSmall() => InitializeComponent();
    }
}
