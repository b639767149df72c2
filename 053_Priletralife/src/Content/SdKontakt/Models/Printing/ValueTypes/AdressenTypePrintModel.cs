/*
 * Copies an address value object into read-only strings for printing. Strasse and Straße are kept
 * as two separate properties. A null dbItem throws, unlike in FirmennameTypePrintModel.
 */
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes
{
	public class AdressenTypePrintModel
	{
		public AdressenTypePrintModel(data.ValueTypeClasses.AdressenType dbItem)
		{
			Strasse = dbItem.Strasse;
			Straße = dbItem.Straße;
			Zustellzusatz = dbItem.Zustellzusatz;
			Postfach = dbItem.Postfach;
			Plz = dbItem.Plz;
			Ort = dbItem.Ort;
		}
		 
		public string Strasse { get; }
		 
		public string Straße { get; }
		 
		public string Zustellzusatz { get; }
		 
		public string Postfach { get; }
		 
		public string Plz { get; }
		 
		public string Ort { get; }
	}
}
