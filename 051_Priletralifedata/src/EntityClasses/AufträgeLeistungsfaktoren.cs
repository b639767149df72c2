/*
 * Describes a billing factor of an order: a service type, an optional debtor, integer codes for
 * booking mode, calculation type, interval and booking type, and four formula strings. These
 * formulas cover the due date, booking text, quantity and amount. The factor is valid for a
 * period, and it owns a list of the booking-list entries it produced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]    
	[DataContract(IsReference=true)]
    public class AufträgeLeistungsfaktoren : CommonEntityBase, ISupportTechDaten
    {
		public AufträgeLeistungsfaktoren()
        {
			// Starts with an empty booking list so new instances never expose null.
			this.BuchungslistenBuchungen = new List<BuchungslistenBuchungen>();
		}

		[DataMember()]
		[Key()]
		public int ID { get; set; }

		[DataMember()]
		public int AuftragID { get; set; }

		/// <summary>
		/// Nullable foreign key behind Debitor, so a factor may have no debtor.
		/// </summary>
		[DataMember()]
		public int? DebitorID { get; set; }

		[DataMember()]
		public int Reihenfolge { get; set; }

		[DataMember()]
		public int Buchungsmodus { get; set; }

		[DataMember()]
		public int Berechnungsart { get; set; }

		[DataMember()]
		public int LeistungsartID { get; set; }

		[DataMember()]
		public int Intervall { get; set; }

		/// <summary>
		/// The formulas are stored as plain text, and this class neither parses nor validates them.
		/// </summary>
		[DataMember()]
		public string FaelligkeitsFormel { get; set; }

		[DataMember()]
		public string BuchungstextFormel { get; set; }

		[DataMember()]
		public string AnzahlFormel { get; set; }

		[DataMember()]
		public string BetragFormel { get; set; }

		[DataMember()]
		public int Buchungsart { get; set; }

		/// <summary>
		/// Validity period of this factor.
		/// </summary>
		[DataMember()]
		public ZeitraumType Zeitraum { get; set; }

        [DataMember()]
        public TechDatenType TechDaten { get; set; }

        [Browsable(false)]
		[DataMember()]
		public virtual Auftraege Auftrag { get; set; }

		[Browsable(false)]
		[DataMember()]
		public virtual FirmenBase Debitor { get; set; }

		[DataMember()]
		public virtual List<BuchungslistenBuchungen> BuchungslistenBuchungen { get; set; }

		[Browsable(false)]
		[DataMember()]
		public virtual Leistungsarten Leistungsart { get; set; }
	}
}
