/*
 * Gathers the active filter of a service list into one print model: the period, the selected group
 * and the selected provider, with German descriptions on the two selections.
 */
using System.ComponentModel;

using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.Printing.PrintModels;


namespace Priletra.life.Content.Doku.Leistungserfassung {
	public class LeistungenFilterPrintModel : PrintModelBase {
		/// <summary>
		/// The arguments are stored as given, without null checks.
		/// </summary>
		public LeistungenFilterPrintModel(ZeitraumTypePrintModel zeitraum, LeistungPrintModel gruppe, PersonPrintModel erbringer) {
			Zeitraum = zeitraum;
			Gruppe = gruppe;
			LstErbringer = erbringer;
		}

		[Description("ausgewählter Leistungserbringer")]
		public PersonPrintModel LstErbringer { get; set; }

		[Description("ausgewählte Leistungsgruppe")]
		public LeistungPrintModel Gruppe { get; set; }

		public ZeitraumTypePrintModel Zeitraum { get; set; }
	}
}
