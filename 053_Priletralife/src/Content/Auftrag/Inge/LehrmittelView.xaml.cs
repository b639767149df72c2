/*
 * Code-behind for a WPF user control whose sole logic is loading its XAML-defined content in the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Inge
{
    /// <summary>
    /// Interaktionslogik für LehrmittelView.xaml
    /// </summary>
    public partial class LehrmittelView : UserControl
    {
        public LehrmittelView()
        {
            InitializeComponent();
        }
    }
}
