/*
 * Constructor part of the partial class for a WPF user control; it only builds the control's
 * layout from its XAML via InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Inge
{
    /// <summary>
    /// Interaktionslogik für AbrechnungsrelevanteDatenView.xaml
    /// </summary>
    public partial class AbrechnungsrelevanteDatenView : UserControl
    {
        public AbrechnungsrelevanteDatenView()
        {
            InitializeComponent();
        }
    }
}
