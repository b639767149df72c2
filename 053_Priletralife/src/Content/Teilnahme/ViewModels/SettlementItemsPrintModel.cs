/*
 * Builds a print model from a map of participation print models to their settlement items. Every
 * key is kept in Teilnahmen. A key that is a TnAvgsItemsPrintModel or TnBgsItemsPrintModel is
 * handed only those of its items that match its own view-model type.
 */
using Priletra.life.Content.Personen.Teilnahme.ViewModels;
using Priletra.life.Printing.PrintModels;
using Priletra.life.Printing.PrintModels.Places;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Teilnahme.ViewModels
{
    public class SettlementItemsPrintModel
    {
        public SettlementItemsPrintModel(Dictionary<TnPrintModel, SettlementItemViewModel[]> data)
        {
            Teilnahmen = data.Keys.ToArray();
            foreach (var key in Teilnahmen)
            {
                // Keys of any other TnPrintModel type get no items. OfType silently drops items of
                // the wrong subtype.
                if (key is TnAvgsItemsPrintModel avgs)
                    avgs.AppleSettlementItems(data[avgs].OfType<AvgsItemViewModel>().ToArray());
                else if (key is TnBgsItemsPrintModel bgs)
                    bgs.AppleSettlementItems(data[bgs].OfType<BgsItemViewModel>().ToArray());
            }
        }

        public TnPrintModel[] Teilnahmen { get; set; }
    }
}
