/*
 * Code-behind for a WPF user control whose layout lives in its paired XAML.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für TechDatenBig.xaml
    /// </summary>
    public partial class TechDatenBig : UserControl
    {
        public TechDatenBig()
        {
            InitializeComponent();
        }
    }
}
