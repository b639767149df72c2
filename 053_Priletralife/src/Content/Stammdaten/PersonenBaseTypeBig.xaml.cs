/*
 * Code-behind for PersonenBaseTypeBig with no logic beyond loading its XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Stammdaten
{
    /// <summary>
    /// Interaktionslogik für PersonenBaseTypeBig.xaml
    /// </summary>
    public partial class PersonenBaseTypeBig : UserControl
    {
        public PersonenBaseTypeBig()
        {
            InitializeComponent();
        }
    }
}
