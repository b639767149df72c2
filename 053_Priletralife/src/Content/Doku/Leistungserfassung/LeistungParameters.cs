/*
 * Holds what a service entry is built with: whether LBR is active, the UE length in minutes,
 * provider, recipient, recipient ID and order.
 */
using Priletra.life.data.EntityClasses;


namespace Priletra.life.Content.Doku.Leistungserfassung {
	public class LeistungParameters {
		/// <summary>
		/// Chains to the full constructor with LBR off and no persons, recipient ID or order.
		/// </summary>
		public LeistungParameters(int UeMinutes) : this(false, UeMinutes, null, null, null) { }

		public LeistungParameters(bool IsLbrActive, int UeMinutes) : this(IsLbrActive, UeMinutes, null, null, null) { }

		/// <summary>
		/// The recipient ID is a separate argument, so it can be set without a recipient object and
		/// need not match it.
		/// </summary>
		public LeistungParameters(bool IsLbrActive, int UeMinutes, PersonenBase Leistungserbringer, PersonenBase Leistungsempfänger, int? LeistungsempfängerPersonId, Auftraege Order = null) {
			this.IsLbrActive = IsLbrActive;
			this.UeMinutes = UeMinutes;
			this.Leistungserbringer = Leistungserbringer;
			this.Leistungsempfänger = Leistungsempfänger;
			this.LeistungsempfängerPersonId = LeistungsempfängerPersonId;
			this.Order = Order;
		}

		public bool IsLbrActive { get; set; }

		public int UeMinutes { get; set; }

		public PersonenBase Leistungserbringer { get; set; }

		public PersonenBase Leistungsempfänger { get; set; }

		public int? LeistungsempfängerPersonId { get; set; }

		/// <summary>
		/// No constructor sets Product or Teilnahmeverlauf; callers assign them afterwards, as the
		/// order overview subclass does for Product.
		/// </summary>
		public Produkte Product { get; set; }

		public Auftraege Order { get; set; }

		public Teilnahmeverlauf Teilnahmeverlauf { get; set; }
	}
}
