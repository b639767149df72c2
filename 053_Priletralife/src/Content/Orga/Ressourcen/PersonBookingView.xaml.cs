/*
 * Code-behind for a WPF user control that only loads the layout defined in its XAML.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Orga.Ressourcen{

    /// <summary>
    /// Interaktionslogik für PersonBookingView.xaml
    /// </summary>
    public partial class PersonBookingView : UserControl{

        public PersonBookingView(){

            // Builds the XAML-declared element tree, so named elements exist only after this call.
            InitializeComponent();

        }

    }

}
