/*
 * Creates its own view model and sets it as the data context before building the XAML, so bindings
 * resolve against it from the start. It then forwards three events of the responsibilities control
 * to the parent page view model. Each handler goes through `viewModel.ParentVM`, which stays null
 * until the view model's `LoadData` has run, so these events may only arrive after loading.
 */
using System.Windows;
using System.Windows.Controls;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Names;
using Priletra.life.Managers.Responsibilities;
using Priletra.life.Content.Personen;
using Raldero.Components.BaseClasses;
using Priletra.life.Managers.ContactManagement;
using Priletra.life.Events;
using DevExpress.Mvvm.UI;

namespace Priletra.life.Content.MedDat
{
    /// <summary>
    /// Interaction logic for ZustaendigkeitenView.xaml
    /// </summary>
    public partial class ZustaendigkeitenView : System.Windows.Controls.UserControl
    {
        private ZustaendigkeitenViewModel viewModel;
        public ZustaendigkeitenView()
        {
            viewModel = new ZustaendigkeitenViewModel();
            this.DataContext = viewModel;
            this.InitializeComponent();

            this.ZuständigkeitenControl.AddRequired += new TnZustaendigkeitenBig.AddRequiredEventHandler(ZuständigkeitenControl_AddRequired);
            // The `DataChanged` event is routed to the removal handler, which tells the parent and
            // then redraws the control.
            this.ZuständigkeitenControl.DataChanged += new TnZustaendigkeitenBig.DataChangedEventHandler(ZuständigkeitenControl_ItemRemoved);
            this.ZuständigkeitenControl.EditMedDatRequired += new TnZustaendigkeitenBig.EditMedDatRequiredEventHandler(ZuständigkeitenControl_EditRequired);
        }

        /// <summary>
        /// The parent gets the already filtered and sorted list of responsibility types, so the
        /// choices match what the view model loaded.
        /// </summary>
        private void ZuständigkeitenControl_AddRequired() => viewModel.ParentVM.StartAddResponsibility(viewModel.Zustaendigkeitsarten);

        private void ZuständigkeitenControl_ItemRemoved()
        {
            viewModel.ParentVM.ItemRemovedResponsibility();
            ZuständigkeitenControl.Refresh();
        }

        private void ZuständigkeitenControl_EditRequired(MedDatZuständigkeiten Entry) => viewModel.ParentVM.StartEditResponsibility(Entry, viewModel.Zustaendigkeitsarten);
    }
}
