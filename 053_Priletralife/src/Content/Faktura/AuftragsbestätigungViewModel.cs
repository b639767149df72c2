/*
 * Sets up the invoice list for order confirmations (Auftragsbestätigung). It reports that type and
 * hands it to InitialzeMessenger on construction. The time-span filter is visible, grouping is
 * collapsed, and TypeNameProposition returns the phrase with its article.
 */
using Raldero.Types.Enums;
using System.Windows;

namespace Priletra.life.Content.Faktura
{
    public class AuftragsbestätigungViewModel : InvoiceListViewModelBase
    {
        public AuftragsbestätigungViewModel()
        {
            this.InitialzeMessenger(this.Type);
        }

        public override RechnungArten Type
        {
            get { return RechnungArten.Auftragsbestätigung; }
        }

        public override Visibility TimeSpanVisibility => Visibility.Visible;

        public override Visibility GroupVisibility
        {
            get { return Visibility.Collapsed; }
        }

        public override string TypeNameProposition => "die Austragsbestätigung";
    }
}
