/*
 * Sets up the invoice list for offers (Angebot). It reports that document type and passes it to
 * InitialzeMessenger when built. It shows the time-span filter, hides grouping and supplies the
 * article phrase "das Angebot".
 */
using Raldero.Types.Enums;
using System.Windows;

namespace Priletra.life.Content.Faktura
{
    public class AngebotViewModel : InvoiceListViewModelBase
    {
        public AngebotViewModel()
        {
            this.InitialzeMessenger(this.Type);
        }

        public override RechnungArten Type
        {
            get { return RechnungArten.Angebot; }
        }

        public override Visibility TimeSpanVisibility => Visibility.Visible;

        public override Visibility GroupVisibility
        {
            get { return Visibility.Collapsed; }
        }

        public override string TypeNameProposition => "das Angebot";
    }
}
