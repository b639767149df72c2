/*
 * Turns a stored flat-map position into pin coordinates by offsetting and scaling each axis, and
 * keeps the pin label alongside.
 */
using Raldero.Components.UI;
using Raldero.Components.Context;

namespace Priletra.life {
	public class KundenStatistikStandortPinViewModel : ViewModelBase {

		public double X { get; set; }
		public double Y { get; set; }
		public string Bezeichnung { get; set; }

		public KundenStatistikStandortPinViewModel(KundenStatistikStandortPositionDataModel Position, string Bezeichnung) {

			X = (Position.FlatMapX - 209865.2) / 1243.8;
			// The negative divisor reverses the direction of the Y axis relative to FlatMapY.
			Y = (Position.FlatMapY - 6414908) / -1226;
			this.Bezeichnung = Bezeichnung;

		}

		protected override bool ChangeTrackingEnabled => false;

	}

}
