/*
 * Flattens a service view model into a print model for reports. Scalar values are copied as they
 * are and enum values become their description text. The provider, period, product and participant
 * are wrapped in their own print models.
 */
using System;

using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.Printing.PrintModels;

using Raldero.Infrastructure;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Leistungserfassung {
	public class LeistungPrintModel : PrintModelBase {
		/// <summary>
		/// The parameterless constructor leaves every property at its default.
		/// </summary>
		public LeistungPrintModel() { }

		public LeistungPrintModel(LeistungBaseViewModel item) {
			// A null item skips all copying, but the four nested print models below are still
			// created, each given null.
			if (item is {}) {
				Id = item.Id;
				// Teilnahme may be missing. A service
				// without one leaves TnId null.
				TnId = item.Teilnahme?.ID;
				AuftragId = item.AuftragId;
				// Art holds the enum's description text, while Leistungsart keeps the raw enum
				// value.
				Art = EnumHelper<Leistungsart>.GetDescription(item.Art);
				Leistungsart = item.Art;
				Bezeichnung = item.Bezeichnung;
				Bemerkungen = item.Bemerkungen;
				Gruppengröße = item.Gruppengröße;
				// An optional enum is described only when it has a value; without one the text
				// property stays null.
				if (item.Quelle is {})
					QuelleBezeichnung = EnumHelper<LeistungserfassungQuellen>.GetDescription(
						item.Quelle.Value);
				// The totals are copied unchanged in minutes, hours and UE, each in a plain, Ist
				// and Soll variant.
				GesamtDauerMinuten = item.GesamtDauerMinuten;
				GesamtDauerMinutenIst = item.GesamtDauerMinutenIst;
				GesamtDauerMinutenSoll = item.GesamtDauerMinutenSoll;
				GesamtDauerStunden = item.GesamtDauerStunden;
				GesamtDauerStundenIst = item.GesamtDauerStundenIst;
				GesamtDauerStundenSoll = item.GesamtDauerStundenSoll;
				GesamtDauerUE = item.GesamtDauerUE;
				GesamtDauerUEIst = item.GesamtDauerUEIst;
				GesamtDauerUESoll = item.GesamtDauerUESoll;
				// LbrArt and LbrDauer follow the same rule: no value leaves the text null.
				if (item.LbrArt is {})
					LbrArt = EnumHelper<LbrArten>.GetDescription(item.LbrArt.Value);
				LbrAnzahl = item.LbrAnzahl;
				LbrCode = item.LbrCode;
				if (item.LbrDauer is {})
					LbrDauer = EnumHelper<LbrDauerEnum>.GetDescription(item.LbrDauer.Value);
			}
			// These run outside the null check, so Leistungserbringer, Zeitraum, Produkt and Tn
			// are never null on the print model.
			Leistungserbringer = new PersonPrintModel(item?.Leistungserbringer);
			Zeitraum = new ZeitraumTypePrintModel(item?.Zeitraum);
			Produkt = new ProduktPrintModel(item?.Produkt);
			Tn = new TnPrintModel(item?.Teilnahme);
		}

		public Leistungsart Leistungsart { get; set; }

		public System.Int32? Id { get; set; }

		public System.Int32? TnId { get; set; }

		public System.Int32? AuftragId { get; set; }

		public String Art { get; set; }

		public PersonPrintModel Leistungserbringer { get; set; }

		public ProduktPrintModel Produkt { get; set; }

		public TnPrintModel Tn { get; set; }

		public ZeitraumTypePrintModel Zeitraum { get; set; }

		public String Bezeichnung { get; set; }

		public String Bemerkungen { get; set; }

		public Double Gruppengröße { get; set; }

		public String QuelleBezeichnung { get; set; }

		public Double? GesamtDauerMinuten { get; set; }

		public Double? GesamtDauerMinutenIst { get; set; }

		public Double? GesamtDauerMinutenSoll { get; set; }

		public Double? GesamtDauerStunden { get; set; }

		public Double? GesamtDauerStundenIst { get; set; }

		public Double? GesamtDauerStundenSoll { get; set; }

		public Double? GesamtDauerUE { get; set; }

		public Double? GesamtDauerUEIst { get; set; }

		public Double? GesamtDauerUESoll { get; set; }

		public String LbrArt { get; set; }

		public Double? LbrAnzahl { get; set; }

		public String LbrCode { get; set; }

		public String LbrDauer { get; set; }
	}
}
