/*
 * Builds a print-ready copy of a grouped view model, keeping its area name and converting each
 * item to its print model in order.
 */
using System.Linq;

namespace Priletra.life.Ziele {
    public class FörderzielbereichGroupPrintModel {
        public FörderzielbereichGroupPrintModel(FörderzielbereichGroupViewModel item) {
            Bereich = item.Bereich;
            // ToArray builds the array immediately, so later changes to the view model's item
            // sequence do not change this array.
            Items = item.Items.Select(x => new FörderzielbereichPrintModel(x)).ToArray();
        }
    
        public string Bereich { get; set; }
        public FörderzielbereichPrintModel[] Items { get; set; }
    }
}
