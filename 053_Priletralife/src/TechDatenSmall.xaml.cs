/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für TechDatenSmall.xaml
    /// </summary>
    public partial class TechDatenSmall : UserControl
    {
        public TechDatenSmall()
        {
            InitializeComponent();
        }
    }
}
