/*
 * Code-behind for a WPF user control whose constructor only loads the layout defined in its XAML.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Views.ValueTypes
{
    /// <summary>
    /// Interaktionslogik für ZeitraumTypeView.xaml
    /// </summary>
    public partial class ZeitraumTypeView : UserControl
    {
        public ZeitraumTypeView()
        {
            InitializeComponent();
        }
    }
}
