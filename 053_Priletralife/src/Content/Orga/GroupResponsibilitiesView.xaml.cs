/*
 * Forwards the responsibilities control's add, data-change, copy and edit events to the
 * GroupEditViewModel held in DataContext. It refreshes the control after each of these except
 * copy.
 */
using System.Windows.Controls;

using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Orga
{
   
    public partial class GroupResponsibilitiesView : UserControl
    {
        public GroupResponsibilitiesView()
        {
            InitializeComponent();

            // Handlers are attached after InitializeComponent because the named control exists
            // only once the XAML is loaded.
            ZuständigkeitenControl.AddRequired += ZuständigkeitenControl_AddRequired;
            ZuständigkeitenControl.DataChanged += ZuständigkeitenControl_DataChanged;
            ZuständigkeitenControl.CopyRequired += ZuständigkeitenControl_Copy;
            ZuständigkeitenControl.EditGruppeRequired += ZuständigkeitenControl_EditRequired;
        }

        public GroupEditViewModel ViewModel
        {
            // Hard cast: a DataContext of another type throws InvalidCastException, and a null
            // DataContext makes the handlers throw when they call the view model.
            get { return (GroupEditViewModel)DataContext; }
        }

        private void ZuständigkeitenControl_AddRequired()
        {
            ViewModel.StartAddResponsibility();
            ZuständigkeitenControl.Refresh();
        }

        private void ZuständigkeitenControl_DataChanged()
        {
            ViewModel.DataChangedResponsibility();
            ZuständigkeitenControl.Refresh();
        }

        private void ZuständigkeitenControl_Copy(ZustaendigkeitenBase Entry)
        {
            ViewModel.StartCopyResponsibility(Entry);
        }

        private void ZuständigkeitenControl_EditRequired(TeilnehmerfilterZuständigkeiten Entry)
        {
            ViewModel.StartEditResponsibility(Entry);
            ZuständigkeitenControl.Refresh();
        }
    }
}
