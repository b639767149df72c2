/*
 * Code-behind for EditStandortZugehoerigkeitEditView; it only loads its XAML and sets no
 * DataContext itself.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Stammdaten.Views.Editing
{
    /// <summary>
    /// Interaktionslogik für EditStandortZugehoerigkeitEditView.xaml
    /// </summary>
    public partial class EditStandortZugehoerigkeitEditView : UserControl
    {
        public EditStandortZugehoerigkeitEditView()
        {
            InitializeComponent();
        }
    }
}
