/*
 * Exposes a site record's customer and address fields as read-only properties and formats them
 * into one line of text.
 */
using Raldero.Components.UI;
using Raldero.Components.Context;

namespace Priletra.life {
	public class KundenStatistikStandortViewModel : ViewModelBase {

		private KundenStatistikStandortDataModel Standort;

		public string Kunde { get { return Standort.Kunde; } }
		public string Strasse { get { return Standort.Strasse; } }
		public string HausNr { get { return Standort.HausNr; } }
		public string Plz { get { return Standort.Plz; } }
		public string Ort { get { return Standort.Ort; } }


		public KundenStatistikStandortViewModel(KundenStatistikStandortDataModel s) {
			Standort = s;
		}

		public override string ToString() {
			// Produces "Kunde: Strasse HausNr Zusatz, Plz Ort"; Zusatz and its leading space are
			// left out when it is null, empty or whitespace.
			return Standort.Kunde + ": " + Standort.Strasse + " " + Standort.HausNr + (string.IsNullOrWhiteSpace(Standort.Zusatz) ? "" : " " + Standort.Zusatz) + ", " + Standort.Plz + " " + Standort.Ort;
		}

		protected override bool ChangeTrackingEnabled => false;

	}

}
