/*
 * Wraps participant print models as the report's recipient list; the array is stored, not copied.
 */
using Priletra.life.Printing.PrintModels;


namespace Priletra.life.Content.Doku.Leistungserfassung {
	public class LeistungenPrintModel : PrintModelBase {
		public LeistungenPrintModel(TnPrintModel[] items) {
			Leistungsempfänger = items;
		}

		public TnPrintModel[] Leistungsempfänger { get; set; }
	}
}
