/*
 * Code-behind for a UserControl with no logic of its own beyond loading its XAML in the
 * constructor.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.SdKontakt.Views.Components {
    /// <summary>
    /// Interaction logic for FilterKategorieEdit.xaml
    /// </summary>
    public partial class FilterKategorieEdit: UserControl
    {
        public FilterKategorieEdit()
        {
            InitializeComponent();
        }
    }
}
