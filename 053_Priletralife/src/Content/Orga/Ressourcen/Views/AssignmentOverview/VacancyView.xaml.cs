/*
 * A plain user control, separate from the Raldero VacancyView grid type; the constructor only
 * builds it from its XAML layout.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Orga.Ressourcen.Views.AssignmentOverview
{
    /// <summary>
    /// Interaction logic for VacancyView.xaml
    /// </summary>
    public partial class VacancyView : UserControl
    {               
        public VacancyView()
        {
            InitializeComponent();            
        }
    }
}
