/*
 * Code-behind that gives a VacancyViewModel a reference to the grid view inside this control. When
 * the data context changes to such a model, the element named VacancyTableView is found by name
 * and stored in the model's View property.
 */
using DevExpress.Xpf.Grid;
using Raldero.Components.VacancyControl;
using System.Windows;
using System.Windows.Controls;
using Priletra.life.Content.Orga.Ressourcen.ViewModels.AssignmentOverview;

namespace Priletra.life.Content.Orga.Ressourcen.Views.AssignmentOverview
{
    /// <summary>
    /// Interaction logic for VacancyControlView.xaml
    /// </summary>
    public partial class VacancyControlView : UserControl
    {              
        public VacancyControlView()
        {            
            InitializeComponent();
        }

        private void ViewDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other data context, including null when the context is cleared, is ignored and
            // leaves the earlier model's View as it was.
            VacancyViewModel model = e.NewValue as VacancyViewModel;
            if (model == null)
            {
                return;
            }
            // A missing name gives null, which is stored; an element of another type makes the
            // cast throw.
            model.View = (Raldero.Components.VacancyControl.VacancyView)FindName("VacancyTableView");
        }

        private void VacancyView_CanSelectCell(object sender, DevExpress.Xpf.Grid.CanSelectCellEventArgs e)
        {
        }
    }
}
