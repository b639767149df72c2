/*
 * Extends the participation print model with its AVGS vouchers. The constructors only pass through
 * to TnPrintModel, so Gutscheine stays null until AppleSettlementItems is called.
 */
using Priletra.life.Content.Personen.Teilnahme.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing.Models;

namespace Priletra.life.Printing.PrintModels
{
    public class TnAvgsItemsPrintModel : TnPrintModel
    {
        public TnAvgsItemsPrintModel(Teilnahmeverlauf dbEntry) : base(dbEntry)
        {
        }
        
        public TnAvgsItemsPrintModel(PersonPrintModel person, Teilnahmeverlauf dbEntry) : base(person, dbEntry)
        {
        }

        public void AppleSettlementItems(AvgsItemViewModel[] items)
        {
            // Each call replaces any earlier array, with one print model per view-model item.
            Gutscheine = items.Select(x => new AvgsItemPrintModel(x)).ToArray();
        }

        public AvgsItemPrintModel[] Gutscheine { get; set; }
    }
}
