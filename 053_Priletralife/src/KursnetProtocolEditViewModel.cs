/*
 * Supplies a view of one KursNet transfer-log entry: it shows an extra section only for failed
 * transfers and can open the entry's catalog file.
 */
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Priletra.life.Resources;
using System.Windows;

namespace Priletra.life
{
    public class KursnetProtocolEditViewModel : ViewModelBase
    {

        public KursnetProtocolEditViewModel(KursProtocolModel Protocol)
        {
            ShowTransaktionCommand = new RelayCommand(ShowTransaktionCommandExecuted);

            this.Protocol = Protocol;
            // UnsuccessfulVisiblity is set once from Success and raises no change notification, so
            // a later change to Success does not affect the view.
            if (Protocol.Success)
                UnsuccessfulVisiblity = System.Windows.Visibility.Collapsed;
            else
                UnsuccessfulVisiblity = System.Windows.Visibility.Visible;
        }

        protected override bool ChangeTrackingEnabled =>false;

        public KursProtocolModel Protocol { get; set; }

        public Visibility UnsuccessfulVisiblity { get; set; }

        public RelayCommand ShowTransaktionCommand { get; private set; }

        private void ShowTransaktionCommandExecuted(object Parameter)
        {
            Protocol.CatalogFile.Open();
        }
    }

}
