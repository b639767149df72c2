/*
 * Adds product and order debtor to the service parameters; the participant is passed as recipient
 * and its ID is read null-safely.
 */
using Priletra.life.data.EntityClasses;


namespace Priletra.life.Content.Doku.Leistungserfassung {
	public class LeistungOrderOverviewParameters : LeistungParameters {
		public LeistungOrderOverviewParameters(
				bool IsLbrActive,
				int UeMinutes,
				Produkte Product,
				Auftraege Order,
				Kontakte OrderDebitor,
				PersonenBase Leistungserbringer,
				PersonenBase Teilnehmer
				) : base(IsLbrActive, UeMinutes, Leistungserbringer, Teilnehmer, Teilnehmer?.ID, Order) {
			// Product has no base constructor parameter, so it is set here.
			this.Product = Product;
			this.OrderDebitor = OrderDebitor;
		}

		public Kontakte OrderDebitor { get; set; }
	}
}
