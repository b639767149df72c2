using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Bewerberprofil.Editing
{
    /// <summary>
    /// Interaction logic for AddSkillEditView.xaml
    /// </summary>
    public partial class AddSkillEditView : UserControl
    {
        /// <summary>
        /// ctor
        /// </summary>
        public AddSkillEditView()
        {
            // Loads the XAML-defined layout; the data context is supplied by the dialog service.
            InitializeComponent();
        }
    }
}
