/*
 * Sets up the invoice list for outgoing invoices (Rechnung). It reports that type and passes it to
 * InitialzeMessenger when constructed. The time-span filter is visible, grouping is hidden, and
 * the article phrase is "die Rechnung".
 */
using Raldero.Types.Enums;
using System.Windows;

namespace Priletra.life.Content.Faktura
{
    public class RechnungViewModel : InvoiceListViewModelBase
    {
        public RechnungViewModel()
        {
            this.InitialzeMessenger(this.Type);
        }

        public override RechnungArten Type
        {
            get { return RechnungArten.Rechnung; }
        }
        
        public override Visibility TimeSpanVisibility => Visibility.Visible;

        public override Visibility GroupVisibility
        {
            get { return Visibility.Collapsed; }
        }

        public override string TypeNameProposition => "die Rechnung";
    }
}
