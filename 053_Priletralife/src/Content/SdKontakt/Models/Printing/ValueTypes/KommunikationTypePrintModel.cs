/*
 * Copies the phone, mobile, e-mail, homepage and remark fields of a communication value object
 * into read-only strings for printing. dbItem must not be null, because each field is read
 * directly from it.
 */
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes
{
	public class KommunikationTypePrintModel
	{
		public KommunikationTypePrintModel(KommunikationType dbItem)
		{
			Telefon1 = dbItem.Telefon1;
			Telefon2 = dbItem.Telefon2;
			Mobil1 = dbItem.Mobil1;
			Mobil2 = dbItem.Mobil2;
			EMail1 = dbItem.EMail1;
			EMail2 = dbItem.EMail2;
			Homepage = dbItem.Homepage;
			Bemerkungen = dbItem.Bemerkungen;
		}

		public string Telefon1 { get; }

		public string Telefon2 { get; }

		public string Mobil1 { get; }

		public string Mobil2 { get; }

		public string EMail1 { get; }

		public string EMail2 { get; }

		public string Homepage { get; }

		public string Bemerkungen { get; }
	}
}
