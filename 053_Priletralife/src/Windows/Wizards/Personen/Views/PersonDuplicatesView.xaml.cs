/*
 * Code-behind for a user control; its constructor only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace Priletra.life.Windows.Wizards.Personen.Views
{
    /// <summary>
    /// Interaktionslogik für PersonDuplicatesView.xaml
    /// </summary>
    public partial class PersonDuplicatesView : UserControl
    {
        public PersonDuplicatesView()
        {
            InitializeComponent();
        }
    }
}
