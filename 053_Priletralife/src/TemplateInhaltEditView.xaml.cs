using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for TemplateInhaltEditView.xaml
    /// </summary>
    public partial class TemplateInhaltEditView : UserControl
    {
        /// <summary>
        /// Carries no logic of its own; everything shown comes from the XAML.
        /// </summary>
        public TemplateInhaltEditView()
        {
            InitializeComponent();
        }
    }
}
